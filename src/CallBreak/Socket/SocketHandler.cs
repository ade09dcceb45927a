/*
 * Reacts to the app being paused and resumed. On pause it kills every DOTween tween, closes the
 * socket and marks the game disconnected and minimized. On a resume after such a pause it opens
 * the loading screen and reconnects.
 */
using UnityEngine;
using DG.Tweening;
using CallBreak.GamePlay;
using CallBreak.States;

namespace CallBreak.Socket
{
    public class SocketHandler : MonoBehaviour
    {
        private SocketConnection socketConnection;
        private void Awake()
        {
            // Needs a SocketConnection on the same GameObject.
            socketConnection = GetComponent<SocketConnection>();
        }


        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                DOTween.Clear(false);
                socketConnection.ForcefullyCloseSocket();
                GameController.Instance.IsDisconnected = true;
                CallbackTarget.Instance.IsMinimize = true;
                GameController.Instance.gameState = GameState.RECONNECTION;
            }
            else
            {
                // Only a resume that follows this handler's own pause goes on;
                // SetDataWhenReconnect clears IsMinimize after a rejoin.
                if(CallbackTarget.Instance.IsMinimize == false)
                {
                    return;
                }
                Debug.Log("On Foreground : " + socketConnection.socketState.ToString());
                if (GameController.Instance.IsScoreboardShown)
                {
                    CallbreakLoading.Instance.CloseLoadingScreen();
                }
                if (GameController.Instance.IsDisconnected)
                {
                    Debug.Log("Connecting while coming to foreground");
                    CallbreakLoading.Instance.OpenLoadingScreen();
                    socketConnection.Connect();
                }
            }
        }
    }
}
