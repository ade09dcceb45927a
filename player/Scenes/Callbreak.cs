// Stands in for the Callbreak scene of the callbreak bundle: what the scene holds and the code does not create itself.
using UnityEngine;

public static partial class GameScenes
{
    static void BuildCallbreak()
    {
        var socket = Add<CallBreak.Socket.SocketConnection>();
        socket.gameObject.AddComponent<CallBreak.Socket.SocketHandler>();
        Add<CallBreak.GamePlay.CallbreakLoading>();
        Add<CallBreak.Socket.SocketEventManager>();
        Add<CallBreak.Socket.SocketEventReceiver>();
        Add<CallBreak.EventManager>();
        Add<CallBreak.GamePlay.GameController>();
        Add<CallBreak.GamePlay.GameManager>();
        Add<CallBreak.GamePlay.SignalManager>();
    }
}
