/*
 * Keeps one Socket.IO connection to the game server through BestHTTP. It sends JSON on the
 * "request" event and turns each "response" into static events or GameManager calls, chosen by
 * event_name. SocketConnectionStart builds a new manager, closing any earlier one, and starts a
 * once-a-second check. That check reconnects through CheckAndReConnectSocket when a disconnect or
 * error has set SocketClosed, or when the device is offline. CheckPingTimeOut is a separate
 * watchdog that counts missed pongs and force-closes the socket. Sign-up is sent on every connect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using Newtonsoft.Json;
using UnityEngine;
namespace Jalvatix.Socket
{
    public class SocketConnection : MonoBehaviour
    {
        /// <summary>
        /// The first instance wins, and duplicates remove only their component in Awake.
        /// </summary>
        public static SocketConnection Instance;
        private BestHTTP.SocketIO.SocketManager socket;
        /// <summary>
        /// Counts consecutive missed pongs; it resets on any pong or when reaching the limit closes
        /// the socket.
        /// </summary>
        int pingMissCounter = 0;
        Coroutine PingCoroutine;
        public SignUp root;
        // The game-over message, kept apart from root, which every later message replaces.
        public Gameover gameover;
        bool isPongReceived;
        /// <summary>
        /// Set by the disconnect and error handlers and by an offline reconnect attempt.
        /// CloseAndReConnectCheck clears it when it acts.
        /// </summary>
        bool SocketClosed;
        /// <summary>
        /// In this class only ForcefullyCloseSocket sets this, and it is separate from
        /// SocketClosed, which drives reconnection.
        /// </summary>
        internal bool isSocketClosed;
        public GameObject loadingImg;
        [SerializeField] GameObject NoInternetPopup;
        [SerializeField] List<String> AllServerURL = new List<string>();
        [SerializeField] GameObject UsernameTakenPanel;
        public static event Action SignUpEvent;
        public static event Action AnotherUser;
        public static event Action AttackEvent;
        public static event Action<string, string> PlayerSoldierSpawnEvent;
        public static event Action<string, string> EnemySoldierSpawnEvent;
        public static event Action LineCutEvent;
        public static event Action GameOverEvent;
        public static event Action UsernameTakenEvent;
        internal float PING_INTERVAL = 3f;
        int PING_MISSING_COUNTER = 5;
        internal bool InternetDisconnected;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
                Destroy(this);
        }

        internal void ConnectToSocket()
        {
            SocketConnectionStart(CallbackTarget.Instance.signUpData.socketURL);
        }

        internal void SocketConnectionStart(string socketURL)
        {
            Debug.Log("<color=gray>Socket Connection start : </color>");
            // The path is appended to the given base, so a base that already ends in "/" yields a
            // double slash before socket.io.
            socketURL = socketURL + "/socket.io/";
            if (socket != null)
            {
                // Closing the old manager keeps its handlers from firing alongside the new ones
                // after a reconnect.
                socket.Close();
            }

            socket = new BestHTTP.SocketIO.SocketManager(new Uri(socketURL), Overrided_SocketOption());
            socket.Socket.On(SocketIOEventTypes.Connect, (s, p, args) =>
            {
                //ONLINE
                Debug.Log("<color=gray>Socket Connect Id : </color>" + s.Id);
                // Runs on every connect, so each reconnect signs up again with the same user name.
                SendDataToSocket(Username());
            });

            socket.Socket.On(SocketIOEventTypes.Disconnect, (s, p, args) =>
            {
                //OFFLINE
                Debug.Log("<color=gray> Disconect Socket Id : </color>" + s.Id);
                // Only flags the socket; the once-a-second check reconnects on its next tick.
                SocketDisconnect();
            });

            socket.Socket.On("response", (s, p, args) =>
            {
                Debug.Log("On Packate response" + p.RemoveEventName(true));
                // RemoveEventName(true) leaves the payload text without the event name.
                ResponseRecieved(p.RemoveEventName(true) + "");
            });

            socket.Socket.On(SocketIOEventTypes.Error, (s, p, args) =>
            {
                BestHTTP.SocketIO.Error e = (BestHTTP.SocketIO.Error)args[0];
                for (int i = 0; i < args.Length; i++)
                {
                    Debug.Log("arag = " + args[i]);
                    Debug.Log("it came through here");
                }
                // Errors of kind User do not lead to reconnection; every other error code sets
                // SocketClosed.
                if (e.Code != BestHTTP.SocketIO.SocketIOErrors.User)
                {
                    SocketError();
                }
            });

            // Called after the handlers are attached. The manager connects by itself because
            // AutoConnect is on.
            SocketInitiated();
        }
        public void ResponseRecieved(string json)
        {
            var events = new JSONObject(json.ToString());
            Debug.Log(json);
            // The message is parsed twice: JSONObject is used only for event_name, and Newtonsoft
            // fills root with the fields the cases read.
            root = JsonConvert.DeserializeObject<SignUp>(json);

            // The field's text keeps its JSON quotes, which Trim removes, so "\"signup\"" becomes
            // signup. Event names not listed fall through and are ignored.
            switch (events.GetField("event_name").ToString().Trim('"'))
            {
                case "signup":
                    SignUpEvent?.Invoke();
                    break;
                case "second_username":
                    // Raised only when the name sent differs from this player's own, so the
                    // player's own name never counts as the other user.
                    if (GameManager.gameManagerInstanance.GetUsername() != root.another_user)
                    {
                        AnotherUser?.Invoke();                                               
                    }
                    break;
                case "game_start":
                    GameManager.gameManagerInstanance.GameStart();
                    break;
                case "attackInfo":
                    AttackEvent?.Invoke();
                    break;
                case "spawnSoldier":
                    // Spawns are routed by the sender's name to the player event or the enemy
                    // event; a name matching neither user is dropped.
                    if (root.jsonData.spawnSoldierclass.username == GameManager.gameManagerInstanance.GetUsername())
                    {
                        PlayerSoldierSpawnEvent?.Invoke(root.jsonData.spawnSoldierclass.towerName, root.jsonData.spawnSoldierclass.tagetTower);
                    }
                    else if (root.jsonData.spawnSoldierclass.username == GameManager.gameManagerInstanance.GetSecondUser())
                    {
                        EnemySoldierSpawnEvent?.Invoke(root.jsonData.spawnSoldierclass.towerName, root.jsonData.spawnSoldierclass.tagetTower);
                    }
                    break;
                case "gameover":
                    gameover = root.jsonData.gameover;
                    // Skipped once the opponent has left, because leave_user has already raised
                    // GameOverEvent for that case.
                    if (!GameManager.gameManagerInstanance.GetOponentLeft())
                    {
                        GameOverEvent?.Invoke();
                    }

                    break;
                case "lineCutInfo":
                    if (GameManager.gameManagerInstanance.GetUsername() != root.jsonData.linecut.username)
                    {
                        LineCutEvent?.Invoke();
                    }
                    break;
                case "leave_user":
                    GameManager.gameManagerInstanance.SetOpponentLeft();
                    GameOverEvent?.Invoke();
                    // Reports this player as winner and the opponent as looser; "gameover" is sent
                    // as the string "true".
                    SendDataToSocket(Gameover_OpponentLeftData());

                    break;
                case "user_taken":
                    // The panel is switched on before the event fires, so listeners find it
                    // already active.
                    UsernameTakenPanel.SetActive(true);
                    UsernameTakenEvent?.Invoke();
                    break;
                case null:
                    Debug.Log("event name is null");
                    break;
            }
        }
        private void SocketDisconnect()
        {
            SocketClosed = true;
        }
        #region Fetch_Common_Jsons

        internal JSONObject Username()
        {
            JSONObject obj = new JSONObject();
            obj.AddField("event_name", "signup");
            obj.AddField("username", CallbackTarget.Instance.signUpData.user_name);
            return obj;
        }
        internal JSONObject Gameover_OpponentLeftData()
        {
            JSONObject obj = new JSONObject();
            obj.AddField("event_name", "gameover");
            obj.AddField("gameover", "true");
            obj.AddField("winner", GameManager.gameManagerInstanance.GetUsername());
            obj.AddField("looser", GameManager.gameManagerInstanance.GetSecondUser());
            return obj;
        }

        #endregion Fetch_Common_Jsons

        private void SocketError()
        {
            SocketClosed = true;
        }
        private SocketOptions Overrided_SocketOption()
        {
            // Connects over WebSocket only, with the library's own reconnection turned off, so
            // recovery runs through CloseAndReConnectCheck. Timeout is 20 s, and AutoConnect
            // starts the connection as soon as the manager is built.
            SocketOptions options = new SocketOptions
            {
                ConnectWith = BestHTTP.SocketIO.Transports.TransportTypes.WebSocket,
                Reconnection = false,
                ReconnectionAttempts = int.MaxValue,
                ReconnectionDelay = TimeSpan.FromMilliseconds(1000),
                ReconnectionDelayMax = TimeSpan.FromMilliseconds(5000),
                RandomizationFactor = 0.5f,
                Timeout = TimeSpan.FromMilliseconds(20000),
                AutoConnect = true,
                QueryParamsOnlyForHandshake = true,
            };
            return options;
        }
        public void SendDataToSocket(JSONObject jSONdata)
        {
            // socket is null until SocketConnectionStart runs, so a send before that throws.
            socket.Socket.Emit("request", jSONdata.ToString());
        }
        void OnDestroy()
        {
            // Nothing to disconnect if this is destroyed before a socket was created, including the
            // duplicate instance removed in Awake.
            if (socket != null)
                socket.Socket.Disconnect();
        }
        public void SocketPingPong()
        {
            isPongReceived = true;
        }

        IEnumerator CheckPingTimeOut()
        {
            PING_INTERVAL = 3;
            PING_MISSING_COUNTER = 5;
            Debug.Log("<b>HB emit >SECCCC>>></b> PING_INTERVAL >> " + PING_INTERVAL + " << PING_MISSING_COUNTER >>" + PING_MISSING_COUNTER);
            // Waits a 5 s grace before the first check. Real-time waits keep counting even when
            // Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(5);
            while (true)
            {
                // Cleared before each wait, so only a SocketPingPong call during this interval
                // counts.
                isPongReceived = false;
                yield return new WaitForSecondsRealtime(PING_INTERVAL);


                if (isPongReceived)
                {
                    pingMissCounter = 0;
                }
                else
                {
                    pingMissCounter++;
                    Debug.Log("<Color=red>Ping server call missing>></Color>" + pingMissCounter + "IsInternet Available " + IsInternetConnection());
                    // With no pongs, the 5 s grace plus five 3 s misses means the socket closes at
                    // about 20 s. Losing the internet closes it on the first miss.
                    if (pingMissCounter >= PING_MISSING_COUNTER || !IsInternetConnection())
                    {
                        pingMissCounter = 0;
                        ForcefullyCloseSocket();
                    }
                }
            }
        }
        public SocketManager GetSocket()
        {
            return socket;
        }

        internal void ForcefullyCloseSocket()
        {
            // The manager itself is closed only when SocketConnectionStart replaces it.
            isSocketClosed = true;
            socket.Socket.Disconnect();
        }

        public bool IsInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        internal void SocketInitiated()
        {
            // Cancelling first means repeated calls leave a single repeating check, not one per
            // call.
            CancelInvoke("CloseAndReConnectCheck");
            InvokeRepeating("CloseAndReConnectCheck", 1, 1);
        }

        private void CloseAndReConnectCheck()
        {
            // Losing the internet closes the socket here, as CheckPingTimeOut's test does; its missed
            // pongs are not counted, since nothing in this game answers SocketPingPong.
            if (SocketClosed || !IsInternetConnection())
            {
                // Cleared before the coroutine starts, so the next tick does not start a second
                // reconnect for the same close.
                SocketClosed = false;
                StartCoroutine(CheckAndReConnectSocket());
            }
        }
        internal void Connect()
        {
            ConnectToSocket();
        }
        internal IEnumerator CheckAndReConnectSocket()
        {
            Debug.Log("<color=red> CheckAndReConnectSocket => </color>" + IsInternetConnection());
            // When online, a fresh manager replaces the old one. When offline, the socket is
            // closed and SocketClosed set again, and the check above re-enters every second while
            // the device stays offline.
            if (IsInternetConnection())
            {
                Connect();
                yield return new WaitForSeconds(1);
            }
            else
            {
                Debug.Log("No Internet available");
                ForcefullyCloseSocket();
                SocketClosed = true;
            }
        }
        public bool GetSocketStatus()
        {
            return SocketClosed;
        }
    }

    [Serializable]
    public class CustomError : BestHTTP.SocketIO3.Error
    {
        public ErrorData data;//{code,  content}
        /// <summary>
        /// Formats the base message with the error data's code and content. When data is null those
        /// two print empty, giving "[CusomError msg, ,]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[CusomError {0}, {1},{2}]", base.message, data?.code, data?.content);
        }
    }

    public class ErrorData
    {
        public int code;
        public string content;
    }
}
