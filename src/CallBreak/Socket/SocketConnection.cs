/*
 * Owns the single Socket.IO connection. SocketConnectionStart builds a BestHTTP SocketManager over
 * WebSocket, registers handlers and starts two watchers. On connect it sends a SignUp built from
 * CallbackTarget's signUpData; each "res" message goes to SocketEventReceiver, and outgoing JSON
 * is emitted as "req". A heartbeat coroutine forces a disconnect after too many missed pongs or
 * lost reachability, while a once-per-second check reconnects whenever SocketClosed has been
 * raised. socketState is the shared state that all these paths read and write.
 */
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using CallBreak.GamePlay;
using CallBreak.SocketType;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CallBreak.Socket
{
    public class SocketConnection : MonoBehaviour
    {
        public static SocketConnection Instance;

        #region Socket Intialize

        private SocketManager socket;
        private static readonly byte[] ENCIV = new byte[16];
        private static byte[] ENCKY = Encoding.ASCII.GetBytes("");
        /// <summary>
        /// None until a connection starts; heartbeats are sent only in Open or Running, and
        /// reconnects start only from Disconnect, Error or None.
        /// </summary>
        public SocketState socketState;
        /// <summary>
        /// Consecutive heartbeat intervals without a pong; reset to 0 on a pong or after a forced
        /// close.
        /// </summary>
        private int pingMissCounter = 0;
        private Coroutine PingCoroutine;
        /// <summary>
        /// Cleared before each heartbeat and set by SocketPingPong.
        /// </summary>
        private bool isPongReceived;

        #endregion

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
            {
                // Destroys only this component, not its GameObject.
                Destroy(this);
            }
        }

        /// <summary>
        /// Raised by the disconnect and error handlers and by a reconnect check that finds no
        /// network; CloseAndReConnectCheck clears it and starts one attempt.
        /// </summary>
        bool SocketClosed;
        internal bool isSocketClosed;
        public GameObject loadingImg;
        private void Start()
        {
            Invoke(nameof(LodingClose), 1);
            socketState = SocketState.None;
            ConnectToSocket();
        }
        public void LodingClose()
        {
            loadingImg.SetActive(false);
        }

        private void ConnectToSocket()
        {
        }


        [SerializeField] List<string> AllServerURL = new List<string>();
        internal void SocketConnectionStart(string socketURL)
        {
            socketState = SocketState.Connecting;
            // The Socket.IO path is appended here, so callers pass only the server root.
            socketURL += "/socket.io/";

            // Closing the old manager first keeps a replaced connection from staying open beside
            // the new one.
            if (socket != null)
            {
                socket.Close();               
            }
            socket = new SocketManager(new Uri(socketURL), Overrided_SocketOption());

            socket.Socket.On(BestHTTP.SocketIO.SocketIOEventTypes.Connect, (s, p, a) =>
            {
                Debug.Log("<color=gray>Socket Connect Id : </color>" + s.Id);
                SocketConnected();
            });
            socket.Socket.On(BestHTTP.SocketIO.SocketIOEventTypes.Disconnect, (s, p, a) =>
            {
                Debug.Log("<color=gray> Disconect Socket Id : </color>" + s.Id);
                SocketDisconnect();
            });
            // Server responses arrive on "res"; the event name is stripped from the packet before
            // SocketEventReceiver sees it.
            socket.Socket.On("res", (s, p, a) =>
            {
                SocketEventReceiver.Instance.OnReceive(p.RemoveEventName(true));
            });
            // Errors with the Custom code are only logged; all others go to SocketError and from
            // there to the reconnect check.
            socket.Socket.On(BestHTTP.SocketIO.SocketIOEventTypes.Error, (s, p, a) =>
            {
                Error err = (Error)a[0];
                for (int i = 0; i < a.Length; i++)
                {
                    Debug.Log("arag = " + a[i]);
                }

                if (err.Code != BestHTTP.SocketIO.SocketIOErrors.Custom)
                    SocketError();
            });
            
            // The previous heartbeat is stopped so that a restart never runs two loops at once.
            if (PingCoroutine != null)
            {
                StopCoroutine(PingCoroutine);
            }
            
            PingCoroutine = StartCoroutine(CheckPingTimeOut());
            SocketInitiated();
        }

        private void SocketConnected()
        {
            GameController.Instance.IsDisconnected = false;
            socketState = SocketState.Open;
            Show_Nointernetpopup(false);
            // int.Parse throws on a non-numeric user_id, no_of_spot or total_round, so the sign-up
            // data must be numeric there.
            SendDataToSocket(SocketEventManager.Instance.SignUp(
            int.Parse(CallbackTarget.Instance.signUpData.user_id),
            CallbackTarget.Instance.signUpData.user_name,
            int.Parse(CallbackTarget.Instance.signUpData.no_of_spot),
            int.Parse(CallbackTarget.Instance.signUpData.total_round),
            CallbackTarget.Instance.signUpData.user_avatar,
            CallbackTarget.Instance.IsMinimize,
            CallbackTarget.Instance.signUpData.utoken));
        }

        private void SocketDisconnect()
        {
            // SocketClosed lets CloseAndReConnectCheck pick this up within about a second.
            socketState = SocketState.Disconnect;
            SocketClosed = true;
            CallbackTarget.Instance.IsMinimize = true;
        }

        private void SocketError()
        {
            // State becomes Error only when the socket is not open; if it is still open, the
            // reconnect check sees a live state and does nothing.
            if (!socket.Socket.IsOpen)
                socketState = SocketState.Error;
            SocketClosed = true;
        }
        /// <summary>
        /// Seconds between heartbeats; CheckPingTimeOut sets it back to 3 each time it starts.
        /// </summary>
        internal float PING_INTERVAL = 3;
        /// <summary>
        /// Missed pongs allowed before a forced disconnect; CheckPingTimeOut also resets this
        /// value.
        /// </summary>
        private int PING_MISSING_COUNTER = 5;
        SocketOptions Overrided_SocketOption()
        {
            // With Reconnection false the library does not reconnect on its own, so
            // CloseAndReConnectCheck handles reconnection. AutoConnect opens the connection as
            // soon as the manager is built.
            var customOptions = new SocketOptions()
            {
                ConnectWith = BestHTTP.SocketIO.Transports.TransportTypes.WebSocket,
                Reconnection = false,
                ReconnectionAttempts = int.MaxValue,
                ReconnectionDelay = TimeSpan.FromMilliseconds(1000),
                ReconnectionDelayMax = TimeSpan.FromMilliseconds(5000),
                RandomizationFactor = 0.5f,
                Timeout = TimeSpan.FromMilliseconds(20000),
                AutoConnect = true,
                QueryParamsOnlyForHandshake = true
            };

            return customOptions;
        }
        public void SendDataToSocket(JSONObject jSONdata)
        {
            
            // The "en" field comes back JSON-quoted, so the quotes are trimmed before the
            // comparison; heartbeats are sent without logging. socket exists only after
            // SocketConnectionStart.
            if ("HEARTBEAT" != jSONdata.GetField("en").ToString().Trim(new char[] { '"' }))
            {
                Debug.Log($"<color=red> Send Data : </color> {jSONdata} ");
            }            
            socket.Socket.Emit("req",jSONdata.ToString());
        }

        void OnDestroy()
        {
            // In the None state no connection was ever started, so there is nothing to disconnect.
            if (socketState != SocketState.None)
            {
                socket.Socket.Disconnect();
            }
        }
        
        /// <summary>
        /// Marks a pong: the heartbeat loop reads isPongReceived after its wait, and the state
        /// moves to Running.
        /// </summary>
        public void SocketPingPong()
        {
            socketState = SocketState.Running;
            isPongReceived = true;
        }

        /// <summary>
        /// After a 5-second delay it sends a HeartBeat while the state is Open or Running, waits
        /// PING_INTERVAL, and counts a miss if no pong arrived. With interval 3 and limit 5, five
        /// silent rounds (about 15 seconds) show the no-internet popup and force a close. Lost
        /// reachability does the same on the first miss. Realtime waits ignore Time.timeScale.
        /// </summary>
        IEnumerator CheckPingTimeOut()
        {
            PING_INTERVAL = 3;
            PING_MISSING_COUNTER = 5;
            Debug.Log($"<b>HB emit >SECCCC>>></b> PING_INTERVAL >> {PING_INTERVAL} << PING_MISSING_COUNTER >>{PING_MISSING_COUNTER}");
            yield return new WaitForSecondsRealtime(5);
  
            while (true)
            {
                if (socketState == SocketState.Open || socketState == SocketState.Running)
                {
                    isPongReceived = false;
                    SendDataToSocket(SocketEventManager.Instance.HeartBeat(0));
                    yield return new WaitForSecondsRealtime(PING_INTERVAL);

                    if (isPongReceived)
                    {
                        pingMissCounter = 0;
                    }
                    else
                    {
                        pingMissCounter += 1;
                        Debug.Log($"<Color=red>Ping server call missing>></Color>{pingMissCounter}{socketState}IsInternet Available {IsInternetConnection()}");
                        if (pingMissCounter >= PING_MISSING_COUNTER || !IsInternetConnection())
                        {
                            Show_Nointernetpopup(true);
                            pingMissCounter = 0;
                            ForcefullyCloseSocket();
                        }
                    }
                }
                else
                {
                    // While not connected, the state is polled once per second.
                    yield return new WaitForSecondsRealtime(1);
                }
            }
        }

        /// <summary>
        /// State and IsDisconnected are set before disconnecting, so the heartbeat stops sending
        /// and a later reconnect check sees Disconnect.
        /// </summary>
        internal void ForcefullyCloseSocket()
        {
            isSocketClosed = true;
            socketState = SocketState.Disconnect;
            GameController.Instance.IsDisconnected = true;
            socket.Socket.Disconnect();
        }

        /// <summary>
        /// Unity's reachability reports only whether a network path exists, not whether the server
        /// answers.
        /// </summary>
        public bool IsInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
        internal void SocketInitiated()
        {
            // Cancelling first keeps repeated starts from stacking several once-per-second checks.
            CancelInvoke(nameof(CloseAndReConnectCheck));
            InvokeRepeating(nameof(CloseAndReConnectCheck), 1, 1);
        }

        void CloseAndReConnectCheck()
        {
            if (SocketClosed)
            {
                Debug.Log("CloseAndReConnectCheck -> "+socketState);
                // Cleared before the coroutine starts, so one closure triggers only one attempt.
                SocketClosed = false;
                StartCoroutine(CheckAndReConnectSocket());
            }
        }
        internal void Connect()
        {
            // Reuses the URL that PlayerData.OnClickDataSend stored in signUpData.
            SocketConnectionStart(CallbackTarget.Instance.signUpData.socketURL);
        }
        internal IEnumerator CheckAndReConnectSocket()
        {
            Debug.Log($"<color=red> CheckAndReConnectSocket => </color>"+ IsInternetConnection());
            if (IsInternetConnection())
            {
                Debug.Log(" IEnumerator CloseAndReConnectCheck -> " + socketState);
                // Only idle or failed states reconnect; a Connecting, Open or Running socket is
                // left alone.
                if (socketState == SocketState.Disconnect || socketState == SocketState.Error || socketState == SocketState.None)
                {
                    socketState = SocketState.Connecting;
                    Connect();
                    yield return new WaitForSecondsRealtime(2);
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1);
                }
            }
            else
            {
                Debug.Log("No Internet available");
                
                // With no reachability, a live socket is closed, the loading screen and popup are
                // shown, and SocketClosed is raised again so the check repeats every second until
                // the network returns.
                if (socketState == SocketState.Running || socketState == SocketState.Open)
                {
                    ForcefullyCloseSocket();
                }
                CallbreakLoading.Instance.OpenLoadingScreen();
                SocketClosed = true;
                Show_Nointernetpopup(true);
            }
        }

        [SerializeField] private GameObject NoInternetPopup;
        internal bool InternetDisconnected = false;
        public void Show_Nointernetpopup(bool IsOpen)
        {
            Debug.Log("Show_Nointernetpopup");
            // While minimized, the loading screen is left as it is; InternetDisconnected mirrors
            // whether the popup is shown.
            if (!CallbackTarget.Instance.IsMinimize)
            {
                CallbreakLoading.Instance.CloseLoadingScreen();
            }
            NoInternetPopup.SetActive(IsOpen);
            InternetDisconnected = IsOpen;
        }

        /// <summary>
        /// Reverses AESEncrypt: it Base64-decodes the input and decrypts with AesManaged's defaults
        /// (CBC with PKCS7 padding), reading text as UTF-8. Key must be 16, 24 or 32 bytes and IV
        /// 16 bytes, or the assignments throw.
        /// </summary>
        public static string AESDecrypt(string cipherText, byte[] Key,byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            byte[] byteCipherText = Convert.FromBase64String(cipherText);
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            string plaintext = null;
            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(byteCipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }

        /// <summary>
        /// Encrypts the text, written as UTF-8, with AesManaged's defaults and returns the
        /// ciphertext as Base64.
        /// </summary>
        public static string AESEncrypt(string plainText, byte[] Key, byte[] IV)
        {
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");
            byte[] encrypted;

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read only after the StreamWriter is disposed, which flushes the
                        // CryptoStream and writes the final padded block; MemoryStream.ToArray
                        // still works on a closed stream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return Convert.ToBase64String(encrypted);
        }
    }
}
