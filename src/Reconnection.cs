/*
 * Reacts to the app being paused and resumed. Pausing a game that is not OFFLINELOCAL raises a
 * background flag. Resuming with that flag set, while the socket is open or running, clears the
 * seat, re-sends sign-up and shows the loading screen.
 */
using UnityEngine;

public class Reconnection : MonoBehaviour
{
    public static Reconnection Inst;

    private void Awake()
    {
        Inst = this;
    }

    public void OnApplicationPause(bool pause)
    {
        Debug.Log("<Color=red> <<<<< OnApplicationPause >>>>> </Color>" + pause);

        if (pause)
        {
            if (GS.Inst.gameType != GS.GameType.OFFLINELOCAL)
            {
                SocketEventReceiverPlaying.Inst.IsAppBackground = true;
            }
        } 
        else
        {
            // Resuming without the flag does nothing, and pausing an OFFLINELOCAL game leaves the
            // flag untouched in this class.
            if (!SocketEventReceiverPlaying.Inst.IsAppBackground)
                return;

            if (Socket_Connection.Instance.socketState == Socket_Connection.SocketState.Open ||
                Socket_Connection.Instance.socketState == Socket_Connection.SocketState.Running)
            {
                GS.Inst.userinfo.Player_Seat = -1;

                Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SignUp(true));
                LudoLoading.Inst.OpenLoadingScreen();
            }
        }
    }
}
