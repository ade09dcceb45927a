/*
 * Maintains one Socket.IO connection to the game server and exchanges encrypted JSON packets over
 * it. SocketConnectionStart builds the manager and binds its handlers. Outgoing packets go through
 * SendDataToServerEnd, which AES-encrypts them and emits "req". Incoming "res" payloads are
 * decrypted, parsed and passed to Socket_EventReceiver. A heartbeat coroutine drops the socket
 * when pongs stop arriving, and a one-second poll of SocketClosed drives reconnection. That poll
 * sends a fresh SIGNUP after each reconnect, with the reconnection flag taken from
 * SocketEventReceiverPlaying.Inst.IsAppBackground.
 */
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Transports;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Socket_Connection : MonoBehaviour
{
    public List<string> ALLServerURL = new List<string>();
    public static Socket_Connection Instance;
    public static Action<JSONObject> OnSocketResponce;
    public ServerType serverType;

    [Serializable]
    public enum ServerType
    {
        Live,
        Testing,
        Dev,
        OldServer
    }

    public SocketState socketState;

    [Serializable]
    public enum SocketState
    {
        None,
        Close,
        Connecting,
        Open,
        Running,
        Error,
        Disconnect
    }

    public SocketManager socket;
    /// <summary>
    /// Set true on error, on disconnect and while offline. CloseAndReConnectCheck polls it every
    /// second, clears it and starts one reconnect attempt.
    /// </summary>
    internal bool SocketClosed;

    /// <summary>
    /// Consecutive heartbeats without a pong; reset to zero on a pong or after a forced close.
    /// </summary>
    int pingMissCounter;
    private Coroutine PingCoroutine;

    /// <summary>
    /// Both limits are reassigned to 3 and 5 at the start of CheckPingTimeOut, so values set before
    /// the coroutine starts are overwritten.
    /// </summary>
    internal float PING_INTERVAL = 3;
    internal int PING_MISSING_COUNTER = 5;
    /// <summary>
    /// Cleared just before each heartbeat is sent and set again by SocketPingPong; it is read after
    /// PING_INTERVAL has elapsed.
    /// </summary>
    public bool isPongReceived;

    public GameObject loadingImg;

    [Header("Playing Mode Ref")]
    public List<SetPlayingMode> setPlayingModes;

    private void Awake()
    {
        // The first instance becomes the shared Instance and any later duplicate destroys its own
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        socketState = SocketState.None;
    }

    private void Start()
    {
        Invoke("LodingClose", 1f);
        UIManager.Inst.SetTableValue(CallbackTarget.Instance.signUpData.winning_amount);
        // Marks the session as not yet disconnected, so the first SIGNUP sent from SocketConnected
        // carries reconnection = false.
        SocketEventReceiverPlaying.Inst.IsAppBackground = false;
        LudoLoading.Inst.OpenLoadingScreen();
    }

    public void SetPlayingMode(string playingMode)
    {
        foreach (SetPlayingMode mode in setPlayingModes)
        {
            mode.SetMode(playingMode);
        }
    }

    public void LodingClose()
    {
        loadingImg.SetActive(false);
    }

    public void SocketConnectionStart(string socketURL)
    {
        Debug.Log("<<< Socket_Connection :: SocketConnectionStart >>> " + socketURL);
        // Closes a previous open connection before it is replaced, so two live sockets never feed
        // the same handlers.
        if (socket != null)
            if (socket.Socket.IsOpen)
            {
                socket.Socket.Disconnect();
            }

        // The Socket.IO endpoint path is appended here, so callers pass only the base server URL.
        socketURL = socketURL + "/socket.io/";
        Debug.Log("<color=gray> Socket_Connection :: Socket Connection URL => </color> " + socketURL);
        Debug.Log("URL => " + new Uri(socketURL));

        socket = new SocketManager(new System.Uri(socketURL), ReturnOverrideSocketOption());

        socket.Socket.On(SocketIOEventTypes.Connect, (s, p, a) =>
        {
            Debug.Log("-> Socket_Connection :: On Socket Connect Id => " + s.Id);
            SocketConnected();
        });

        socket.Socket.On(SocketIOEventTypes.Disconnect, (s, p, a) =>
        {
            Debug.Log("-> Socket_Connection :: Disconect Socket Id => " + s.Id);
            SocketDisconnect();
        });

        // Server replies arrive as one quoted Base64 string; the quotes are trimmed, the text is
        // decrypted with the shared key and the result is parsed as JSON.
        socket.Socket.On("res", (s, p, a) =>
        {
            Debug.Log("On Packate response" + p.RemoveEventName(true));
            var text = AESDecrypt(p.RemoveEventName(true).ToString().Trim('"'), MACAdd, ENCIV);
            JSONObject json = new JSONObject(text);
            SocketResponse(json);
        });

        socket.Socket.On(SocketIOEventTypes.Error, (s, p, a) =>
        {
            // The first handler argument is cast to Error, so the handler expects it to exist.
            // Errors with the Custom code are only logged and do not trigger a reconnect.
            Error err = (Error)a[0];
            for (int i = 0; i < a.Length; i++)
                Debug.Log("arag = " + a[i]);

            if (err.Code != SocketIOErrors.Custom)
            {
                SocketError();
            }
        });

        // A new heartbeat loop starts for each connection attempt, and any earlier loop is stopped
        // first so heartbeats are not doubled.
        if (PingCoroutine != null)
            StopCoroutine(PingCoroutine);
        PingCoroutine = StartCoroutine(CheckPingTimeOut());

        SocketInitiated();
    }

    /// <summary>
    /// The library's own reconnection is turned off, so reconnecting depends only on the
    /// SocketClosed poll; any handshake that takes longer than 20 seconds times out.
    /// </summary>
    private SocketOptions ReturnOverrideSocketOption()
    {
        return new SocketOptions
        {
            ConnectWith = TransportTypes.WebSocket,
            Reconnection = false,
            ReconnectionAttempts = int.MaxValue,
            ReconnectionDelay = TimeSpan.FromMilliseconds(1000),
            ReconnectionDelayMax = TimeSpan.FromMilliseconds(5000),
            RandomizationFactor = 0.5f,
            Timeout = TimeSpan.FromMilliseconds(20000),
            AutoConnect = true,
            QueryParamsOnlyForHandshake = true
        };
    }

    void SocketError()
    {
        Debug.Log("<<< Socket_Connection :: SocketError >>>");
        SocketClosed = true;
        socketState = SocketState.Error;
    }

    void SocketDisconnect()
    {
        Debug.Log("<<< Socket_Connection :: SocketDisconnect >>>");
        socketState = SocketState.Disconnect;
        SocketClosed = true;
        // Marks the session as interrupted, so the SIGNUP sent on the next Connect event carries
        // reconnection = true.
        SocketEventReceiverPlaying.Inst.IsAppBackground = true;
        LudoLoading.Inst.OpenLoadingScreen();
    }

    void SocketConnected()
    {
        Debug.Log("<<< Socket_Connection :: SocketConnected >>>");
        socketState = SocketState.Open;
        DefaultPopup.Inst.Nointernetpopup(false);
        // Registration is sent straight after connect; the reconnection flag tells the server
        // whether this follows a dropped session.
        SendDataToServerEnd(Socket_EventManager.Instance.SignUp(SocketEventReceiverPlaying.Inst.IsAppBackground));
    }

    /// <summary>
    /// Requires socket to have been created by SocketConnectionStart first. The packet must contain
    /// an "en" field, which is read for the log line.
    /// </summary>
    public void SendDataToServerEnd(JSONObject jsondata)
    {
        var ecryptdata = AESEncrypt(jsondata.ToString(), MACAdd, ENCIV);
        Debug.Log("<color=blue> <<< SEND >>  </Color> " + jsondata.GetField("en").ToString().Trim('"') + " << :: SendDataToServerEnd >>> " + jsondata);
        socket.Socket.Emit("req", ecryptdata);
    }

    void SocketResponse(JSONObject responseData)
    {
        Socket_EventReceiver.Instance.ReceiveDataFromServerEnd(responseData);
    }

    private void OnDestroy()
    {
        if (socket != null)
            socket.Socket.Disconnect();
    }

    /// <summary>
    /// Moves the state to Running and records that a pong arrived within the current ping window.
    /// </summary>
    public void SocketPingPong()
    {
        socketState = SocketState.Running;
        isPongReceived = true;
    }

    IEnumerator CheckPingTimeOut()
    {
        PING_INTERVAL = 3;
        PING_MISSING_COUNTER = 5;

        Debug.Log("<b>HB emit >SECCCC>>></b> PING_INTERVAL >> " + PING_INTERVAL + " << PING_MISSING_COUNTER >>" + PING_MISSING_COUNTER);
        // Five real-time seconds pass before the first heartbeat; real time keeps the timing
        // independent of Time.timeScale.
        yield return new WaitForSecondsRealtime(5);

        while (true)
        {
            if ((socketState == SocketState.Open || socketState == SocketState.Running))
            {
                isPongReceived = false;
                SendDataToServerEnd(Socket_EventManager.Instance.HeartBeat());

                // With the defaults, each heartbeat gets 3 seconds for its pong. Five misses in a
                // row, about 15 seconds, close the socket.
                yield return new WaitForSecondsRealtime(PING_INTERVAL);

                if (isPongReceived)
                {
                    pingMissCounter = 0;
                }
                else
                {
                    pingMissCounter++;
                    Debug.Log("<Color=red>Ping server call missing>></Color>" + pingMissCounter + socketState + "IsInternet Available " + IsInternetConnection());
                    // Losing reachability closes the socket at the first missed pong, without
                    // waiting for the counter to reach the limit.
                    if (pingMissCounter >= PING_MISSING_COUNTER || !IsInternetConnection())
                    {
                        DefaultPopup.Inst.Nointernetpopup(true);
                        pingMissCounter = 0;
                        ForcefullyCloseSocket();
                    }
                }
            }
            else
            {
                // While not connected the loop idles in one-second steps and sends no heartbeats.
                yield return new WaitForSecondsRealtime(1);
            }
        }
    }

    internal void ForcefullyCloseSocket()
    {
        // The state is set before disconnecting so that CheckAndReConnectSocket treats it as
        // reconnectable once SocketClosed is raised.
        socketState = SocketState.Disconnect;
        socket.Socket.Disconnect();
    }
    public bool IsInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    //io SOCKET CONNECTION CODE
    internal void SocketInitiated()
    {
        // Cancelling first keeps exactly one repeating poll alive, because each Connect runs
        // SocketInitiated again.
        CancelInvoke("CloseAndReConnectCheck");
        InvokeRepeating("CloseAndReConnectCheck", 1, 1);
    }
    void CloseAndReConnectCheck()
    {
        if (SocketClosed)
        {
            Debug.Log("CloseAndReConnectCheck -> " + socketState);
            SocketClosed = false;
            StartCoroutine(CheckAndReConnectSocket());
        }
    }

    internal void Connect() =>
        SocketConnectionStart(CallbackTarget.Instance.signUpData.socketURL);

    internal IEnumerator CheckAndReConnectSocket()
    {
        if (IsInternetConnection())
        {
            Debug.Log(" IEnumerator CloseAndReConnectCheck -> " + socketState);
            // Only idle or failed states start a new connection; Connecting, Open and Running are
            // left alone, so overlapping attempts do not stack.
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
            if (socketState == SocketState.Running || socketState == SocketState.Open)
            {
                ForcefullyCloseSocket();
            }
            LudoLoading.Inst.OpenLoadingScreen();
            // Setting the flag again makes the next one-second poll retry, so the loop keeps
            // waiting until reachability returns.
            SocketClosed = true;
            DefaultPopup.Inst.Nointernetpopup(true);
        }
    }

    /// <summary>
    /// A 16-byte IV, matching the AES block size. The same IV and key are used for every message in
    /// both directions.
    /// </summary>
    static readonly byte[] ENCIV = new byte[16];
    static byte[] MACAdd = Encoding.ASCII.GetBytes("YOUR_32_BYTE_AES_KEY_PLACEHOLDER");



    /// <summary>
    /// AES Decryption
    /// </summary>
    public static string AESDecrypt(string cipherText, byte[] Key, byte[] IV)
    {

        // Null or empty input throws before any decoding starts.
        if (cipherText == null || cipherText.Length <= 0)
        {
            throw new ArgumentNullException("cipherText");
        }

        // Throws FormatException if the text is not valid Base64, for example when the server
        // sends a plain error string.
        byte[] cipher = Convert.FromBase64String(cipherText);

        if (Key == null || Key.Length == 0)
        {
            throw new ArgumentNullException("Key");
        }
        if (IV == null || IV.Length == 0)
        {
            throw new ArgumentNullException("Key");
        }

        string plaintext = null;
        //create instance of aexmanaged class

        using (AesManaged aesAlg = new AesManaged())
        {
            // AesManaged defaults to CBC with PKCS7 padding, and the key must be 16, 24 or 32
            // bytes long or the assignment throws.
            aesAlg.Key = Key;
            aesAlg.IV = IV;
            //create decryptor to read the data from incoming stream convert it to decrypt
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msDecrypt = new MemoryStream(cipher))
            {
                //instatiate cryptostream to with memory stream and decryption engine and read mode as arguments
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    // Reading the CryptoStream to the end strips the padding; bytes that do not
                    // decrypt to valid padding raise a CryptographicException.
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        //store the readdata to plaintext
                        plaintext = srDecrypt.ReadToEnd();
                    }
                }
            }

        }
        return plaintext;
    }

    /// <summary>
    /// AES Encryption
    /// </summary>
    public static string AESEncrypt(string plainText, byte[] Key, byte[] IV)
    {

        // As with decryption, null or empty plaintext throws rather than producing an empty
        // ciphertext.
        if (plainText == null || plainText.Length <= 0)
        {
            throw new ArgumentNullException("plainText");
        }

        if (Key == null || Key.Length == 0)
        {
            throw new ArgumentNullException("Key");
        }
        if (IV == null || IV.Length == 0)
        {
            throw new ArgumentNullException("Key");
        }

        byte[] encrypted;

        //create instance of aexmanaged class
        using (AesManaged aesAlg = new AesManaged())
        {
            aesAlg.Key = Key;
            aesAlg.IV = IV;

            // Create encryptor to perform the stream transform.
            ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
            // Create the streams used for encryption.
            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    // Disposing the writer flushes it and closes the CryptoStream, which writes
                    // the final padded block. For example, 20 UTF-8 bytes become 32 cipher bytes,
                    // which encode as 44 Base64 characters.
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                    // ToArray must run after the writer's using block, or the final block would be
                    // missing from the output.
                    encrypted = msEncrypt.ToArray();
                }
            }

        }
        //returns encrypted byte as string base64
        return Convert.ToBase64String(encrypted);
    }
}
