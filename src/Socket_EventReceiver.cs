/*
 * Receives server messages while enabled and routes each one by its "en" event name. Most handlers
 * deserialize the whole message with Json.NET into a typed object stored on EventManager.Instance.
 * They then call a method on that object or on SocketEventReceiverPlaying.Inst, so later code
 * reads the latest data from EventManager. The class also toggles the waiting and game-code
 * panels, popup buttons and rematch messages, and sends leave-room and LT events. While
 * GS.Inst.isCanRejoin is true, only RJT_GTI and hb messages are handled.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class Socket_EventReceiver : MonoBehaviour
{
    /// <summary>
    /// Set only while still null, so the first receiver to wake keeps the reference.
    /// </summary>
    public static Socket_EventReceiver Instance;


    [Header("Waiting Panel")] public GameObject playerWaitPanel;


    [Header("Game Play Code Info")] [SerializeField]
    private GameObject gamePlayCodePanel;

    [SerializeField] public Text gameplaycodetxt;
    public GameObject coinPrefab;
    public GameObject[] allpopupClose;
    /// <summary>
    /// BtnShowOff makes these buttons interactable or not; each entry needs a Button component.
    /// </summary>
    public GameObject[] allpopup;
    public Button chatBtn;

    private void Awake()
    {
        MakeInstance();
    }


    /// <summary>
    /// The handler is subscribed while enabled. OnDisable and OnDestroy both remove it, and
    /// removing a handler that is no longer attached has no effect.
    /// </summary>
    private void OnEnable()
    {
        Socket_Connection.OnSocketResponce += OnReceive;
    }

    private void OnDisable()
    {
        Socket_Connection.OnSocketResponce -= OnReceive;
    }

    private void OnDestroy()
    {
        Socket_Connection.OnSocketResponce -= OnReceive;
    }


    private void MakeInstance()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        chatBtn.GetComponent<Button>().interactable = false;
        // Chat starts non-interactable, and the game-code panel opens only in a play-with-friend
        // game.
        OpenGamePlayCodeMessage(true);
    }

    void OnReceive(JSONObject responce) //return incoming message from server
    {
        ReceiveDataFromServerEnd(responce);
    }

    public void ReceiveDataFromServerEnd(JSONObject receivedata)
    {
        // ToString keeps the JSON quotes around a string field, and Trim strips them so the name
        // compares against plain literals such as GTI.
        string en = receivedata.GetField("en").ToString().Trim('"');

        Debug.Log("<color=green> <<< Socket_EventReceiver <<<< " + en + " >>>>>:: " +
                  nameof(ReceiveDataFromServerEnd) +
                  "  </color> \n" + receivedata + "  Time =>  " + System.DateTime.Now.ToString());

        // During rejoin, every event except RJT_GTI and hb is dropped. Those two are logged at
        // error level and then handled by the switch below.
        if (GS.Inst.isCanRejoin)
        {
            if (en == "RJT_GTI" || en == "hb")
            {
                Debug.LogError(en);
            }
            else
            {
                return;
            }
        }


        switch (en)
        {
            case "DONE":
                break;

            case "MAIN_GAME_TIMER_START":
                // Passes data.timer.waitingTimer to the timer as text, with the quotes removed.
                GlobalTimer.Instance.StartTimer(receivedata.GetField("data").GetField("timer").GetField("waitingTimer")
                    .ToString().Trim('"'));
                break;

            case "hb":
                // Heartbeat: replies through SocketPingPong, then hands the data part to
                // SignalManager.
                Socket_Connection.Instance.SocketPingPong();
                SignalManager.Inst.OnReceiveHB(receivedata.GetField("data"));
                break;
            case "SIGNUP":
                SignUp(receivedata);
                break;
            case "GTI":
                // Table info is stored first, so GeneratePlayer runs after getGTIData has been
                // set.
                GetTableInfomation(receivedata);
                SocketEventReceiverPlaying.Inst.GeneratePlayer();
                break;
            case "JT":
                JT_DATA_SET(receivedata);
                break;
            case "RTS":
                // Round start: hides the waiting and game-code panels and stores the RTS data. The
                // countdown then reads getRTSData.data.totalTime, so RTS_Data_Set must run before
                // it.
                playerWaitPanel.SetActive(false);
                OpenGamePlayCodeMessage(false);
                RTS_Data_Set(receivedata);
                GameManager.Inst.StartCountDown(EventManager.Instance.getRTSData.data.totalTime);
                break;
            case "UTS":
                // Sets the table lock and makes the popup buttons interactable before handling the
                // turn data.
                BtnShowOff(true);
                UTS_Set_Data(receivedata);
                break;
            case "RC":
                RC_Set_Data(receivedata);
                break;
            case "MUT":
                MUK_SET_DATA(receivedata);
                break;
            case "KUT":
                KUK_SET(receivedata);
                break;
            case "WD":
                WD_SET(receivedata);
                break;

            case "LT":
                LT_DATA_SET(receivedata);
                break;
            case "RJT_GTI":
                // The local handler stores getRJT_GTIData and adjusts the panels first; the
                // playing receiver then processes the same message as a coroutine.
                RJT_GTI_SET(receivedata);
                StartCoroutine(SocketEventReceiverPlaying.Inst.RJT_GTI_SET(receivedata));
                break;
            case "TCD":
                TCD_DATA_SET(receivedata);
                break;
            case "COT":
                SET_COT_DATA(receivedata);
                break;
            case "CB":
                Boot_Collect();
                break;
            case "TUT":
                Debug.Log("Get TUT Event => " + receivedata.GetField("data"));
                break;
            case "SETTING":
                SET_SETTING(receivedata);
                break;
            case "RU":
                RemoveUser(receivedata);
                break;
            case "REMATCH":
                ReStartGame(receivedata);
                break;
            case "POPUP":
                Debug.Log($"{receivedata.GetField("data").GetField("msg")}");
                // The data.msg text, with the quotes removed, becomes the exit popup message.
                Set_Data_POPUP(receivedata.GetField("data").GetField("msg").ToString().Trim('"'));

                break;


            case "RematchRequested":
                Set_WantRematch_Data(receivedata);

                break;


            case "SCORE_UPDATE":
                JSONObject scoreData = receivedata.GetField("data");
                // data is a list of seat entries, and entries without seatIndex are skipped. An
                // entry with seatIndex 2 and score 15 sets seat 2's score to 15.
                for (int i = 0; i < scoreData.Count; i++)
                {
                    if (scoreData[i].HasField("seatIndex"))
                    {
                        int index = int.Parse(scoreData[i].GetField("seatIndex").ToString());
                        int score = int.Parse(scoreData[i].GetField("score").ToString());
                        GameManager.Inst.GetPlayerSetIndex(index).SetScore(score);
                    }
                }

                break;


            default:
                // Unknown event names are only logged.
                Debug.Log("<color=white> Geting Another Event </color> => " + en);
                break;
        }
    }

    /// <summary>
    /// Finds each winner-screen entry whose seat text equals the message's seatIndex string, fills
    /// in the rematch message and shows it. If nothing matches, the screen is unchanged.
    /// </summary>
    private void Set_WantRematch_Data(JSONObject data)
    {
        string seatIndex = data.GetField("data").GetField("seatIndex").ToString().Trim('"');
        string wantToRematch = data.GetField("data").GetField("msg").ToString().Trim('"');
        for (int i = 0; i < WinnerScreen.Inst.wonUsers.Count; i++)
        {
            if (WinnerScreen.Inst.wonUsers[i].GetComponent<RematchMessage>().userSeatIndex.text == seatIndex)
            {
                WinnerScreen.Inst.wonUsers[i].GetComponent<RematchMessage>().SetMessageData(seatIndex, wantToRematch);
                WinnerScreen.Inst.wonUsers[i].SetActive(true);
            }
        }
    }

    void Boot_Collect()
    {
        GameManager.Inst.StartBootCollection();
    }

    /// <summary>
    /// True sets Istablelock and enables every popup button. False disables the buttons but leaves
    /// Istablelock as it was.
    /// </summary>
    public void BtnShowOff(bool IsOn) //Islock
    {
        if (IsOn)
        {
            GameManager.Inst.Istablelock = true;
        }

        for (int i = 0; i < allpopup.Length; i++)
        {
            allpopup[i].GetComponent<Button>().interactable = IsOn;
        }
    }

    /// <summary>
    /// Removes the winner-screen rain object, closes loading and opens the exit popup with the
    /// server text.
    /// </summary>
    private void Set_Data_POPUP(string msg)
    {
        Destroy(WinnerScreen.Inst.rainPrefab);
        LudoLoading.Inst.CloseL();
        BackToLobby.Instance.OpenExitPopup(msg);
    }

    private void SET_COT_DATA(JSONObject receivedata)
    {
        EventManager.Instance.getCOTData = JsonConvert.DeserializeObject<GetCOTData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.ShowMsg();
    }

    /// <summary>
    /// If the server accepts the rematch, the waiting panel opens and the playing receiver restarts
    /// the game. Otherwise the client leaves the room and the play-again button is disabled.
    /// </summary>
    private void ReStartGame(JSONObject receivedata)
    {
        EventManager.Instance.getReMatchData = JsonConvert.DeserializeObject<GetReMatchData>(receivedata.ToString());
        if (EventManager.Instance.getReMatchData.data.rematch)
        {
            playerWaitPanel.SetActive(true);
            SocketEventReceiverPlaying.Inst.ReMatchGame();
        }
        else
        {
            SendEventLTAndLeaveRoom();
            WinnerScreen.Inst.disablePlayagainbuttonCall();
        }
    }

    /// <summary>
    /// Acts only when play_with_friend is exactly Yes; otherwise the panel keeps whatever state it
    /// had. The code text is refreshed on each call.
    /// </summary>
    public void OpenGamePlayCodeMessage(bool IsOpen)
    {
        Debug.Log("IsOpen => " + IsOpen);
        Debug.Log($"<color=red> Play with friend : {CallbackTarget.Instance.signUpData.play_with_friend == "Yes"}</color>");
        Debug.Log("<color=red> Game play code: " + CallbackTarget.Instance.signUpData.game_play_code + "</color>");
        if (CallbackTarget.Instance.signUpData.play_with_friend == "Yes")
        {
            gamePlayCodePanel.SetActive(IsOpen);
            gameplaycodetxt.text = CallbackTarget.Instance.signUpData.game_play_code;
        }
    }

    /// <summary>
    /// Sends the leave-room event before the LT event.
    /// </summary>
    public void SendEventLTAndLeaveRoom()
    {
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.LEAVE_ROOM());


        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SEND_LT_DATA());
    }

    private void RemoveUser(JSONObject receivedata)
    {
        EventManager.Instance.getRUData = JsonConvert.DeserializeObject<GetRUData>(receivedata.ToString());
        EventManager.Instance.getRUData.RejectUser();
    }

    void SET_SETTING(JSONObject receivedata)
    {
        SocketEventReceiverPlaying.Inst.SET_SETTING_DATA(receivedata);
    }

    void JT_DATA_SET(JSONObject receivedata)
    {
        EventManager.Instance.getJTData = JsonConvert.DeserializeObject<GetJTData>(receivedata.ToString());
        EventManager.Instance.getJTData.JT_DATA_SET(receivedata);
    }

    void RTS_Data_Set(JSONObject receivedata)
    {
        EventManager.Instance.getRTSData = JsonConvert.DeserializeObject<GetRTSData>(receivedata.ToString());
        // The RTS data is stored even when the playing receiver does not exist; only the call to
        // RTS_Data_Set is skipped then.
        if (SocketEventReceiverPlaying.Inst != null)
        {
            EventManager.Instance.getRTSData.RTS_Data_Set();
        }
    }

    void UTS_Set_Data(JSONObject receivedata)
    {
        EventManager.Instance.getUTSData = JsonConvert.DeserializeObject<GetUTSData>(receivedata.ToString());
        EventManager.Instance.getUTSData.UTS_Set_Data(receivedata);
    }

    void RC_Set_Data(JSONObject receivedata)
    {
        EventManager.Instance.getRCData = JsonConvert.DeserializeObject<GetRCData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.RC_Set_Data();
    }

    void MUK_SET_DATA(JSONObject receivedata)
    {
        EventManager.Instance.getMUTData = JsonConvert.DeserializeObject<GetMUTData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.MUK_SET_DATA(receivedata);
    }

    void KUK_SET(JSONObject receivedata)
    {
        EventManager.Instance.getKUKData = JsonConvert.DeserializeObject<GetKUKData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.KUK_SET();
    }

    void WD_SET(JSONObject receivedata)
    {
        EventManager.Instance.getWDData = JsonConvert.DeserializeObject<GetWDData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.WD_SET(receivedata);
    }

    void LT_DATA_SET(JSONObject receivedata)
    {
        EventManager.Instance.getLTData = JsonConvert.DeserializeObject<GetLTData>(receivedata.ToString());
        SocketEventReceiverPlaying.Inst.LT_DATA_SET();
    }

    private void RJT_GTI_SET(JSONObject receivedata)
    {
        EventManager.Instance.getRJT_GTIData = JsonConvert.DeserializeObject<GetRJT_GTIData>(receivedata.ToString());
        // Once the round has started or every seat is taken, waiting for players is over. The wait
        // and code panels close, and the exit popup text warns about losing the contest amount.
        if (EventManager.Instance.getRJT_GTIData.data.tableStatus == "RoundStarted" ||
            EventManager.Instance.getRJT_GTIData.data.maxSeat == EventManager.Instance.getRJT_GTIData.data.activePlayer)
        {
            OpenGamePlayCodeMessage(false);
            playerWaitPanel.SetActive(false);
            UIManager.Inst.popupText.text = "Are you sure, you want to exit? You will lose your contest amount!";
        }
    }

    void GetTableInfomation(JSONObject receivedata)
    {
        EventManager.Instance.getGTIData = new GetGTIData();
        EventManager.Instance.getGTIData = JsonConvert.DeserializeObject<GetGTIData>(receivedata.ToString());
        // After the typed copy is stored, Set_GTI_Data also receives the raw JSON, with the flag
        // set to true.
        EventManager.Instance.getGTIData.Set_GTI_Data(receivedata, true);
    }

    void SignUp(JSONObject receivedata)
    {
        EventManager.Instance.getSPData = JsonConvert.DeserializeObject<GetSPData>(receivedata.ToString());
        // SP_DATA_SET is called on the sign-up object that was just stored.
        EventManager.Instance.getSPData.SP_DATA_SET();
    }

    void TCD_DATA_SET(JSONObject receivedata)
    {
        EventManager.Instance.getTCDData = JsonConvert.DeserializeObject<GetTCDData>(receivedata.ToString());
        // The table chat data is stored first, then ChatManager.SetChatData is called.
        ChatManager.Instance.SetChatData();
    }
}
