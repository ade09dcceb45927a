/*
 * Runs the single in-game UI panel: it plays the panel's slide-left animation and handles leaving
 * a match by notifying the server and returning to the first scene.
 */
using Jalvatix.Socket;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Jalvatix
{
    public class InGameUI : MonoBehaviour
    {
        public static InGameUI Instance;
        private Animator animator;

        private void Awake()
        {
            // The first instance becomes the shared Instance; any later copy destroys its own
            // GameObject.
            if (Instance == null) { Instance = this; } else { Destroy(gameObject); }
            animator = GetComponent<Animator>();
        }
        public void InGameUI_MoveleftAnimation()
        {
            animator.SetTrigger("Move_Left");
        }
        public void LeaveGame()
        {
            AudioManager.Instance.PlayButtonClicked();
            // The leave message is sent before the scene switch tears this object down.
            SocketConnection.Instance.SendDataToSocket(LeaveGameData());
            SceneManager.LoadScene(0);
        }
        internal JSONObject LeaveGameData()
        {
            JSONObject loginEvent = new JSONObject();
            loginEvent.AddField("event_name", "leave_user");
            loginEvent.AddField("username", GameManager.gameManagerInstanance.GetUsername());

            return loginEvent;
        }




    }
}
