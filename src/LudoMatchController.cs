/*
 * Runs turns on the Ludo board. It tracks the active seat and the dice value, decides which of the
 * active home's tokens may move, and either moves a lone candidate automatically or shows rings so
 * the user can choose. Server-driven entry points find homes by seat number through
 * bc.home_controller and tokens by playerno. Static events pass board-wide effects such as
 * highlighting, rings, resizing and coroutine stops to their subscribers. RESET_turn or
 * Receive_tstResetTurn clears the turn state before the next turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LudoMatchController : MonoBehaviour
{
    public static LudoMatchController Inst;
    public LudoBoardController bc;
    public LudoMatchController mc;

    public GameObject HomeAnimation;

    public MatchDetail match_detail;
    public MovementProperty movement_property;
    public GamePlay gamePlaystep;
    /// <summary>
    /// killplayerid and killtokenindex are read as pairs: entry k gives the seat and the 1-based
    /// token number of one captured token, so both lists must stay the same length.
    /// </summary>
    public List<int> killplayerid;
    public List<int> killtokenindex;

    public bool AutoTurn;
    public bool IsTokenKilled;
    public bool KillingToken;

    public int ActivePlayer;
    public int dicenumber;
    public int LastDiceNumber;
    public int timerstart;

    #region Action_Events
    /// <summary>
    /// Each raiser uses ?.Invoke, so raising an event that has no subscribers does nothing.
    /// </summary>
    public static event Action<string, LudoPlayer> Add_Player;
    public static event Action<LudoPlayer> Remove_Player;
    public static event Action<string> SetHightLight;
    public static event Action<bool> SetPlayerRing;
    public static event Action SetPlayerSize;
    public static event Action ResetBoxProperty;
    public static event Action stopAllCroutine;
    public static event Action<string, int> SetEmojiPic, SetGiftPic;
    #endregion

    void Awake()
    {
        if (Inst == null)
        {
            Inst = this;
        }
        else
        {
            Destroy(this);
        }
        // These objects are found by name, so objects named Board, MC and HomeAnimation must exist
        // in the scene when Awake runs.
        bc = GameObject.Find("Board").GetComponent<LudoBoardController>();
        mc = GameObject.Find("MC").transform.GetComponent<LudoMatchController>();
        HomeAnimation = GameObject.Find("HomeAnimation");
        match_detail = new MatchDetail();
        // The local seat number is stored as both the index and the id of the match.
        match_detail.Player_index = GS.Inst.userinfo.Player_Seat;
        match_detail.Player_id = GS.Inst.userinfo.Player_Seat;
    }

    public void SETUP_Player()
    {
        gamePlaystep = GamePlay.None;
        bc.SetUp_HomeName(GS.Inst.MaxPlayer, GS.Inst.userinfo.Player_Seat);
    }
    internal void StartMoveInvoke()
    {
        // Starts a two-second timeout that shows the dice preloader; stopMoveEvent cancels it when
        // the server's move arrives in time.
        Invoke("MoveEventNotReceive", 2f);
    }

    internal void stopMoveEvent()
    {
        CancelInvoke("MoveEventNotReceive");
    }

    /// <summary>
    /// No move and no next turn came from the server in time: the active dice's preloader shows until
    /// the next MUT or UTS hides it.
    /// </summary>
    void MoveEventNotReceive()
    {
        GameManager.Inst.GetPlayerSetIndex(ActivePlayer).Dice.GetComponent<LudoDice>().Preloader.transform.localScale = Vector3.one;
    }

    public static void ResetOnRematch()
    {
        ResetBoxProperty?.Invoke();
    }

    public static void OnSetPlayerRing(bool val)
    {
        SetPlayerRing?.Invoke(val);
    }

    public static void OnAdd_Player(string nm, LudoPlayer p)
    {
        Add_Player?.Invoke(nm, p);
    }

    public static void OnRemove_Player(LudoPlayer p)
    {
        Remove_Player?.Invoke(p);
    }

    public static void OnSetHighLight(string str)
    {
        SetHightLight?.Invoke(str);
    }

    public static void OnSetPlayerSize()
    {
        SetPlayerSize?.Invoke();
    }

    public static void OnStopCoroutine()
    {
        stopAllCroutine?.Invoke();
    }

    public static void OnSetEmoji(string str, int pid)
    {
        SetEmojiPic?.Invoke(str, pid);
    }

    public static void OnSetGift(string str, int pid)
    {
        SetGiftPic?.Invoke(str, pid);
    }

    internal LudoHomeController GetActivePlayer()
    {
        // Also clears movement_able on every token of every non-active home, so afterwards only
        // the active home's tokens can be flagged. If several homes match, the last one wins.
        LudoHomeController returnonj = new LudoHomeController();
        for (int i = 0; i < bc.home_controller.Count; i++)
        {
            if (bc.home_controller[i].player == ActivePlayer)
            {
                returnonj = bc.home_controller[i];
            }
            else
            {
                for (int j = 0; j < bc.home_controller[i].All_player.Count; j++)
                {
                    bc.home_controller[i].All_player[j].movement_able = false;
                }
            }
        }

        return returnonj;
    }

    public void ActivePlayerMovement()
    {
        LudoHomeController active = GetActivePlayer();
        Debug.Log("Player Turn For Team Up Is" + active.player);
        for (int i = 0; i < active.All_player.Count; i++)
        {
            if (GS.Inst.gameMode == GameMode.Classic)
            {
                // The classic track ends at step 57, and a roll may not overshoot it: a token at
                // step 53 may move with a 4 (reaching 57) but not with a 5. A token at step 0
                // needs a six to leave home.
                if (active.All_player[i].MovementStep + dicenumber <= 57)
                {
                    if (active.All_player[i].MovementStep == 0)
                    {
                        if (dicenumber == 6)
                        {
                            active.All_player[i].movement_able = true;
                        }
                        else
                        {
                            active.All_player[i].movement_able = false;
                        }
                    }
                    else
                    {
                        active.All_player[i].movement_able = true;
                    }
                }
                else
                {
                    active.All_player[i].movement_able = false;
                }
            }
            else
            {
                // Other modes use a 24-step limit. A token at step 0 that has not completed a
                // round needs a six, while one at step 0 with roundCompleted set may move on any
                // roll that fits.
                if (active.All_player[i].MovementStep + dicenumber <= 24)
                {
                    if (active.All_player[i].MovementStep == 0 && active.All_player[i].roundCompleted == false)
                    {
                        if (dicenumber == 6)
                        {
                            active.All_player[i].movement_able = true;
                        }
                        else
                        {
                            active.All_player[i].movement_able = false;
                        }
                    }
                    else
                    {
                        active.All_player[i].movement_able = true;
                    }
                }
                else
                {
                    active.All_player[i].movement_able = false;
                }
            }
        }
        DecidePlayerMovemnt(active);
    }

    void DecidePlayerMovemnt(LudoHomeController player)
    {
        // With no movable token, the preloader timeout starts. With exactly one, that token moves
        // by itself. With several, the move is still automatic when all of them share one square
        // outside home, because the choice cannot matter; otherwise rings appear for the user to
        // pick. Example: two movable tokens both at step 12 give val 2 and count 2, so the move is
        // automatic.
        int val = ReturnPossiblePlayer(player);
        if (val == 0)
        {
            Invoke("MoveEventNotReceive", 2f);
            return;
        }
        if (val == 1)
        {
            player.movemnt_type = MovementType.Move;
            player.MOVE_Player();
        }
        else
        {
            if (checkPlayerMovementNotHome(val, player))
            {
                player.movemnt_type = MovementType.Move;
                player.MOVE_Player();
            }
            else
            {
                player.movemnt_type = MovementType.Move;
               OnSetPlayerRing(true);
            }
        }
    }

    int ReturnPossiblePlayer(LudoHomeController p)
    {
        int count = 0;
        for (int i = 0; i < p.All_player.Count; i++)
        {
            if (p.All_player[i].movement_able == true)
            {
                count = count + 1;
            }
        }

        return count;
    }

    bool checkPlayerMovementNotHome(int val, LudoHomeController p)
    {
        bool check = false;
        int count = 0;
        // The reference square is the step of the last movable token in list order.
        int movementindex = GetMovementIndex(p);
        for (int i = 0; i < p.All_player.Count; i++)
        {
            // Counts movable tokens outside home, with no completed round, that stand on the
            // reference square; the result is true only when every movable token counted.
            if (p.All_player[i].MovementStep > 0 && p.All_player[i].movement_able && p.All_player[i].MovementStep == movementindex && p.All_player[i].roundCompleted == false)
            {
                count = count + 1;
            }
        }

        if (val == count)
        {
            check = true;
        }

        return check;
    }

    int GetMovementIndex(LudoHomeController p)
    {
        int count = 0;
        for (int i = 0; i < p.All_player.Count; i++)
        {
            if (p.All_player[i].movement_able)
            {
                // This value keeps being overwritten, so the result is the last movable token's
                // step, or 0 when no token is movable.
                count = p.All_player[i].MovementStep;
            }
        }

        return count;
    }

    public void PlayerTurnStart(int T_ID)
    {
        // The turn arrow shows only on the seat whose index is T_ID and whose player id matches
        // the id in getSPData; every other seat's arrow is hidden.
        for(int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
        {
            if (T_ID == GameManager.Inst.ActivePlayerList[i].SeatIndex && EventManager.Instance.getSPData.data._id == GameManager.Inst.ActivePlayerList[i].PlayerID)
            {
                GameManager.Inst.ActivePlayerList[i].Arrow.SetActive(true);
            }
            else
            {
                GameManager.Inst.ActivePlayerList[i].Arrow.SetActive(false);
            }
        }
        // The previous turn's dice timers, animations and coroutines stop before the new turn is
        // highlighted.
        RESET_turn();
        // GetActivePlayer reads the ActivePlayer field, not T_ID, so ActivePlayer must already
        // hold the new seat when this runs.
        LudoHomeController activePlayer = GetActivePlayer();
        OnSetHighLight(activePlayer.player.ToString());
        Players getP =  GameManager.Inst.GetPlayerSetIndex(T_ID);
        Debug.Log("Null reference error here " + getP.name);
        getP.Dice.GetComponent<LudoDice>().StarTimeSetColor(activePlayer.color);
    }

    internal void RESET_turn()
    {
        Debug.Log("<color=blue>---RESET TURN----</color>");
        for (int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
        {
            // Every active seat's dice is stopped, not only the one whose turn ended.
            GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopTimer();
            GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopDiceAnimation();
            GameManager.Inst.ActivePlayerList[i].Dice.GetComponent<LudoDice>().StopDiceEvent();
        }
        OnStopCoroutine();
        movement_property = MovementProperty.Simple;
        gamePlaystep = GamePlay.None;
        LudoGS.Inst.remainingTurnFraction = 0f;
        OnSetPlayerSize();

        for (int i = 0; i < bc.home_controller.Count; i++)
        {
            bc.home_controller[i].movemnt_type = MovementType.None;
        }
    }

    /// <summary>
    /// Unlike RESET_turn, this leaves the dice timers alone. It also hides the winner screen,
    /// cancels the move timeout and hides the selection rings.
    /// </summary>
    internal void Receive_tstResetTurn()
    {
        UIManager.Inst.WinnerScreen.transform.localScale = Vector3.zero;
        OnStopCoroutine();
        stopMoveEvent();
        movement_property = MovementProperty.Simple;
        gamePlaystep = GamePlay.None;
        LudoGS.Inst.remainingTurnFraction = 0f;
        OnSetPlayerRing(false);
        OnSetPlayerSize();

        for (int i = 0; i < bc.home_controller.Count; i++)
        {
            bc.home_controller[i].movemnt_type = MovementType.None;
        }
    }

    public void SetkillLogic()
    {
        for (int k = 0; k < killplayerid.Count; k++)
        {
            for (int i = 0; i < bc.home_controller.Count; i++)
            {
                // The token numbers are 1-based, hence the - 1, and only tokens off home (step >
                // 0) play the return animation. For example, seat 2 with token 3 animates index 2
                // of seat 2's home.
                if (killplayerid[k] == bc.home_controller[i].player && bc.home_controller[i].All_player[killtokenindex[k] - 1].MovementStep > 0)
                {
                    bc.home_controller[i].All_player[killtokenindex[k] - 1].StarGoAnim();
                }
            }
        }
    }

    /// <summary>
    /// Hides the selection rings, then starts the move animation for token tn of seat ap; the break
    /// stops at the first match inside that home.
    /// </summary>
    internal void REceiveMovePlayer(int ap, int tn)
    {
        OnSetPlayerRing(false);
        for (int i = 0; i < bc.home_controller.Count; i++)
        {
            if (bc.home_controller[i].player == ap)
            {
                for (int j = 0; j < bc.home_controller[i].All_player.Count; j++)
                {
                    if (bc.home_controller[i].All_player[j].playerno == tn)
                    {
                        bc.home_controller[i].All_player[j].StartMoveAnim();
                        break;
                    }
                }
            }
        }
    }

    internal void SetBoardDataWhenTimeStart(JSONObject data)
    {
        Debug.Log("SetBoardDataWhenTimeStart => " + data);
        
        // data is an array of per-seat objects, and entries without seatIndex are skipped. Values
        // arrive as quoted JSON strings, so quotes are trimmed before parsing. Entry p of
        // diceValuePosition belongs to token p + 1 and is passed on plus one, so a server value of
        // 0 becomes position 1.
        for (int s = 0; s < data.Count; s++)
        {
            JSONObject playerData = data[s].GetField("diceValuePosition");
            if (data[s].HasField("seatIndex"))
            {
                int pid = int.Parse(data[s].GetField("seatIndex").ToString().Trim('"'));
                LudoHomeController home = ReceivePASSPlayer(pid);
                for (int p = 0; p < playerData.Count; p++)
                {
                    LudoPlayer player = ReceivePASSHomePlayer(home, p + 1);
                    player.SetPlayerPosition(int.Parse(playerData[p].ToString().Trim('"')) + 1);
                }
            }
        }
    }
      
    internal bool checkPlayerInListOrNot(JSONObject data)
    {
        bool isTrue = false;
        for (int i = 0; i < data.Count; i++)
        {
            // Returns true when any entry's seatIndex equals the local player's seat.
            if (data[i].HasField("seatIndex"))
            {
                if (int.Parse(data[i].GetField("seatIndex").ToString().Trim('"')) == GS.Inst.userinfo.Player_Seat)
                {
                    isTrue = true;
                }
            }
        }
        return isTrue;
    }

    LudoPlayer ReceivePASSHomePlayer(LudoHomeController ap, int pn)
    {
        LudoPlayer p = new LudoPlayer();
        // Keeps the last token whose playerno matches pn.
        for (int i = 0; i < ap.All_player.Count; i++)
        {
            if (ap.All_player[i].playerno == pn)
            {
                p = ap.All_player[i];
            }
        }
        return p;
    }

    public LudoHomeController ReceivePASSPlayer(int ap)
    {
        Debug.Log(string.Format("<color=yellow>ReceivePASSPlayer :: Player => {0} </color>", ap));
        LudoHomeController h = new LudoHomeController();
        for (int i = 0; i < bc.home_controller.Count; i++)
        {
            if (bc.home_controller[i].player == ap)
            {
                h = bc.home_controller[i];
            }
        }

        return h;
    }

    internal void RemovePlayerWhenDisconnect(int rp, bool IsLeave)
    {
        // The counter and the score overlays are hidden before the seat is removed.
        GameManager.Inst.counterParent.SetActive(false);
        SetScoreValueOnPath.Instance.Bg.SetActive(false);
        SetScoreValueOnPath.Instance.FTUE.SetActive(false);
        LudoHomeController h = ReceivePASSPlayer(rp);
        if (h == null)
            return;
        Debug.Log("ISLeave => " + IsLeave.ToString());
        // For a leave, a true isLeft marks the home with the left icon, stops its blink and hides
        // its profile. Otherwise the countdown stops, the waiting panel and message open, and all
        // buttons become interactable.
        if (IsLeave)
        {
            if (EventManager.Instance.getLTData.data.isLeft == true)
            {
                h.UserLeftIcon.SetActive(true);
                h.BlinkHomeAnimationClose();
                h.DisableplayerProfile();
            }
            else
            {
                GameManager.Inst.StopDecreaseCounter();
                Socket_EventReceiver.Instance.playerWaitPanel.SetActive(true);
                Socket_EventReceiver.Instance.OpenGamePlayCodeMessage(true);
                for (int i = 0; i < GameManager.Inst.Allbuttons.Count; i++)
                {
                    GameManager.Inst.Allbuttons[i].GetComponent<Button>().interactable = true;
                }
            }
        }
        #region Wait Panel
        // The matching seat entry is reset to a waiting placeholder name and icon and then removed
        // from ActivePlayerList.
        for(int i = 0; i < GameManager.Inst.ActivePlayerList.Count; i++)
        {
            if (GameManager.Inst.ActivePlayerList[i].SeatIndex == rp)
            {
                GameManager.Inst.ActivePlayerList[i].GetComponent<Players>().UserName.text = "Waiting...";
                GameManager.Inst.ActivePlayerList[i].GetComponent<Players>().PlayerProfile.icon.sprite = Resources.Load<Sprite>("plcholder_");
                GameManager.Inst.ActivePlayerList.RemoveAt(i);
            }
        }

        // After a win with rematch enabled, if the departing seat is not the local player, that
        // seat's winner card gets a decline message; cards are matched by the seat-number text on
        // RematchMessage.
        if(GameManager.Inst.IsGameWin && EventManager.Instance.getSPData.data._id != GameManager.Inst.GetPlayerSetIndex(rp).PlayerID && EventManager.Instance.getWDData.data.rematch)
        {
            for(int i = 0; i < WinnerScreen.Inst.wonUsers.Count; i++)
            {
                if (WinnerScreen.Inst.wonUsers[i].GetComponent<RematchMessage>().userSeatIndex.text == rp.ToString())
                {
                    WinnerScreen.Inst.wonUsers[i].GetComponent<RematchMessage>().SetMessageData(rp.ToString(), "Couldn't want to play again");
                    WinnerScreen.Inst.wonUsers[i].SetActive(true);
                }
            }
        }
        #endregion

        // Subscribers hear about every token before any token is destroyed, so they still receive
        // live objects.
        for (int i = 0; i < h.All_player.Count; i++)
        {
            OnRemove_Player(h.All_player[i]);
        }

        for (int i = 0; i < h.All_player.Count; i++)
        {
            GameManager.Inst.ALLKUKARIS.Remove(h.All_player[i]);
            Destroy(h.All_player[i].gameObject);
        }

        // The home ends with an empty token list, so later lookups on this seat find no tokens.
        h.All_player.Clear();
        h.All_player = new List<LudoPlayer>();
    }

}
