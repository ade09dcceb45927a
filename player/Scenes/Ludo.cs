// Stands in for the Ludo scene of the ludo bundle: what the scene holds and the code does not create itself.
using UnityEngine;

public static partial class GameScenes
{
    static void BuildLudo()
    {
        Add<Socket_Connection>();
        Add<LudoLoading>();
        Add<UIManager>();
        Add<SocketEventReceiverPlaying>();
        Add<DefaultPopup>();
        Add<Socket_EventManager>();
        Add<Socket_EventReceiver>();
        Add<EventManager>();
        Add<SignalManager>();
    }
}
