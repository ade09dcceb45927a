
/// <summary>
/// Holds payload classes for a table message (table data, per-seat player info and user info) and
/// GetGTIData, which applies a received table to the scene. Set_GTI_Data keeps the screen awake and
/// closes the loading and winner screens. It can copy table settings into GS, destroys each object
/// in ALLKUKARIS and resets the match. It then finds the local seat by matching the sign-up _id and
/// generates each seated player from the raw JSON. Errors are caught and logged for each player and
/// for the whole method.
/// </summary>
[System.Serializable]
public class GTIUserInf
{
    public string _id;
    public string user_id;
    public string userName;
    public string profilePic;
    public int _isRobot;
    public string user_team_name;
    public int seatIndex;
    public object _ivip;
    public int TCount;
    public int mw;
}

[System.Serializable]
public class GTIPlayerInfo
{
    public object ip;
    public string token_color;
    public int sixNotCome;
    public int diceForNewGame;
    public int killOnSix;
    public int isundouse;
    public int undo;
    public int seatIndex;
    public System.DateTime joinTime;
    public string userId;
    public string user_id;
    public GTIUserInf userInf;
    public string status;
    public int TCount;
    public System.Collections.Generic.List<int> diceValuePosition;
    public System.Collections.Generic.List<object> diceValueLength;
    public System.Collections.Generic.List<object> winUserToken;
    public int diceValue;
    public int fcm;
    public int pcm;
    public int mw;
    public bool is_kill;
}

[System.Serializable]
public class GTIInPlaying
{
    public string userId;
    public int seatIndex;
    public string c_user_id;
}

[System.Serializable]
public class GTIData
{
    public string _id;
    public int _ip;
    public int rematchPlayer;
    public string con_id;
    public int activePlayer;
    public System.DateTime currentDate;
    public System.DateTime currentTurnTimer;
    public string gameType;
    public string joinId;
    public System.DateTime lastActiveTime;
    public int maxSeat;
    public System.Collections.Generic.List<GTIPlayerInfo> playerInfo;
    public int currentTurnIndex;
    public string tableStatus;
    public int bootValue;
    public int previousValue;
    public string gameId;
    public string mode_name;
    public string game_type_name;
    public System.Collections.Generic.List<object> leftplayers;
    public bool boot_value;
    public string robot_skill;
    public System.Collections.Generic.List<GTIInPlaying> in_playing;
    public System.Collections.Generic.List<object> leave_players;
    public System.Collections.Generic.List<object> play_again;
    public bool winner_declare;
    public int win_prizes;
    public string userId;
    public int seatIndex;
    public int Timer;
}

[System.Serializable]
public class GetGTIData
{
    public GTIData data;

    public GetGTIData()
    {
        data = new GTIData();
    }

    /// <summary>
    /// When IsRJT_GTI is true, the seat count, table id, boot value and game type are copied from
    /// the stored payload into GS and the table id label; when it is false, the values already in
    /// GS are kept.
    /// </summary>
    public void Set_GTI_Data(JSONObject data, bool IsRJT_GTI)
    {   
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;  //Screen On

        LudoLoading.Inst.CloseL();
        WinnerScreen.Inst.CloseWinnerScreen();

        // Field values come from the shared copy in EventManager, while both seat loops below read
        // the raw JSON passed in.
        GetGTIData getGTIData = EventManager.Instance.getGTIData;
        SoundManager.Inst.transform.parent.GetComponent<UnityEngine.AudioSource>().volume = 0.5f;

        try
        {
            if (IsRJT_GTI == true)
            {
                GS.Inst.MaxPlayer = getGTIData.data.maxSeat;
                GS.Inst.gameinfo.tabelId = getGTIData.data._id;
                GameManager.Inst.TableIdText.text = getGTIData.data._id;
                GS.Inst.bootData.bootValue = getGTIData.data.bootValue;
                GS.Inst.userinfo.Game_Type = getGTIData.data.gameType;
                GS.Inst.userinfo.Current_Table_ID = GS.Inst.gameinfo.tabelId;
            }

            if (GameManager.Inst.ALLKUKARIS.Count >= 0)
            {
                // The list is cleared only after the loop, so each index stays valid while its
                // object is destroyed.
                for (int i = 0; i < GameManager.Inst.ALLKUKARIS.Count; i++)
                {
                    UnityEngine.Object.Destroy(GameManager.Inst.ALLKUKARIS[i].gameObject);
                }
            }
            
            GameManager.Inst.ALLKUKARIS.Clear();
            LudoMatchController.ResetOnRematch();
                       
            // Player_ID takes the ID held before this message, and the loop below may replace
            // GS.Inst.userinfo.ID but not Player_ID.
            GameManager.Inst.Player_ID = GS.Inst.userinfo.ID;
            GS.Inst.gameType = GS.GameType.NORMAL;
            GameManager.Inst.ActivePlayerList.Clear();
            
            // Expects data.playerInfo; if that field is missing, the call throws and the outer
            // handler catches it, leaving the old players cleared and none rebuilt.
            JSONObject playerArr = data.GetField("data").GetField("playerInfo");
            for (int i = 0; i < playerArr.Count; i++)
            {
                // Entries without seatIndex are skipped, in both loops.
                if (playerArr[i].HasField("seatIndex"))
                {
                    // ToString on a JSON string value keeps its quotes, so each value is trimmed
                    // of double quotes before it is compared or parsed; for example, "5" becomes
                    // 5.
                    if (EventManager.Instance.getSPData.data._id == playerArr[i].GetField("userInf").GetField("_id").ToString().Trim(new char[] { '"' }))
                    {
                        GS.Inst.userinfo.ID = playerArr[i].GetField("userId").ToString().Trim(new char[] { '"' });
                        // If no entry matches, Player_Seat keeps its earlier value, and
                        // SetPlayerSeatIndex then uses that value.
                        GS.Inst.userinfo.Player_Seat = int.Parse(playerArr[i].GetField("seatIndex").ToString().Trim(new char[] { '"' }));
                    }
                }
            }
            // The local seat is set between the two loops, so it is known before any player is
            // generated.
            GameManager.Inst.SetPlayerSeatIndex(GS.Inst.userinfo.Player_Seat);
            SocketEventReceiverPlaying.Inst.IsAppBackground = false;
            for (int i = 0; i < playerArr.Count; i++)
            {
                if (playerArr[i].HasField("seatIndex"))
                {
                    try
                    {
                        string userName = playerArr[i].GetField("userInf").GetField("userName").ToString().Trim(new char[] { '"' });
                        string profilePic = playerArr[i].GetField("userInf").GetField("profilePic").ToString().Trim(new char[] { '"' });
                        // seatIndex and TCount accept both plain and quoted numbers, because the
                        // quotes are trimmed before int.Parse.
                        int seatIndex = int.Parse(playerArr[i].GetField("seatIndex").ToString().Trim(new char[] { '"' }));
                        string userId = playerArr[i].GetField("userId").ToString().Trim(new char[] { '"' });
                        int TCount = int.Parse(playerArr[i].GetField("TCount").ToString().Trim(new char[] { '"' }));
                        // Requires a score field in each seated entry; without it only that
                        // entry is skipped when the error is caught.
                        int score = int.Parse(playerArr[i].GetField("score").ToString().Trim(new char[] { '"' }));
                        SocketEventReceiverPlaying.Inst.GenerateJointPlayer(playerArr[i], userName, profilePic, seatIndex, TCount, userId, score);
                    }
                    catch (System.Exception ex)
                    {
                        UnityEngine.Debug.Log(ex.StackTrace.ToString());
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log(e.StackTrace.ToString());
        }
    }
}
