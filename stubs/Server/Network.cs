// Stand-in for the device's network connection: the switch turned by the player's `offline`, `online` and `drop`.
// While offline a socket cannot connect (its Error handlers run), Emit is lost, the server answers nothing
// and HTTP requests fail at once; Application.internetReachability reads Online.

namespace StandIn
{
    public static class Network
    {
        public static bool Online = true;

        static Network() { Engine.Reset_ += () => Online = true; }

        /// <summary>The server closes every open socket; their Disconnect handlers run.</summary>
        public static void Drop() { GameServer.DropAll(); }
    }
}
