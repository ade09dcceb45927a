// Stand-in for each game's server: prints what the client sends, answers heartbeats, delivers typed messages.
//
// Rules:
// - Every client message is printed as `client: <event> <payload>` (Ludo's `req` decrypted). Heartbeats are
//   answered at once and printed only when PrintHeartbeats is set: Ludo `req` {"en":"hb"} -> the same message
//   back on `res` (encrypted); Callbreak `req` {"en":"HEARTBEAT"} -> the same object back on `res`;
//   Rummy `HB "<text>"` -> `HB` with the same text. Jalvatix sends none. Nothing else is answered by itself.
// - The game is `Game`, set by the player from signUpData.game_type_name: "Callbreak", "Rummy", "Jalvatix",
//   anything else (null too) is Ludo, as CallbackTarget chooses the socket.
// - Send(json) (the player's `server <json>`): if an HTTP request waits for its answer, the oldest one gets the
//   text as its body. Otherwise the message goes to the most recently connected open socket on the next frame:
//   Ludo `res` with one AES-256-CBC Base64 string of the text; Callbreak `res` with the JSON object; Jalvatix
//   `response` with the JSON object; Rummy `res` with {"data": AES Base64 string of the text}.
// - AES keys: LudoKey/LudoIV and RummyKey/RummyIV; when left null they are read from the client's own code
//   (Socket_Connection.MACAdd/ENCIV, Rummy.SocketHendler.ENCKEY/ENCIV) by reflection.
// - HTTP: each request is printed as `client: <METHOD> <url> <body>`; a GET (download) is answered at once
//   with a blank texture and empty text, a POST waits for the next `server` line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using BestHTTP.SocketIO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class GameServer
    {
        public static string Game;
        public static byte[] LudoKey, LudoIV, RummyKey, RummyIV;
        public static bool PrintHeartbeats;

        static readonly List<Socket> open = new List<Socket>();
        static readonly List<Action<string>> pendingHttp = new List<Action<string>>();

        static GameServer()
        {
            Engine.Reset_ += () =>
            {
                open.Clear();
                pendingHttp.Clear();
                Game = null;
                LudoKey = LudoIV = RummyKey = RummyIV = null;
                PrintHeartbeats = false;
            };
        }

        static string Kind
        {
            get { return Game == "Callbreak" || Game == "Rummy" || Game == "Jalvatix" ? Game : "Ludo"; }
        }

        /// <summary>The server sends this message (the player's `server` command).</summary>
        public static void Send(string json)
        {
            json = json.Trim();
            if (pendingHttp.Count > 0)
            {
                var answer = pendingHttp[0];
                pendingHttp.RemoveAt(0);
                answer(json);
                return;
            }
            if (!Network.Online) { Engine.Print("server: offline, the message is lost"); return; }
            if (open.Count == 0) { Engine.Print("server: no client is connected"); return; }
            JToken message;
            try { message = Parse(json); }
            catch (JsonException e) { Engine.Print("server: not JSON: " + e.Message); return; }

            var socket = open[open.Count - 1];
            switch (Kind)
            {
                case "Callbreak": Deliver(socket, "res", message); break;
                case "Jalvatix": Deliver(socket, "response", message); break;
                case "Rummy": Deliver(socket, "res", new JObject { ["data"] = Encrypt(json, RummyKeys()) }); break;
                default: Deliver(socket, "res", Encrypt(json, LudoKeys())); break;
            }
        }

        internal static void Opened(Socket socket) { open.Add(socket); }

        internal static void Closed(Socket socket) { open.Remove(socket); }

        internal static void DropAll()
        {
            foreach (var socket in open.ToArray()) socket.Close();
        }

        /// <summary>A client's Emit.</summary>
        internal static void Receive(Socket socket, string eventName, object[] args)
        {
            var texts = new List<string>();
            foreach (var a in args) texts.Add(a == null ? "null" : a.ToString());
            string text = string.Join(" ", texts);

            string kind = Kind;
            if (kind == "Ludo" && eventName == "req")
            {
                string plain = Decrypt(text, LudoKeys()) ?? text;
                bool hb = EventName(plain) == "hb";
                Show(eventName, plain, hb);
                if (hb) Deliver(socket, "res", Encrypt(plain, LudoKeys()));
            }
            else if (kind == "Callbreak" && eventName == "req" && EventName(text) == "HEARTBEAT")
            {
                Show(eventName, text, true);
                Deliver(socket, "res", Parse(text));
            }
            else if (kind == "Rummy" && eventName == "HB")
            {
                Show(eventName, text, true);
                Deliver(socket, "HB", text);
            }
            else Show(eventName, text, false);
        }

        /// <summary>An HTTP request; answer is null when it is answered at once (downloads).</summary>
        internal static void Request(string method, string url, string body, Action<string> answer)
        {
            Engine.Print("client: " + method + " " + url + (string.IsNullOrEmpty(body) ? "" : " " + body));
            if (answer != null) pendingHttp.Add(answer);
        }

        static void Show(string eventName, string text, bool heartbeat)
        {
            if (!heartbeat || PrintHeartbeats) Engine.Print("client: " + eventName + " " + text);
        }

        static void Deliver(Socket socket, string eventName, params JToken[] args)
        {
            var json = new JArray(args);
            Engine.Post(() => { if (Network.Online) socket.Deliver(eventName, json); });
        }

        static JToken Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                var token = JToken.ReadFrom(reader);
                if (reader.Read()) throw new JsonReaderException("text after the JSON value");
                return token;
            }
        }

        static string EventName(string json)
        {
            try { return Parse(json) is JObject o && o["en"] != null ? o["en"].ToString() : null; }
            catch (JsonException) { return null; }
        }

        static byte[][] LudoKeys()
        {
            return new[] { LudoKey ?? ClientField("Socket_Connection", "MACAdd"), LudoIV ?? ClientField("Socket_Connection", "ENCIV") };
        }

        static byte[][] RummyKeys()
        {
            return new[] { RummyKey ?? ClientField("Rummy.SocketHendler", "ENCKEY"), RummyIV ?? ClientField("Rummy.SocketHendler", "ENCIV") };
        }

        static byte[] ClientField(string typeName, string field)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(typeName);
                var f = type == null ? null : type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(null) as byte[];
            }
            return null;
        }

        static Aes Cipher(byte[][] keys)
        {
            if (keys[0] == null || keys[1] == null) throw new InvalidOperationException("the game's AES key is unknown: set GameServer." + Kind + "Key/IV");
            var aes = Aes.Create();
            aes.Key = keys[0];
            aes.IV = keys[1];
            return aes;
        }

        static string Encrypt(string plain, byte[][] keys)
        {
            using (var aes = Cipher(keys))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        static string Decrypt(string base64, byte[][] keys)
        {
            try
            {
                using (var aes = Cipher(keys))
                {
                    byte[] data = Convert.FromBase64String(base64);
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException) { return null; }
            catch (CryptographicException) { return null; }
        }
    }
}
