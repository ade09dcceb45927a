/*
 * Keeps one Socket.IO connection to the game server alive across scenes and turns its traffic into
 * JSON for the rest of the game. Incoming "res" payloads are AES-decrypted and raised through
 * OnSocketResponse, while SendData emits plain JSON on "req". A heartbeat coroutine closes the
 * link after repeated missed "HB" replies. Polling methods started by SocketInitiated watch the
 * shared isSocketClosed flag and socketState, show a reconnecting preloader and run
 * CheckAndReConnectSocket. That coroutine rebuilds the connection with SocketConnectionStart, and
 * the player signs up again once the Connect event fires.
 */
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using BestHTTP.SocketIO.Transports;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;


namespace Rummy
{
    public class SocketHendler : MonoBehaviour
    {
        /// <summary>
        /// Set only by the first instance to awaken; later duplicates destroy themselves.
        /// </summary>
        public static SocketHendler Inst;

        private Coroutine PingCoroutine, CheckAndReConnectSocketCoroutinue;

        public SocketManager socket;

        /// <summary>
        /// Set to true when the socket is force-closed or a reconnect begins; within this class it
        /// is cleared only in Awake.
        /// </summary>
        internal bool isCanSendRLR = false;
        public SocketState socketState;

        public static event Action<JSONObject> OnSocketResponse;
        public static event Action<string> OnSocketOpenCustomCall;

        internal string enKey = "";
        /// <summary>
        /// Cleared just before each heartbeat and set by the "HB" handler; CheckPingTimeOut reads
        /// it 1.5 seconds later.
        /// </summary>
        internal bool isPongReceived;
        /// <summary>
        /// Counts consecutive heartbeats that got no reply; any reply resets it.
        /// </summary>
        int pingMissCounter;
        /// <summary>
        /// Raised by ForcefullyCloseSocket and SocketError. CloseAndReConnectCheck consumes it to
        /// start a reconnect, and ShowPreloader reads it to show the reconnecting screen.
        /// </summary>
        bool isSocketClosed;
        int Counter;
        string isFromReconnection = "";

        public static byte[] ENCKEY = Encoding.ASCII.GetBytes("AES_KEY_PLACEHOLDER_32_BYTES_XXX");
        public static readonly byte[] ENCIV = new byte[16];

        private void Awake()
        {
            if (Inst == null)
            {
                Inst = this;
                // The connection (with ELDAVEXConfig on the same object) carries on from the lobby
                // to the table and through reloads, so one socket serves every scene.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // The field writes below still run on this copy, because Destroy takes effect only
                // at the end of the frame.
                socketState = SocketState.None;
                Destroy(gameObject);
            }
            socketState = SocketState.None;
            isCanSendRLR = false;
            // The reconnection flag defaults to "false" only when no value is stored yet; pause,
            // quit and destroy later store "true", and Start reads the flag back.
            if(!PlayerPrefs.HasKey("isFromReconnection"))
            PlayerPrefs.SetString("isFromReconnection", "false");

        }

        public bool IsRummyOpen;
        private void Start()
        {
            IsRummyOpen = true;
            isFromReconnection =  PlayerPrefs.GetString("isFromReconnection");
        }

        /// <summary>
        /// Start a new Server connection using URI 'uri'
        /// </summary>
        public void SocketConnectionStart(string socketURL)
        {
            // Any previous manager is closed first, so an older connection does not keep running
            // alongside the new one; the path "/socket.io/" is then appended to the given base
            // URL.
            if (socket != null)
            {
                socket.Close();
            }

            isSocketClosed = false;
            socketURL = socketURL + "/socket.io/";
            Debug.Log("<color=gray> SocketConnectionStart => </color>" + socketURL);
            socket = new SocketManager(new Uri(socketURL), Overrided_SocketOptions());
           
            // Add default Events
            socket.Socket.On(SocketIOEventTypes.Connect, (s, p, a) => {
                Debug.Log(":: On Socket Connected");
                SocketConnected();
            });
            socket.Socket.On(SocketIOEventTypes.Disconnect, (s, p, a) =>
            {
                ForcefullyCloseSocket();
            });
            
           
            socket.Socket.On("res", (s, p, a) =>
            {
                // a[0] maps keys to Base64 ciphertexts. Each value is decrypted with the shared
                // key, stripped of surrounding quotes and parsed, so one event can deliver several
                // responses.
                foreach(var str in (Dictionary<string,object>) a[0])
                {
                    object value = str.Value;

                    string plainData = AESDecrypt(value.ToString(), ENCKEY, ENCIV).ToString().Trim(new char[] { '\"' });
                    JSONObject decData = new JSONObject(plainData);

                    if (decData!=null)
                        OnSocketResponse(decData);
                }
                
            });
            socket.Socket.On("HB", (s, p, a) => {
                // Any heartbeat reply marks the pong for CheckPingTimeOut and moves the state to
                // Running.
                isPongReceived = true;
                socketState = SocketState.Running;

                JSONObject JobjPong = new JSONObject(p.RemoveEventName(true).ToString().Trim(new char[] { '\"' }).Remove(1,1).Remove(4,1));
                SignalManager.Inst.OnReceiveHB(JobjPong);
            });
            socket.Socket.On(SocketIOEventTypes.Error, (s, p, a) => {
                SocketError();
            });

            // Only one heartbeat loop may run, so the old coroutine is stopped before a new one
            // starts for this connection.
            if (PingCoroutine != null) StopCoroutine(PingCoroutine);
            PingCoroutine = StartCoroutine(CheckPingTimeOut());

            SocketInitiated();
        }

        /// <summary>
        /// The library's own reconnection is on, with unlimited attempts, a delay between 1 and 5
        /// seconds randomized by a factor of 0.5, and a 20-second timeout. Only the WebSocket
        /// transport is used.
        /// </summary>
        SocketOptions Overrided_SocketOptions()
        {
            return new SocketOptions
            {
                ConnectWith = TransportTypes.WebSocket,
                Reconnection = true,
                ReconnectionAttempts = int.MaxValue,
                ReconnectionDelay = TimeSpan.FromMilliseconds(1000),
                ReconnectionDelayMax = TimeSpan.FromMilliseconds(5000),
                RandomizationFactor = 0.5f,
                Timeout = TimeSpan.FromMilliseconds(20000),
                AutoConnect = true,
                QueryParamsOnlyForHandshake = true
            };
        }

        void SocketInitiated()
        {
            // Each timer is cancelled before being rescheduled, so repeated connections do not
            // stack extra timers. Each check first runs after 1 second, then every 2 seconds; the
            // preloader check runs every 0.5 seconds.
            CancelInvoke("CloseAndReConnectCheck");
            CancelInvoke("CheckInternetAndCloseSocket");
            CancelInvoke("ShowPreloader");
            InvokeRepeating("CheckInternetAndCloseSocket", 1, 2);
            InvokeRepeating("CloseAndReConnectCheck", 1, 2);
            InvokeRepeating("ShowPreloader", 1, .5f);
        }

        internal void StopInvokeRe()
        {
            CancelInvoke("CloseAndReConnectCheck");
            CancelInvoke("CheckInternetAndCloseSocket");
            CancelInvoke("ShowPreloader");
        }

        /// <summary>
        /// Runs every 0.5 seconds until it sees isSocketClosed. It then starts the "Reconnecting.."
        /// preloader, unless the preloader is already at full scale or the splash animation is
        /// playing, and cancels itself. CloseAndReConnectCheck reschedules it.
        /// </summary>
        void ShowPreloader()
        {
            if (isSocketClosed)
            {
                if (PreLoader.Inst.Preloader.transform.localScale != Vector3.one && !PreLoader.Inst.SplashPreLoader.GetComponent<Animator>().enabled)
                {
                    PreLoader.Inst.SetPreLoaderText("Reconnecting..");
                    PreLoader.Inst.StartPreLoader();
                    
                    Debug.LogError("Start Preloader From SocketHendler");
                }
                CancelInvoke("ShowPreloader");
            }
        }

        /// <summary>
        /// Called on server disconnects, lost internet, app pause and shutdown; the reconnect
        /// polling acts on the flags set here.
        /// </summary>
        internal void ForcefullyCloseSocket()
        {
            socket.Socket.Disconnect();
            socketState = SocketState.Close;
            Debug.Log("socket close");
            isCanSendRLR = true;
            isSocketClosed = true;
        }

        public void SocketConnected()
        {
            Debug.Log("socket open");
            socketState = SocketState.Open;
            // Signing up again on every Connect event registers the player once more after a
            // reconnect, using the data stored in CallbackTarget.signUpData.
            SendSignupDataToSocket();
        }
        internal void SendSignupDataToSocket()
        {
            SendData(SocketEventManager.Inst.SignUp(CallbackTarget.Instance.signUpData.game_mode, CallbackTarget.Instance.signUpData.user_id, CallbackTarget.Instance.signUpData.user_name, CallbackTarget.Instance.signUpData.utoken, 0, false));
        }

        public void SocketError()
        {
            socketState = SocketState.Error;
            Debug.LogError("Socket Error: ");
            isSocketClosed = true;
        }
        public void SendData(JSONObject obj)
        {            
            // Every message is logged except those whose "en" field is "HB". The JSON goes out
            // unencrypted, as a string, on the "req" event.
            if(!obj.GetField("en").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Equals("HB"))
            print("<color=blue>SEND : </color> : " + obj.Print());
            JSONObject objSend = new JSONObject();

            socket.Socket.Emit("req", obj.ToString());
        }


        /// <summary>
        /// Sets the state to Running and forwards the data unchanged to OnSocketResponse
        /// subscribers, if there are any.
        /// </summary>
        public void SocketResponse(JSONObject responseData)
        {
            socketState = SocketState.Running;
            JSONObject jObj = new JSONObject(responseData.ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            if (OnSocketResponse!=null)
                OnSocketResponse(responseData);
        }


        /// <summary>
        /// Polled every 2 seconds. A closed socket triggers a reconnect cycle and restarts the
        /// preloader check. Otherwise a state of Error or None, which also covers the time before
        /// the first connection, starts the same cycle. In both cases any running reconnect
        /// coroutine is stopped first.
        /// </summary>
        void CloseAndReConnectCheck()
        {
            if (isSocketClosed)
            {
                isSocketClosed = false;
                InvokeRepeating("ShowPreloader", 1, .5f);

                if (CheckAndReConnectSocketCoroutinue != null) StopCoroutine(CheckAndReConnectSocketCoroutinue);
                CheckAndReConnectSocketCoroutinue = StartCoroutine(CheckAndReConnectSocket());
            }
            else
            {
                if (socketState.Equals(SocketState.Error) || socketState.Equals(SocketState.None))
                {
                    if (CheckAndReConnectSocketCoroutinue != null) StopCoroutine(CheckAndReConnectSocketCoroutinue);
                    CheckAndReConnectSocketCoroutinue = StartCoroutine(CheckAndReConnectSocket());
                }
            }
        }

        /// <summary>
        /// Loops for the life of the coroutine. In Close or Error it waits 0.5 seconds. With
        /// internet and no maintenance it then hides the no-internet image, marks the state
        /// Connecting and rebuilds the socket; without internet it shows that image instead. It
        /// then waits 2 seconds. In any other state it checks again every second.
        /// </summary>
        internal IEnumerator CheckAndReConnectSocket()
        {
            bool isCoroutine = true;
            while (isCoroutine)
            {
                if (socketState.Equals(SocketState.Close) || socketState.Equals(SocketState.Error))
                {
                    yield return new WaitForSecondsRealtime(.5f);

                    if (ELDAVEXConfig.Inst.IsInternetConnection())
                    {
                        if (!GameManager.Inst.isUnderMaintenance)
                        {
                            Debug.LogError("In the Socket Conect in Reconnection");
                            GameObject.Find("im_no_internet").transform.localScale = Vector3.zero;
                            isCanSendRLR = true;
                            // Connecting is neither Close nor Error, so the loop idles until the
                            // handlers move the state back to one of those.
                            socketState = SocketState.Connecting;
                            SocketConnectionStart(ELDAVEXConfig.Inst.BaseURL);
                            GameModeManager.Inst.isInternetReconnect = true;
                        }
                    }
                    else
                    {
                        GameObject.Find("im_no_internet").transform.localScale = Vector3.one;
                    }
                    yield return new WaitForSecondsRealtime(2f);
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1f);
                }
            }
        }

        /// <summary>
        /// Polled every 2 seconds. While offline it reports "offline" to SignalManager, unless the
        /// sign-in screen is showing, and force-closes the socket on each check.
        /// </summary>
        internal void CheckInternetAndCloseSocket()
        {
            if (!ELDAVEXConfig.Inst.IsInternetConnection())
            {
                if (!GameModeManager.Inst.TempSignInScreen.activeSelf)
                {
                    SignalManager.Inst.SetNetWork("offline");
                }
                ForcefullyCloseSocket();
            }
        }

        /// <summary>
        /// Heartbeat loop. After a 5-second start-up wait, each pass while connected sends "HB"
        /// with the next id, records the send time in SignalManager, waits 1.5 seconds and checks
        /// for a reply. The miss counter must exceed 5, so the sixth straight miss, about 9 seconds
        /// of silence, closes the socket unless the sign-in screen is open. A single reply resets
        /// the count. While not connected, the loop checks again every second.
        /// </summary>
        IEnumerator CheckPingTimeOut()
        {
            yield return new WaitForSecondsRealtime(5);

            bool isCoroutine = true;
            while (isCoroutine)
            {
                if (IsConnected())
                {
                    // While the sign-in screen is active, no heartbeats are sent and the loop
                    // checks again every 0.5 seconds.
                    if (GameModeManager.Inst.TempSignInScreen.activeSelf)
                    {
                        yield return new WaitForSecondsRealtime(0.5f);
                    }
                    else
                    {
                        isPongReceived = false;
                        try
                        {
                            JSONObject jobj = new JSONObject();
                            jobj.AddField("id", SignalManager.Inst.Send_HB_I += 1);
                            socket.Socket.Emit("HB", jobj.ToString());

                            SignalManager.Inst.pingTime = new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.ToString());
                        }
                        float waitTime = 1.5f;
                        int maxPingMissCount = 5;

                        yield return new WaitForSecondsRealtime(waitTime);

                        if (isPongReceived)
                        {
                            pingMissCounter = 0;
                        }
                        else
                        {
                            pingMissCounter++;
                            Debug.LogError("Ping Missing::" + pingMissCounter);
                            if (pingMissCounter > maxPingMissCount)
                            {
                                pingMissCounter = 0;
                                if (!GameModeManager.Inst.TempSignInScreen.activeSelf)
                                {
                                    Close();
                                }
                            }
                        }
                    }
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1f);
                }
            }
        }

        public void OnReceivePong()
        {
        }


        /// <summary>
        /// Open, Running and SignUp count as connected; any other state, including Connecting, does
        /// not.
        /// </summary>
        internal bool IsConnected()
        {
            bool IsConnect = false;
            switch (socketState)
            {
                case SocketState.Open:
                    IsConnect = true;
                    break;
                case SocketState.Running:
                    IsConnect = true;
                    break;
                case SocketState.SignUp:
                    IsConnect = true;
                    break;
            }
            return IsConnect;
        }


        internal void Close()
        {
            if (IsConnected())
            {
                socket.Socket.Disconnect();
            }
        }

        internal void Connect()
        {
        }

        /// <summary>
        /// Unlike SendData, chat is emitted on the "chat" event as the JSON object itself, with no
        /// "HB" filtering and no logging.
        /// </summary>
        public void SendChatData(JSONObject obj)
        {
            socket.Socket.Emit("chat", obj);
        }

        #region ForLogic

        /// <summary>
        /// Pausing drops the socket and records a reconnection for the next Start; after resuming,
        /// the polling methods reconnect.
        /// </summary>
        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                PlayerPrefs.SetString("isFromReconnection", "true");
                ForcefullyCloseSocket();
            }
        }
        private void OnDestroy()
        {
            PlayerPrefs.SetString("isFromReconnection", "true");
            // socket stays null until SocketConnectionStart runs, so closing can throw here; the
            // exception is swallowed.
            try{
                ForcefullyCloseSocket();
            }catch(Exception e){
            }
           
        }
        void OnApplicationQuit()
        {
            PlayerPrefs.SetString("isFromReconnection", "true");
            ForcefullyCloseSocket();
            
        }
        #endregion

        #region Encryption
        /// <summary>
        /// Checks the inputs, then writes the text through a CryptoStream using AesManaged's
        /// default CBC mode with PKCS7 padding, and returns Base64. The StreamWriter is disposed
        /// before ToArray so that it flushes and closes the CryptoStream, which writes the final
        /// padded block; reading any earlier would lose that block.
        /// </summary>
        public static string AESEncrypt(string plainText, byte[] Key, byte[] IV)
        {
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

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
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return System.Convert.ToBase64String(encrypted);
        }

        public static string AESDecrypt(string cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }

            // Base64 is decoded before the key checks, so a malformed string throws
            // FormatException first.
            byte[] cipherTextBytes = System.Convert.FromBase64String(cipherText);

            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            string plaintext = null;

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Uses the same key and IV as AESEncrypt and reads the whole stream back as text
                // with the StreamReader's default encoding.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(cipherTextBytes))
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
        #endregion
    }
}
