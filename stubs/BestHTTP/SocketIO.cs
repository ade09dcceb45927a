// Stand-in for BestHTTP's Socket.IO client: in-process, no network; a manager connects to StandIn.GameServer.
// A SocketManager connects on the next frame whatever its URL (Error instead while StandIn.Network is offline);
// Emit hands the event to the server stand-in; the server's messages and the Connect/Disconnect/Error events
// run the handlers on the frame loop. Handler arguments are decoded as the library decodes JSON:
// objects -> Dictionary<string, object>, arrays -> List<object>, numbers -> double.
using System;
using System.Collections.Generic;
using BestHTTP.SocketIO.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;

namespace BestHTTP.SocketIO
{
    public enum SocketIOEventTypes { Unknown = -1, Connect = 0, Disconnect = 1, Event = 2, Ack = 3, Error = 4 }

    public enum SocketIOErrors { Internal, User, Custom }

    public sealed class Error
    {
        public SocketIOErrors Code { get; private set; }
        public string Message { get; private set; }

        public Error(SocketIOErrors code, string message) { Code = code; Message = message; }

        public override string ToString() { return "Error " + Code + ": " + Message; }
    }

    public sealed class SocketOptions
    {
        public Transports.TransportTypes ConnectWith { get; set; }
        public bool Reconnection { get; set; }
        public int ReconnectionAttempts { get; set; }
        public TimeSpan ReconnectionDelay { get; set; }
        public TimeSpan ReconnectionDelayMax { get; set; }
        public float RandomizationFactor { get; set; }
        public TimeSpan Timeout { get; set; }
        public bool AutoConnect { get; set; }
        public bool QueryParamsOnlyForHandshake { get; set; }
    }

    /// <summary>One received event: its arguments as JSON.</summary>
    public sealed class Packet
    {
        readonly JArray args;

        internal Packet(JArray args) { this.args = args; }

        /// <summary>The arguments as JSON without the event name; with removeArrayMarks also without the brackets.</summary>
        public string RemoveEventName(bool removeArrayMarks)
        {
            string text = args.ToString(Formatting.None);
            return removeArrayMarks ? text.Substring(1, text.Length - 2) : text;
        }
    }

    public sealed class SocketManager
    {
        public Socket Socket { get; private set; }

        /// <summary>Connects to the server stand-in on the next frame, whatever the URL and options.</summary>
        public SocketManager(Uri uri, SocketOptions options)
        {
            Socket = new Socket();
            Engine.Post(Socket.Connect);
        }

        public void Close()
        {
            Socket.closed = true;
            Socket.Disconnect();
        }
    }

    public sealed class Socket
    {
        static int lastId;
        readonly Dictionary<string, List<SocketIOCallback>> handlers = new Dictionary<string, List<SocketIOCallback>>();
        internal bool closed;

        public string Id { get; private set; }
        public bool IsOpen { get; private set; }

        internal Socket() { }

        public void On(string eventName, SocketIOCallback callback)
        {
            List<SocketIOCallback> list;
            if (!handlers.TryGetValue(eventName, out list)) handlers[eventName] = list = new List<SocketIOCallback>();
            list.Add(callback);
        }

        public void On(SocketIOEventTypes type, SocketIOCallback callback) { On(NameOf(type), callback); }

        /// <summary>Hands the event to the server stand-in; lost while the socket is closed or the network is off.</summary>
        public Socket Emit(string eventName, params object[] args)
        {
            if (IsOpen && Network.Online) GameServer.Receive(this, eventName, args ?? new object[0]);
            return this;
        }

        /// <summary>Closes the socket from the client side; the Disconnect handlers run at once.</summary>
        public Socket Disconnect()
        {
            Close();
            return this;
        }

        internal void Connect()
        {
            if (closed || IsOpen) return;
            if (!Network.Online)
            {
                Raise(NameOf(SocketIOEventTypes.Error), new JArray(), new Error(SocketIOErrors.Internal, "no network"));
                return;
            }
            IsOpen = true;
            Id = "sid" + (++lastId);
            GameServer.Opened(this);
            Raise(NameOf(SocketIOEventTypes.Connect), new JArray());
        }

        internal void Close()
        {
            if (!IsOpen) return;
            IsOpen = false;
            GameServer.Closed(this);
            Raise(NameOf(SocketIOEventTypes.Disconnect), new JArray());
        }

        /// <summary>A message from the server: runs the handlers of that event.</summary>
        internal void Deliver(string eventName, JArray args)
        {
            if (!IsOpen) return;
            var decoded = new object[args.Count];
            for (int i = 0; i < args.Count; i++) decoded[i] = BestHTTP.JSON.Json.FromToken(args[i]);
            Raise(eventName, args, decoded);
        }

        void Raise(string eventName, JArray json, params object[] args)
        {
            List<SocketIOCallback> list;
            if (!handlers.TryGetValue(eventName, out list)) return;
            var packet = new Packet(json);
            foreach (var callback in list.ToArray()) Engine.Safe(() => callback(this, packet, args));
        }

        static string NameOf(SocketIOEventTypes type)
        {
            switch (type)
            {
                case SocketIOEventTypes.Connect: return "connect";
                case SocketIOEventTypes.Disconnect: return "disconnect";
                case SocketIOEventTypes.Error: return "error";
                default: return type.ToString().ToLowerInvariant();
            }
        }
    }
}

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args);
}

namespace BestHTTP.SocketIO.Transports
{
    public enum TransportTypes { Polling, WebSocket }
}

namespace BestHTTP.SocketIO3
{
    /// <summary>The newer client's error payload; the project subclasses it.</summary>
    public class Error
    {
        public string message;
    }
}
