/*
 * Serializable shapes for server messages, two of which carry their own handlers. SP_DATA_SET
 * reads the stored SP message from EventManager rather than from this instance. It sets the
 * playing mode and the rules text, then records the user ID. If the message names a table, it asks
 * to rejoin that table. UTS_Set_Data applies a turn change to the board, dice, buttons and scores.
 * When the app is in the background, it stores the raw JSON instead, along with a flag. Both
 * handlers catch every exception and only log its stack trace, so a failure leaves the state half
 * applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GetSPData
{
    public SPData data;

    public void SP_DATA_SET()
    {
        GetSPData getSPData = EventManager.Instance.getSPData;

        try
        {
            string tbID = getSPData.data.tbId;
            Socket_Connection.Instance.SetPlayingMode(getSPData.data.game_type_name);
            SetAligmentOfText.Instance.actionLog = getSPData.data.rules;
            SetAligmentOfText.Instance.DisplayLoggedText();

            // The seat is reset to -1 before any rejoin. The UTS handler compares this value with
            // incoming seat indexes to decide whether it is the user's turn.
            GS.Inst.userinfo.Player_Seat = -1;
            GS.Inst.userinfo.ID = getSPData.data._id;
          
            // UID is written only the first time, so later SP messages with another ID leave the
            // stored value unchanged.
            if (!PlayerPrefs.HasKey("UID"))
            {
             
                PlayerPrefs.SetString("UID", GS.Inst.userinfo.ID);
            }

            // A non-empty tbId means the user still has a table. The game type is stored before
            // the RJT request is built, because the request reads it from userinfo.
            if (tbID != "")
            {
            


                GS.Inst.userinfo.Game_Type = getSPData.data.gameType;
                Socket_Connection.Instance.SendDataToServerEnd(
                     Socket_EventManager.Instance.SEND_RJT_DATA(GS.Inst.userinfo.ID,GS.Inst.userinfo.Game_Type));
    
                GS.Inst.isCanRejoin = true;
                // Both received flags are cleared so that turn and move events from before the
                // rejoin do not count as already received.
                SocketEventReceiverPlaying.Inst.UTSreceived = false;
                SocketEventReceiverPlaying.Inst.MoveEventreceived = false;                
                GS.Inst.userinfo.Current_Table_ID = tbID;
            }
            else
            {
                // An empty tbId means there is no table to return to, so only the background flag
                // is cleared.
                SocketEventReceiverPlaying.Inst.IsAppBackground = false;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Exception in SP" + e.StackTrace);
        }
    }
}

[Serializable]
public class GetTCDData
{
    public List<string> data;
}

[Serializable]
public class COTData
{
    public string text;
    public int seatIndex;
}

[Serializable]
public class GetCOTData
{
    public COTData data;
}

[Serializable]
public class UTSTbData
{
    public int seatIndex;
    public int TCount;
    public int score;
}

[Serializable]
public class UTSData
{
    public int seatIndex;
    public int diceValue;
    public bool IsTtsix;
    public int tt;
    public bool is_kill;
    public List<UTSTbData> tb_data;
}

[Serializable]
public class GetUTSData
{
    public UTSData data;

    /// <summary>
    /// The typed fields come from EventManager's getUTSData, while board and score parsing uses the
    /// raw JSON passed in. For example, with seatIndex 2 and the user sitting in seat 2, every dice
    /// is hidden and stopped. Seat 2's dice is then shown with the reload sprite, LastTurn goes up
    /// by one, and the step becomes RollDice.
    /// </summary>
    public void UTS_Set_Data(JSONObject data)
    {
        GetUTSData getUTSData = EventManager.Instance.getUTSData;
        try
        {
            // In the background the turn is not drawn. The raw JSON is kept in Utsdata, and
            // UTSreceived marks it as pending.
            if (!SocketEventReceiverPlaying.Inst.IsAppBackground)
            {
                LudoMatchController.Inst.Receive_tstResetTurn();

                int seatIndex = getUTSData.data.seatIndex;

                LudoMatchController.Inst.ActivePlayer = seatIndex;
                GS.Inst.IsThirdSix = getUTSData.data.IsTtsix;

                // Every player's dice timer and dice events are stopped, and each dice is hidden
                // by scaling it to zero. Only the current player's dice is restored further down.
                for (int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
                {
                    GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopTimer();
                    GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopDiceEvent();
                    GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().myTurn = false;
                    GameManager.Inst.ActivePlayerList[i].Dice.transform.localScale = Vector3.zero;
                    GameManager.Inst.ActivePlayerList[i].PlayerHome.GetComponent<Animator>().enabled = false;
                }

                LudoMatchController.Inst.timerstart = 0;

                // The turn length comes from the server's tt value and is set before
                // PlayerTurnStart runs.
                LudoGS.Inst.totalSecond = getUTSData.data.tt;
                Debug.Log("<color=yellow> getRJT_GTIData.data.tt => </color>" + getUTSData.data.tt.ToString());

                LudoMatchController.Inst.PlayerTurnStart(seatIndex);
                LudoMatchController.Inst.SetBoardDataWhenTimeStart(data.GetField("data").GetField("tb_data"));

                Players currentPlayer = GameManager.Inst.GetPlayerSetIndex(seatIndex);


                currentPlayer.PlayerHome.BlinkHomeAnimation();

                currentPlayer.Dice.GetComponent<Image>().sprite = LudoGS.Inst.ReloadDice;
                currentPlayer.Dice.transform.localScale = Vector3.one;

                // On the user's own turn, the user's auto button is disabled. The turn sound plays
                // only when the SOUND preference equals 1.
                if (GS.Inst.userinfo.Player_Seat == seatIndex)
                {
                    GS.Inst.UserTurn = true;
                    GS.Inst.LastTurn++;
                    Debug.Log("<color=green> User Turn Count " + GS.Inst.LastTurn.ToString() + "</color>");

                    LudoMatchController.Inst.gamePlaystep = GamePlay.RollDice;
                    currentPlayer.Dice.GetComponent<LudoDice>().myTurn = true;

                    currentPlayer.autobutton.GetComponent<Button>().interactable = false;
                    if (PlayerPrefs.GetInt("SOUND") == 1)
                    {
                        currentPlayer.GetComponent<AudioSource>().Play();
                    }

                    Debug.Log("<color> Dice Value " + getUTSData.data.diceValue.ToString() + "</color>");
                }
                else if (GS.Inst.IsPartnerMatchMaking(seatIndex))
                {
                    GS.Inst.UserTurn = false;
                    GS.Inst.LastTurn = 0;
                    GameManager.Inst.GetPlayerSetIndex(GS.Inst.userinfo.Player_Seat).autobutton.GetComponent<Button>().interactable = true;
                }
                else
                {
                    GS.Inst.UserTurn = false;
                    GS.Inst.LastTurn = 0;
                    GameManager.Inst.GetPlayerSetIndex(GS.Inst.userinfo.Player_Seat).autobutton.GetComponent<Button>().interactable = true;
                }

                currentPlayer.GetComponent<Animator>().Play("ProfileTurn");

                JSONObject _tb_data = data.GetField("data").GetField("tb_data");

                // JSON element i and typed entry tb_data[i] are read together, so the two lists
                // must stay in the same order. Entries without a seatIndex field are skipped.
                for (int i = 0; i < _tb_data.Count; i++)
                {
                    if (_tb_data[i].HasField("seatIndex"))
                    {
                        int index = getUTSData.data.tb_data[i].seatIndex;
                        Players player = GameManager.Inst.GetPlayerSetIndex(index);
                        Debug.Log("For User Si" + index.ToString() + "TCount is " + getUTSData.data.tb_data[i].TCount.ToString());
                        Debug.Log("<color=black> Score : => </color>" + getUTSData.data.tb_data[i].score.ToString());
                        player.SetScore(getUTSData.data.tb_data[i].score);
                        player.SetTurnCounter(getUTSData.data.tb_data[i].TCount);
                    }
                }

                // The kill flag and dice value are stored last, after the turn has been set up.
                LudoMatchController.Inst.IsTokenKilled = getUTSData.data.is_kill;
                LudoMatchController.Inst.dicenumber = getUTSData.data.diceValue;
            }
            else
            {
                SocketEventReceiverPlaying.Inst.UTSreceived = true;
                SocketEventReceiverPlaying.Inst.Utsdata = data;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Exception on set UTS " + e.StackTrace);
        }
    }
}

/// <summary>
/// Per-player result row: seat, chips, name, picture, score and status. Score and status are
/// strings here.
/// </summary>
public class WDPlayerInfo
{
    public int w;
    public float chips;
    public string userName;
    public string profilePic;
    public int seatIndex;
    public string score;
    public string status;
    public string _id;
}

/// <summary>
/// Result message body: the player rows, a rematch flag and the reason the game ended.
/// </summary>
public class WDData
{
    public List<WDPlayerInfo> playerInfo;
    public bool rematch;
    public string gameEndReason;
}

public class GetWDData
{
    public WDData data;
}
