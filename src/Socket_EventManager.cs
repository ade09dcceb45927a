/*
 * Builds the outgoing JSON packets that Socket_Connection.SendDataToServerEnd encrypts and emits.
 * Every builder returns an object with the event name under "en" and its payload under "data".
 * Payload values are read at call time from shared singletons: CallbackTarget's sign-up data, GS
 * user and table state, LudoMatchController's dice value and SignalManager's heartbeat counters.
 * Device details are captured once in Awake.
 */
using UnityEngine;

public class Socket_EventManager : MonoBehaviour
{

    public static Socket_EventManager Instance;
    public string DVCInfo;
    public string OSInfo;
    public string DEVICE_ID;

    string deviceTyp;

    private void Awake()
    {
        MakeInstance();
    }

    void MakeInstance()
    {
        // Only the first instance is stored in Instance. Later instances are not destroyed, but
        // they still capture device data for themselves.
        if (Instance == null)
        {
            Instance = this;
        }
        SetDeviceData();
    }

    /// <summary>
    /// Returns "mobiledata" for carrier networks and "wifi" for local networks; when unreachable
    /// the initial value is returned unchanged.
    /// </summary>
    public string WhichInternetConnectionItIs()
    {
        string netStatus = "";
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Not Reachable.");
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("Reachable via carrier data network.");
            netStatus = "mobiledata";
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("Reachable via Local Area Network.");
            netStatus = "wifi";

        }

        return netStatus;
    }

    internal void SetDeviceData()
    {

        // Any platform other than the iPhone player, including the editor, is labeled "android".
        if (Application.platform == RuntimePlatform.Android)
        {
            deviceTyp = "android";

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            deviceTyp = "ios";

        }
        else
        {
            deviceTyp = "android";
        }

        DVCInfo = SystemInfo.deviceModel + " " + SystemInfo.deviceType;
        OSInfo = SystemInfo.operatingSystem;
        DEVICE_ID = SystemInfo.deviceUniqueIdentifier;
    }

    internal JSONObject HeartBeat()
    {
        JSONObject SendData_Heartbeat = new JSONObject();
        JSONObject Data_Heartbeat = new JSONObject();

        SendData_Heartbeat.AddField("en", "hb");
        // The shared counter is incremented before use, so each heartbeat id is one more than the
        // previous one.
        Data_Heartbeat.AddField("id", ++SignalManager.Inst.Send_HB_I);
        // Records the send time as Unix milliseconds in SignalManager; ToUnixTimeMilliseconds
        // gives an epoch value that does not depend on the local offset.
        SignalManager.Inst.pingTime = new System.DateTimeOffset(System.DateTime.Now).ToUnixTimeMilliseconds();
        SendData_Heartbeat.AddField("data", Data_Heartbeat);

        return SendData_Heartbeat;
    }


    /// <summary>
    /// SignUp Event
    /// </summary>
    public JSONObject SignUp(bool IsReconnection)
    {
        var data = CallbackTarget.Instance.signUpData;
        JSONObject sendData = new JSONObject();
        JSONObject Data = new JSONObject();
        // If any read throws, the exception is only logged and the partial packet is still
        // returned. For instance, a failure at tbId leaves "data" unattached, so the packet holds
        // only "en".
        try
        {
            sendData.AddField("en", "SIGNUP");
            Data.AddField("con_id", data.con_id);
            Data.AddField("winning_amount", data.winning_amount);
            Data.AddField("user_avatar", data.user_avatar);
            Data.AddField("no_of_spot", data.no_of_spot);
            // The table id comes from EventManager's GTI data rather than from the sign-up data.
            Data.AddField("tbId", EventManager.Instance.getGTIData.data._id);
            Data.AddField("user_id", data.user_id);
            Data.AddField("user_name", data.user_name);
            Data.AddField("user_team_name", data.user_team_name);
            Data.AddField("entry_fee", data.entry_fee);
            Data.AddField("play_with_friend", data.play_with_friend);
            Data.AddField("game_play_code", data.game_play_code);
            Data.AddField("game_type_name", data.game_type_name);
            Data.AddField("is_creator", data.is_creator);
            Data.AddField("contest_timer", data.contest_timer);
            // Always false here; a resumed session is signalled only through the reconnection
            // field.
            Data.AddField("fromBackground", false);
            Data.AddField("reconnection", IsReconnection);
            Data.AddField("other_game_data", data.other_game_data);
            sendData.AddField("data", Data);
        }
        catch (System.Exception e)
        {
            Debug.Log("Exception in SIGN UP " + e);
        }
        return sendData;
    }

    internal JSONObject SEND_GGML_DATA()
    {
        JSONObject sendData = new JSONObject();
        JSONObject Data = new JSONObject();
        // Carries an empty data object; only the event name matters.
        sendData.AddField("en", "GGML");
        sendData.AddField("data", Data);
        return sendData;
    }
    internal JSONObject SEND_RJT_DATA(string ID, string GameType)
    {
        JSONObject SendData_OTHER = new JSONObject();
        JSONObject Data_OTHER = new JSONObject();

        SendData_OTHER.AddField("en", "RJT");
        Data_OTHER.AddField("_id", ID);
        Data_OTHER.AddField("gameType", GameType);
        SendData_OTHER.AddField("data", Data_OTHER);

        return SendData_OTHER;
    }

    /// <summary>
    /// Send Reconnect Event to Server
    /// </summary>
    internal JSONObject Send_RC()
    {

        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "RC");
        // When it is not the user's turn and the partner has left, the partner's seat index is
        // reported instead of the user's own.
        if (!GS.Inst.UserTurn && GS.Inst.Partner_Left)
        {
            Data.AddField("seatIndex", GS.Inst.PartnerIndex());
        }
        else
        {
            Data.AddField("seatIndex", GS.Inst.userinfo.Player_Seat);
        }
        Data.AddField("tbId", GS.Inst.userinfo.Current_Table_ID);
        SendData.AddField("data", Data);
        return SendData;
    }

    /// <summary>
    /// Send Move Token Event To ServerEnd
    /// </summary>
    internal JSONObject SEND_MUK(int tokenIndex, bool CanKIll)
    {
        Debug.Log("IS CAN KILL OR NOT EVENT SEND :::::" + CanKIll + "Token Index => " + tokenIndex);
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "MUT");
        Data.AddField("wk", CanKIll);
        Data.AddField("diceValue", LudoMatchController.Inst.dicenumber);
        // Converts the caller's 1-based token index to the 0-based one sent to the server; token 3
        // is sent as 2.
        Data.AddField("token", tokenIndex - 1);
        SendData.AddField("data", Data);
        return SendData;
    }

    internal JSONObject SEND_MUK_WITH_KILL(int tokenIndex, bool CanKIll, JSONObject KillAlldata)
    {
        Debug.Log("IS CAN KILL OR NOT EVENT SEND :::::" + CanKIll);
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "MUT");
        Data.AddField("wk", CanKIll);
        Data.AddField("diceValue", LudoMatchController.Inst.dicenumber);
        Data.AddField("token", tokenIndex - 1);
        // Same packet as SEND_MUK, plus the caller's kill details nested under KillAlldata.
        Data.AddField("KillAlldata", KillAlldata);

        SendData.AddField("data", Data);
        return SendData;
    }

    /// <summary>
    /// Event For Leave Table Send To Server End
    /// </summary>
    internal JSONObject SEND_LT_DATA()
    {
        JSONObject SendData_LT = new JSONObject();
        JSONObject Data_LT = new JSONObject();

        SendData_LT.AddField("en", "LT");
        Data_LT.AddField("t_id", GS.Inst.userinfo.Current_Table_ID);
        Data_LT.AddField("seatIndex", GS.Inst.userinfo.Player_Seat);
        // This packet names the user "userId", while the rematch packet uses "uid" for the same
        // value.
        Data_LT.AddField("userId", GS.Inst.userinfo.ID);
        SendData_LT.AddField("data", Data_LT);

        return SendData_LT;
    }

    /// <summary>
    /// Event For Player want to send play again
    /// </summary>
    internal JSONObject Send_PlayAgain()
    {
        JSONObject SendData_PA = new JSONObject();
        JSONObject Data_PA = new JSONObject();

        SendData_PA.AddField("en", "REMATCH");
        Data_PA.AddField("t_id", GS.Inst.userinfo.Current_Table_ID);
        Data_PA.AddField("seatIndex", GS.Inst.userinfo.Player_Seat);
        Data_PA.AddField("uid", GS.Inst.userinfo.ID);
        SendData_PA.AddField("data", Data_PA);

        return SendData_PA;
    }

    /// <summary>
    /// Event For Setting Auto turn value
    /// </summary>
    internal JSONObject Auto_Turn_UDAR(bool Isenable)
    {
        JSONObject SendData_AO = new JSONObject();
        JSONObject Data_AO = new JSONObject();

        SendData_AO.AddField("en", "UADR");
        Data_AO.AddField("isAuto", Isenable);
        SendData_AO.AddField("data", Data_AO);

        return SendData_AO;
    }

    /// <summary>
    /// Send Event For Turn Change Double 
    /// </summary>
    internal JSONObject Send_TCD()
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "TCD");
        Data.AddField("", "");
        SendData.AddField("data", Data);
        return SendData;
    }

    /// <summary>
    /// Event For Send Char or Emotion Port Message
    /// </summary>
    internal JSONObject Send_COT(string Msg)
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "COT");
        Data.AddField("text", Msg);
        SendData.AddField("data", Data);
        return SendData;
    }

    /// <summary>
    /// Event For Private Table Invite or request
    /// </summary>
    internal JSONObject PVT_T_R()
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "PVT_T_R");
        // Uses gameinfo.tabelId under the lowercase key "tbid", whereas LEAVE_ROOM sends the same
        // id under "tbId".
        Data.AddField("tbid", GS.Inst.gameinfo.tabelId);
        SendData.AddField("data", Data);
        return SendData;
    }

    internal JSONObject GREFL()
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "GREFL");
        Data.AddField("uid", GS.Inst.userinfo.ID);
        SendData.AddField("data", Data);
        return SendData;
    }


    internal JSONObject LEAVE_ROOM()
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "LEAVE_ROOM");
        Data.AddField("tbId", GS.Inst.gameinfo.tabelId);
        SendData.AddField("data", Data);
        return SendData;
    }

    internal JSONObject IRSFPT()
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "IRSFPT");
        // Takes the table id from userinfo.Current_Table_ID, not from gameinfo.
        Data.AddField("tbid", GS.Inst.userinfo.Current_Table_ID);
        SendData.AddField("data", Data);
        return SendData;
    }

    /// <summary>
    /// The setting name itself becomes the payload key: Field "music" with value 0 yields
    /// {"en":"SETTING","data":{"music":0}}.
    /// </summary>
    internal JSONObject SendSettingEvent(string Field, int value)
    {
        JSONObject SendData = new JSONObject();
        JSONObject Data = new JSONObject();
        SendData.AddField("en", "SETTING");
        Data.AddField(Field, value);
        SendData.AddField("data", Data);
        return SendData;
    }

}
