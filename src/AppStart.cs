/*
 * Takes a player name from a UI input and sends it over the Jalvatix socket when the send button
 * is pressed, then animates its own panel away. GetUserInput keeps the last non-blank name in the
 * username field, which OnSendBtnClick reads. DisableAppStartPanel starts the exit animation and
 * deactivates the object half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalvatix.Socket;
using Rummy;

public class AppStart : MonoBehaviour
{
    [SerializeField] private string username;
    [SerializeField] private GameObject gameName;
    [SerializeField] private Animator animator;

    /// <summary>
    /// Blank or whitespace-only input is ignored, so an earlier valid name stays in place.
    /// </summary>
    public void GetUserInput(string username)
    {
        if (!string.IsNullOrEmpty(username) && !string.IsNullOrWhiteSpace(username))
        {
            this.username = username;
        }
    }

    public void OnSendBtnClick()
    {
        AudioManager.Instance.PlayButtonClicked();

        if (!string.IsNullOrEmpty(username) && !string.IsNullOrWhiteSpace(username))
        {
            // The socket class builds the sign-up from the player data's name, so the typed name
            // is put there first.
            CallbackTarget.Instance.signUpData.user_name = username;
            Jalvatix.Socket.SocketConnection.Instance.SendDataToSocket(Jalvatix.Socket.SocketConnection.Instance.Username());
        }
    }

    public void DisableAppStartPanel()
    {
        animator.SetTrigger("PanelDisable");
        StartCoroutine(waitTODisable());
    }

    IEnumerator waitTODisable()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }
}
