/*
 * Applies game-server events to a running Ludo table: each handler reads its payload, mostly the
 * parsed copy cached on EventManager.Instance, and writes it into the shared singletons
 * GameManager, LudoMatchController, GS and WinnerScreen. GenerateJointPlayer fills seats, separate
 * setters handle dice rolls, token moves, kills, wins and leaves, and ReMatchGame clears the board
 * for another round. While IsAppBackground is set, move events are parked in Mukdata; RJT_GTI_SET
 * rebuilds the table from rejoin data, clears the flag and then replays any parked move and UTS
 * payload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;  

public class SocketEventReceiverPlaying : MonoBehaviour
{

    public static SocketEventReceiverPlaying Inst;

    /// <summary>
    /// While true, MUK_SET_DATA stores moves instead of playing them; it is cleared on a player
    /// join or on a rejoin that restores the turn.
    /// </summary>
    internal bool IsAppBackground = false;
    /// <summary>
    /// Set together with Mukdata for a deferred move, and Utsdata with UTSreceived, so RJT_GTI_SET
    /// can replay them once.
    /// </summary>
    internal bool MoveEventreceived = false;
    internal bool UTSreceived = false;
    public JSONObject Utsdata;
    public JSONObject Mukdata;

    void Awake()
    {
        Inst = this;
    }

    internal void GenerateJointPlayer(JSONObject j, string userName, string ImgUrl, int seatIndex, int TCount, string userId, int score)
    {
        // A payload with a token colour (private table) recolours your own seat.
        bool flag = j.HasField("token_color");
        if (flag)
        {
            Players playerSetIndex = GameManager.Inst.GetPlayerSetIndex(seatIndex);
            playerSetIndex.private_color = j.GetField("token_color").ToString().Trim('"');
            if (seatIndex == GS.Inst.userinfo.Player_Seat)
            {
                playerSetIndex.ChangeColor();
            }
        }
        // Seat data is only applied when the payload has seatIndex, but SETUP_Player still runs
        // after either outcome.
        bool flag2 = j.HasField("seatIndex");
        if (flag2)
        {
            Players playerSetIndex2 = GameManager.Inst.GetPlayerSetIndex(seatIndex);
            // LowRatio seats are drawn at 80% of normal size.
            if (playerSetIndex2.LowRatio)
            {
                playerSetIndex2.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                playerSetIndex2.gameObject.transform.localScale = Vector3.one;
            }

            playerSetIndex2.PlayerID = userId;
            playerSetIndex2.UserName.text = userName;
            playerSetIndex2.SetTurnCounter(TCount);
            playerSetIndex2.SetScore(score);

            Debug.Log(ImgUrl);
            playerSetIndex2.PlayerProfile.SetprofileImg(ImgUrl);
            playerSetIndex2.PlayerProfile.ShowPreLoader(false);

            PlayerInfo info = new PlayerInfo();
            info.index = seatIndex;
            // Both index and id take the seat number.
            info.id = seatIndex;
            info.name = userName;
            LudoMatchController.Inst.match_detail.player_info.Add(info);

            // The seat joins ActivePlayerList only here, and ReMatchGame replaces that list, so
            // every seat must rejoin through this method.
            playerSetIndex2.GeneRatePlayer();
            GameManager.Inst.ActivePlayerList.Add(playerSetIndex2);

            info.profile_pic = ImgUrl;
        }

        LudoMatchController.Inst.SETUP_Player();
        if (GS.Inst.gameMode == GameMode.CLASSIC)
        {
            UIManager.Inst.PartnerFlag.SetActive(false);
        }
        IsAppBackground = false;
    }

    public void GeneratePlayer()
    {
        // A two-seat table shows seats 0 and 2 and skips 1; for example maxSeat 4 instead shows
        // seats 0, 1, 2 and 3.
        if (EventManager.Instance.getGTIData.data.maxSeat == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i != 1)
                {
                    GetPlayer(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < EventManager.Instance.getGTIData.data.maxSeat; i++)
            {
                GetPlayer(i);
            }
        }
    }

    internal void ReMatchGame()
    {
        // Tokens are destroyed before the lists below are replaced, because once the lists are
        // replaced the old token objects can no longer be reached from them.
        for (int i = 0; i < GameManager.Inst.ALLKUKARIS.Count; i++)
        {
            Destroy(GameManager.Inst.ALLKUKARIS[i].gameObject);
        }
        for (int i = 0; i < GameManager.Inst.player_list.Count; i++)
        {
            // Repaints every turn-counter pip green for the new round.
            for (int j = 0; j < GameManager.Inst.player_list[i].TurnCounterParent.transform.childCount; j++)
            {
                GameManager.Inst.player_list[i].TurnCounterParent.transform.GetChild(j).GetComponent<Image>().color = new Color(0, 1, 0.266f);
            }
        }
        for (int i = 0; i < WinnerScreen.Inst.wonUsers.Count; i++)
        {
            WinnerScreen.Inst.wonUsers[i].SetActive(false);
        }

        // PTSTexts is indexed by ChipsOrCash positions, so it must be at least as long.
        for (int i = 0; i < WinnerScreen.Inst.ChipsOrCash.Length; i++)
        {
            WinnerScreen.Inst.ChipsOrCash[i].SetActive(true);
            WinnerScreen.Inst.PTSTexts[i].SetActive(false);
        }

        GlobalTimer.Instance.tiktiktime = false;
        GameManager.Inst.IsGameWin = false;
        GameManager.Inst.ActivePlayerList = new List<Players>();
        GameManager.Inst.ALLKUKARIS = new List<LudoPlayer>();
        WinnerScreen.Inst.wonUsers = new List<GameObject>();

        // The sprite is set to AutoOn before SetAutoBtn refreshes the button.
        LudoBoardController.Inst.AutoBtn.sprite = LudoGS.Inst.AutoOn;
        LudoBoardController.Inst.SetAutoBtn();

        LudoMatchController.ResetOnRematch();
        WinnerScreen.Inst.Player3Name.text = "";
        WinnerScreen.Inst.Player2NameLoser.text = "";
        GameObject.Find("ConfirmPopup").transform.localScale = Vector3.one;
    }


    void GetPlayer(int playerSeatIndex)
    {
        // A seat is shown by restoring its scale to one.
        GameManager.Inst.GetPlayerSetIndex(playerSeatIndex).GetComponent<RectTransform>().localScale = Vector3.one;
    }

    public void RC_Set_Data()
    {
        GetRCData rcdata = EventManager.Instance.getRCData;

        int seatIndex = rcdata.data.seatIndex;
        // ak_si becomes the active player, while the roll is shown on the dice of seatIndex, which
        // can be a different seat.
        int aPlayer = rcdata.data.ak_si;

        LudoMatchController.Inst.dicenumber = rcdata.data.diceValue;
        LudoMatchController.Inst.ActivePlayer = aPlayer;


        GameManager.Inst.GetPlayerSetIndex(seatIndex).Dice.GetComponent<LudoDice>().ReceiveRollDice(false, rcdata.data.diceValue);
    }

    /// <summary>
    /// The data argument is only kept for a deferred replay; the move itself is always read from
    /// EventManager.Instance.getMUTData.
    /// </summary>
    public void MUK_SET_DATA(JSONObject data)
    {
        GetMUTData getMUKData = EventManager.Instance.getMUTData;

        if (!IsAppBackground)
        {
            // Every active seat's dice timer and dice event are stopped before the move, so no
            // turn countdown runs while a token walks.
            LudoMatchController.Inst.stopMoveEvent();

            for (int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
            {
                GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopTimer();
                GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopDiceEvent();
            }

            int seatIndex = getMUKData.data.seatIndex;
            int token = getMUKData.data.token;

            Debug.Log("RECIEVE MUK AP " + seatIndex.ToString() + "  tn " + (token + 1).ToString());
            LudoMatchController.Inst.LastDiceNumber = getMUKData.data.diceValue;
            // The payload token is shifted by one, so token 0 moves token 1.
            LudoMatchController.Inst.REceiveMovePlayer(seatIndex, token + 1);
        }
        else
        {
            MoveEventreceived = true;
            Mukdata = data;
        }
    }

    public void KUK_SET()
    {
        GetKUKData getKILLData = EventManager.Instance.getKUKData;

        // The old lists are emptied before new ones are assigned, which also empties them for
        // anything else still holding those references.
        LudoMatchController.Inst.killplayerid.Clear();
        LudoMatchController.Inst.killtokenindex.Clear();

        GameManager.Inst.KillDataAll = new JSONObject(JSONObject.Type.ARRAY);
        LudoMatchController.Inst.killplayerid = new List<int>();
        LudoMatchController.Inst.killtokenindex = new List<int>();
        // Kill mode and KillingToken tell the move logic that the next landing captures the token
        // recorded below, again shifted by one.
        LudoMatchController.Inst.movement_property = MovementProperty.Kill;
        LudoMatchController.Inst.KillingToken = true;
        LudoMatchController.Inst.killtokenindex.Add(getKILLData.data.token + 1);
        LudoMatchController.Inst.killplayerid.Add(getKILLData.data.seatIndex);
    }

    public void WD_SET(JSONObject data)
    {
        // Dice timers stop before IsGameWin is set and the winner screen is filled from the
        // payload.
        for (int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
        {
            GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopTimer();
            GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopDiceEvent();
        }

        GameManager.Inst.IsGameWin = true;
        WinnerScreen.Inst.SetWinnerData(data);
    }

    public void LT_DATA_SET()
    {
        GetLTData getLTData = EventManager.Instance.getLTData;

        // Removes the leaving seat from play with the flag set to true.
        LudoMatchController.Inst.RemovePlayerWhenDisconnect(getLTData.data.seatIndex, true);
    }

    /// <summary>
    /// The only yield comes after all the work, so the whole rejoin runs in the coroutine's first
    /// step.
    /// </summary>
    public IEnumerator RJT_GTI_SET(JSONObject data)
    {
        GetRJT_GTIData getRJTGTIData = EventManager.Instance.getRJT_GTIData;

        GS.Inst.MaxPlayer = getRJTGTIData.data.activePlayer;
        GS.Inst.userinfo.Player_Seat = getRJTGTIData.data.seatIndex;
        GS.Inst.userinfo.ID = getRJTGTIData.data.userId;
        GS.Inst.bootData.bootValue = getRJTGTIData.data.bootValue;
        GS.Inst.gameinfo.tabelId = getRJTGTIData.data._id;
        GS.Inst.userinfo.Game_Type = getRJTGTIData.data.gameType;
        GS.Inst.userinfo.Current_Table_ID = GS.Inst.gameinfo.tabelId;

        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            // Point games restart the global timer from the server's remaining time, formatted
            // invariantly so the text always uses a dot decimal separator.
            GlobalTimer.Instance.StartTimer(getRJTGTIData.data.gameTimer.remainingTimer.ToString(CultureInfo.InvariantCulture));
        }

        GetGTIData GetGTI = new GetGTIData();
        GetGTI.Set_GTI_Data(data, false);

        // If the player list check fails, the board is not restored: loading closes and the turn
        // is reset.
        if (!LudoMatchController.Inst.checkPlayerInListOrNot(data.GetField("data").GetField("playerInfo")))
        {
            LudoLoading.Inst.CloseL();
            LudoMatchController.Inst.RESET_turn();
        }
        else
        {
            LudoMatchController.Inst.ActivePlayer = getRJTGTIData.data.currentTurnIndex;

            LudoMatchController.Inst.dicenumber = getRJTGTIData.data.uldv;
            LudoMatchController.Inst.SetBoardDataWhenTimeStart(data.GetField("data").GetField("playerInfo"));

            LudoMatchController.Inst.timerstart = getRJTGTIData.data.Timer;

            float elapsedTime = getRJTGTIData.data.Timer;
            LudoGS.Inst.totalSecond = getRJTGTIData.data.tt;
            Debug.Log("<color=red> Totalsecond => </color>" + LudoMatchController.Inst.timerstart);
            Debug.Log("<color=green> getRJT_GTIData.data.tt => </color>" + getRJTGTIData.data.tt);
            // Timer is the elapsed part of the turn and tt its length, so the countdown resumes at
            // tt minus Timer; for example tt 30 and Timer 12 give 18.
            float t = LudoGS.Inst.totalSecond - LudoMatchController.Inst.timerstart;
            LudoMatchController.Inst.timerstart = (int)t; 

            for (int i = 0; i < getRJTGTIData.data.leave_players.Count; i++)
            {
                int seatindex = getRJTGTIData.data.leave_players[i].seatIndex;
                var player = GameManager.Inst.GetPlayerSetIndex(seatindex);
                // Leave icons are only shown while the round has started.
                if (getRJTGTIData.data.tableStatus == "RoundStarted")
                {
                    player.PlayerHome.UserLeftIcon.SetActive(true);
                }
            }
            // An ActivePlayer of -1 means no seat has the turn, so dice, auto and roll state are
            // skipped.
            if (LudoMatchController.Inst.ActivePlayer != -1)
            {
                var aplayer = GameManager.Inst.GetPlayerSetIndex(LudoMatchController.Inst.ActivePlayer);

                aplayer.Dice.transform.localScale = Vector3.one;

                // The turn start, animations and sound only replay when more than one second of
                // the turn has already passed.
                if (elapsedTime > 1)
                {
                    LudoMatchController.Inst.PlayerTurnStart(LudoMatchController.Inst.ActivePlayer);
                    aplayer.PlayerHome.BlinkHomeAnimation();
                   aplayer.GetComponent<Animator>().Play("ProfileTurn");
                    aplayer.Dice.GetComponent<Image>().sprite = LudoGS.Inst.ReloadDice;
                    if (GS.Inst.userinfo.Player_Seat == LudoMatchController.Inst.ActivePlayer)
                    {
                        GS.Inst.UserTurn = true;
                        LudoMatchController.Inst.gamePlaystep = GamePlay.RollDice;
                        aplayer.Dice.GetComponent<LudoDice>().myTurn = true;
                        aplayer.autobutton.GetComponent<UnityEngine.UI.Button>().interactable = false;
                        SoundManager.Inst.PlaySound(LudoGS.Inst.UserTurn);
                    }
                    else if (GS.Inst.IsPartnerMatchMaking(LudoMatchController.Inst.ActivePlayer))
                    {
                        GS.Inst.UserTurn = false;
                        bool partner_left = getRJTGTIData.data.partner_left;
                        GS.Inst.Partner_Left = partner_left;
                        // If the partner has left, you take the partner's turn: rolling is enabled
                        // on the partner's dice, LastTurn is counted and your own auto button is
                        // re-enabled.
                        if (partner_left)
                        {
                            GS.Inst.LastTurn++;
                            Debug.Log("<color=green>  Partner Turn from Rejoin </color>");
                            LudoMatchController.Inst.gamePlaystep = GamePlay.RollDice;
                            aplayer.Dice.GetComponent<LudoDice>().myTurn = true;
                            if (PlayerPrefs.GetInt("SOUND") == 1)
                            {
                                aplayer.GetComponent<AudioSource>().Play();
                            }
                            GameManager.Inst.GetPlayerSetIndex(GS.Inst.userinfo.Player_Seat).autobutton.GetComponent<UnityEngine.UI.Button>().interactable = true;
                        }
                    }
                }
                // auto: the button toggles, so it is pressed only when auto play is off here
                if (getRJTGTIData.data.isAuto && !LudoMatchController.Inst.AutoTurn)
                {
                    aplayer.Dice.GetComponent<LudoDice>().OnClickAutoBtn();
                }
                // roll dice
                if (getRJTGTIData.data.r_status == "RD")
                {
                    if (LudoMatchController.Inst.ActivePlayer == GS.Inst.userinfo.Player_Seat)
                    {
                        aplayer.Dice.GetComponent<LudoDice>().WhenRollDiceBackGround(LudoMatchController.Inst.dicenumber);
                    }
                    else
                    {
                        aplayer.Dice.GetComponent<LudoDice>().SEtFinalDicecount(LudoMatchController.Inst.dicenumber);
                    }
                }
            }
            LudoLoading.Inst.CloseL();
            // The flag must be cleared before the replay below, or MUK_SET_DATA would park the
            // move again.
            IsAppBackground = false;
            if (MoveEventreceived)
            {
                MoveEventreceived = false;
                MUK_SET_DATA(Mukdata);
            }
            if (UTSreceived)
            {
                UTSreceived = false;
                EventManager.Instance.getUTSData.UTS_Set_Data(Utsdata);
            }
        }
        // Runs on both branches, so the rejoin is consumed even when the board is not restored.
        GS.Inst.isCanRejoin = false;
        yield return null;
    }

    public void ShowMsg()
    {
        int seatIndex = EventManager.Instance.getCOTData.data.seatIndex;

        GameManager.Inst.GetPlayerSetIndex(seatIndex).Show_MSG(EventManager.Instance.getCOTData.data.text);

        // If the chat panel is open, its first child is hidden at once and the third shrinks to
        // zero over 0.2 seconds.
        if (GameManager.Inst.chatGameObject.transform.GetChild(0).localScale == Vector3.one)
        {
            GameManager.Inst.chatGameObject.transform.GetChild(0).localScale = Vector3.zero;
            iTween.ScaleTo(GameManager.Inst.chatGameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
        }
        // Every listed button is re-enabled after a message arrives.
        for (int i = 0; i < GameManager.Inst.Allbuttons.Count; i++)
        {
            GameManager.Inst.Allbuttons[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }

    public void SET_SETTING_DATA(JSONObject data)
    {
        // Only the first key present, checked in the order mu, su, vibrate, p_notification, is
        // applied per message; quotes are trimmed so both "1" and 1 match.
        if (data.GetField("data").HasField("mu"))
        {
            SetPlayerPrefs(data.GetField("data").GetField("mu").ToString().Trim('"'), "MUSIC");
        }
        else if (data.GetField("data").HasField("su"))
        {
            SetPlayerPrefs(data.GetField("data").GetField("su").ToString().Trim('"'), "SOUND");
        }
        else if (data.GetField("data").HasField("vibrate"))
        {
            SetPlayerPrefs(data.GetField("data").GetField("vibrate").ToString().Trim('"'), "vibrate");
        }
        else if (data.GetField("data").HasField("p_notification"))
        {
            SetPlayerPrefs(data.GetField("data").GetField("p_notification").ToString().Trim('"'), "p_notification");
        }
    }

    void SetPlayerPrefs(string number, string playerPrefs)
    {
        // Only the exact text 1 stores 1; any other value, such as true or 2, stores 0.
        if (number == "1")
        {
            PlayerPrefs.SetInt(playerPrefs, 1);
        }
        else
        {
            PlayerPrefs.SetInt(playerPrefs, 0);
        }
    }


}
