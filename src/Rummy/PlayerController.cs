/// <summary>
/// Controller to control all the players involved in Rummy game.
/// </summary>
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using System.Globalization;

namespace Rummy
{
    /// <summary>
    /// Keeps a rummy table's seats, the local player's hand and the wild, open, close and finish
    /// card slots in step with server messages. Each message arrives as a JSONObject, and its field
    /// text is trimmed with trim_char_arry before parsing. Start seats the user, either on a new
    /// table or by rebuilding a rejoined one, then replays queued events. Later handlers find a
    /// Player by seat index or user id and update its labels and timers. Card strings shaped
    /// "type-number-deck" flow from SetMyCardData into _myCardList, onto the my13Card views, into
    /// card_group_list, and through CardArrangement to the screen layout and back to the server.
    /// _userStatus, _gameState and _playingStatus are shared state that most handlers read before
    /// acting.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Singleton reference assigned in Awake. Other components, and several methods here
        /// through Inst.playerList, reach this component through it, so it holds nothing until
        /// Awake has run.
        /// </summary>
        public static PlayerController Inst;

        /// <summary>
        /// Seat views in scene order. After SetOtherPlayerSitPositionBasedOnMySeatIndex runs, entry
        /// 0 carries the local user's seat index. That is why SetMyCardData tags every card with
        /// playerList[0] and why the total-chip animations are parented under it.
        /// </summary>
        public List<Player> playerList;
        
        /// <summary>
        /// Table slot that shows the round's wild card. Its CardController number is compared with
        /// hand cards and the open card, so that non-joker cards of the same number get the wild
        /// marker.
        /// </summary>
        public GameObject wildCard;
        /// <summary>
        /// Top of the discard pile. Its CardController holds the type, number, deck and name parsed
        /// from the server, and ShowOpenGlow reads them to decide whether the pile may be offered
        /// for picking.
        /// </summary>
        public GameObject openCard;
        /// <summary>
        /// Closed deck slot. Only its card type is set here, to CardType.Close, whenever the open
        /// deck is rebuilt.
        /// </summary>
        public GameObject closeCard;

        /// <summary>
        /// Highlight objects shown over the open, close and finish slots. They are switched only
        /// through SetActive, so DisableAllGlow is enough to clear them all.
        /// </summary>
        public GameObject openCardGlow;
        public GameObject closeCardGlow;
        public GameObject finishCardGlow;
        /// <summary>
        /// Slot where a finishing card is placed. OnInvalidDeclare resets it to the empty slot
        /// background, and the Finished branch of ManageTableState fills it from the last oDeck
        /// card.
        /// </summary>
        public GameObject finishCard;
        /// <summary>
        /// Label shown over the empty finish slot. OnInvalidDeclare brings it back by scaling it to
        /// one after the slot is emptied.
        /// </summary>
        public GameObject FinishSlotText;
        public GameObject openCardBg;

        /// <summary>
        /// The local player's phase in the round: pick, discard, turn pass, finish or declare.
        /// SetMyTurn, OnInvalidDeclare, ShowFinishViewOnJoinBack and SetUserTagOnJoinBack write it,
        /// and the reset methods set it back to None.
        /// </summary>
        internal GameState _gameState;

        /// <summary>
        /// The local user's status at the table. SetUserTag maps the server status strings onto it,
        /// and the drop and stand-up handlers set it directly. Rejoin code checks it to skip
        /// dealing cards to a user who is standing up or watching.
        /// </summary>
        internal UserStatus _userStatus;

        /// <summary>
        /// Running while a round is dealt or under way, Stop before and after. OnReceiveLeaveTable
        /// shows the waiting message for other players' departures only while this is Stop.
        /// </summary>
        internal PlayingStatus _playingStatus;
        
        private bool isUserStandup;
        
        [HideInInspector]
        public List<CardDetail> _myCardList = new List<CardDetail>();

        [HideInInspector]
        public List<CardController> my13Card = new List<CardController>();


        [HideInInspector]
        public List<List<CardController>> card_group_list = new List<List<CardController>>();

        /// <summary>
        /// Round status copied from GameManager.RoundStatus. The empty-state branch of
        /// ManageTableState shows pool-rummy invite buttons only when this equals "newgame".
        /// </summary>
        internal string newGameTypeString = "";

        [HideInInspector]
        public List<GameObject> tempChipsList = new List<GameObject>();

        private void Awake()
        {
            // Assigned here rather than in Start, so that other components' Start methods can
            // already use Inst.
            Inst = this;
            // Turns off multi-touch for the whole app, so Unity reports only one touch at a time.
            Input.multiTouchEnabled = false;
        }

        /// <summary>
        /// Switches off all three slot highlights. Start and every reset path call it.
        /// </summary>
        internal void DisableAllGlow()
        {
            openCardGlow.SetActive(false);
            closeCardGlow.SetActive(false);
            finishCardGlow.SetActive(false);
        }

        /// <summary>
        /// Show open card glow.
        /// </summary>
        /// <param name="isShown">If set to <c>true</c> is shown.</param>
        internal void ShowOpenGlow(bool isShown)
        {
            // Turning the glow off always applies, but turning it on is conditional. A plain open
            // card glows only when DiscardedCardList has at least one entry; a joker or
            // wild-number open card glows only when canPickFirstCard is set. For example, with the
            // open card "j" and canPickFirstCard false, neither branch runs and the glow keeps its
            // current state.
            if (isShown)
            {
                if (openCard.GetComponent<CardController>().type != "j" && openCard.GetComponent<CardController>().number != wildCard.GetComponent<CardController>().number && CardManager.Inst.DiscardedCardList.Count>=1)
                {
                    openCardGlow.SetActive(isShown);
                }
                else if ((openCard.GetComponent<CardController>().type == "j" || openCard.GetComponent<CardController>().number == wildCard.GetComponent<CardController>().number) && GameManager.Inst.canPickFirstCard)
                {
                    openCardGlow.SetActive(isShown);
                }
            }
            else
            {
                openCardGlow.SetActive(isShown);
            }
        }

        /// <summary>
        /// Shows close card glow.
        /// </summary>
        /// <param name="isShown">If set to <c>true</c> is shown.</param>
        internal void ShowCloseGlow(bool isShown)
        {
            // No checks: the close deck glow follows the argument directly.
            closeCardGlow.SetActive(isShown);
        }

        /// <summary>
        /// Shows finish card glow.
        /// </summary>
        /// <param name="isShown">If set to <c>true</c> is shown.</param>
        internal void ShowFinishGlow(bool isShown)
        {
            // No checks: the finish slot glow follows the argument directly.
            finishCardGlow.SetActive(isShown);
        }

        /// <summary>
        /// Clears every highlight first, so only the given cards end up highlighted. Each card's
        /// "selctedCardHighlight" child takes the "green" sprite from PlayingPngs and is shown by
        /// scaling it to one.
        /// </summary>
        internal void ShowGlowOnSelctedCardList(List<CardController> selectedCardList)
        {
            ResetSelectedCardGlow();
            for (int i = 0; i < selectedCardList.Count; i++)
            {
                selectedCardList[i].transform.Find("selctedCardHighlight").GetComponent<Image>().sprite = GameModeManager.Inst.PlayingPngs.Find(x => x.name == "green");
                selectedCardList[i].transform.Find("selctedCardHighlight").localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Hides the highlight on ExtraCard and on every my13Card slot by scaling it to zero. The
        /// sprite is left as it is and is set again when the highlight is next shown.
        /// </summary>
        internal void ResetSelectedCardGlow()
        {
            CardManager.Inst.ExtraCard.transform.Find("selctedCardHighlight").localScale = Vector3.zero;
            for (int i = 0; i < my13Card.Count; i++)
            {
                my13Card[i].transform.Find("selctedCardHighlight").localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Start runs once the scene is ready. It prepares the table, then takes one of three
        /// paths: tutorial, rejoin or new table.
        /// </summary>
        private void Start()
        {
            GameManager.Inst.SetAndShowSitOnTable();
            DisableAllGlow();
            // The hand slots must be collected before any card data arrives, because
            // SetThirteenCard and the rejoin path address my13Card by slot index.
            AddMy13Card();
            
            PreLoader.Inst.stopPreLoader();

            // Tutorial mode starts the tutorial coroutine, hides header items found by name and
            // shows the how-to-play text. It skips seating and the replay of queued server events.
            if (GameManager.Inst._gameMode == GameModeType.Tutorial)
                {
                    StartCoroutine(GameTutoriall.Inst.SetGameTutorialPlaying());

                    GameObject.Find("RummyTypeTxt").GetComponent<RectTransform>().localScale = Vector3.zero;
                    GameObject.Find("iconBg").GetComponent<RectTransform>().localScale = Vector3.zero;
                    GameObject.Find("BetChips").GetComponent<RectTransform>().localScale = Vector3.zero;
                    GameObject.Find("SettingBtn").GetComponent<RectTransform>().localScale = Vector3.zero;
                    GameObject.Find("BackBtn").GetComponent<RectTransform>().localScale = Vector3.zero;
                    
                    PlayingUI.Inst.ShowAccountInfo(Vector3.zero);
                    GameTutoriall.Inst.HowToPlayTxt.GetComponent<RectTransform>().localScale = Vector3.one;

                    PlayingUI.Inst.HidePullHeader();
                }
            else
                {
                    Settings.Inst.SetSettingsOptionBasedOnRummyType();
                    WinningUi.Inst.SetWinningUiBasedOnRummyType();
                    PlayingUI.Inst.SetTimerInstructionBasedOnRummyType();
                    PlayingUI.Inst.ShowAccountInfo(Vector3.zero);
                    // Captured before seating, so that ManageTableState on the rejoin path can
                    // read the round status when choosing whether to show invite buttons.
                    newGameTypeString = GameManager.Inst.RoundStatus;
                    Debug.LogError("<Color=cyan> newGametype String     </Color>" + newGameTypeString);
                    SetUiBasedOnGameMode();
                    Debug.LogError("<Color=yellow>GameMOde>>>>>>>>> </Color>" + GlobalClass.Inst.gameMode);

                    // On rejoin, the rejoin flag and the "isFromReconnection" preference are
                    // cleared first, so a later Start takes the new-table path unless the flag is
                    // set again. The header bet value is then set, and the table is rebuilt from
                    // the stored table info.
                    if (GameManager.Inst.isFromRejoin)
                    {
                        PlayerPrefs.SetString("isFromReconnection", "false");
                        GameManager.Inst.isFromRejoin = false;
                        PlayingUI.Inst.SetTableBetValue(GameManager.Inst._tableInfo.BootValue, GameManager.Inst._tableInfo.TableName);
                        SitUserOnExistingTable(GameManager.Inst.GetTableInfo);
                    }
                    else
                    {
                        SitUserOnNewTable();
                    }

                    // Replays each queued event, in list order, through
                    // SocketEventReceiver.ReceiveData after seating is done, so the handlers find
                    // filled seats. The queue is then cleared so no event is handled twice.
                    for (int i = 0; i < GameManager.Inst.RemainingEventList.Count; i++)
                    {
                        SocketEventReceiver.Inst.ReceiveData(GameManager.Inst.RemainingEventList[i]);
                    }
                    GameManager.Inst.RemainingEventList.Clear();
                }

        }

        /// <summary>
        /// First entry to a table with no round under way: seats the players around mine, as the
        /// table data gives them.
        /// </summary>
        internal void SitUserOnNewTable()
        {
            // In play-with-friend mode, each Player decides for itself whether to show its invite
            // button.
            if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
            {
                SetInviteBtnOnUserProfile();

            }
            // Only the creator of a private table (IsPrivateTable equal to 1) sends the GBL
            // request.
            if (GameManager.Inst.IsPrivateTable.Equals(1) && GameManager.Inst._userProfile.UserId.Equals(GameManager.Inst.TableCreater))
            {
                SocketHendler.Inst.SendData(SocketEventManager.Inst.GBL());
            }
            // Seat mapping reads GameManager's UserSeatIndex, so that value must already be set
            // when this runs.
            SetOtherPlayerSitPositionBasedOnMySeatIndex();
            PlayingUI.Inst.SetTableBetValue(GameManager.Inst._tableInfo.BootValue, GameManager.Inst._tableInfo.TableName);
            // The playing status is set to Stop before the waiting check, so that
            // OnReceiveLeaveTable will show the waiting message while no round is running.
            _playingStatus = PlayingStatus.Stop;
            SetUserWaitingInstruction();
        }

        /// <summary>
        /// Sets "newgame" only for pool rummy; other rummy types keep the current value.
        /// </summary>
        private void SetNewGameTypeString()
        {
            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
            {
                newGameTypeString = "newgame";
            }
        }

        internal void SetUserWaitingInstruction()
        {
            // Shows the waiting message only when seats are still free and the table is in none of
            // the five in-round states. Example: with 6 seats, 3 players and table status "", the
            // message is shown; with status "CardsDealt", it is not.
            if (GameManager.Inst.MaximumSeatOnTable > GameManager.Inst.AvailablePlayer && GameManager.Inst._tableStatus != "RoundStarted" && GameManager.Inst._tableStatus != "CardsDealt" && GameManager.Inst._tableStatus != "Finished" && GameManager.Inst._tableStatus != "RoundTimerStarted" && GameManager.Inst._tableStatus != "StartDealingCard")
                StartCoroutine(PlayingUI.Inst.ShowAlertMsg($"Waiting for other player to join.",200f,25f,true));
        }

        internal void SetUiBasedOnGameMode()
        {
            // CASH and PRACTICE both show the score background. The chip icon flag is true for
            // play-with-friend and false for practice, and CASH leaves the icons untouched.
            switch (GlobalClass.Inst.gameMode)
            {
                case GameMode.CASH:
                    GameObject.Find("YourScoreBg").GetComponent<RectTransform>().localScale=Vector3.one;
                    break;
                case GameMode.PLAYWITHFRIEND:
                    SetUserChipsIcon(true);
                    break;
                case GameMode.PRACTICE:
                    SetUserChipsIcon(false);
                    GameObject.Find("YourScoreBg").GetComponent<RectTransform>().localScale=Vector3.one;
                    break;
            }
        }

        /// <summary>
        /// Passes the same icon flag to the header, the popup, the winning UI and every seat, so
        /// all chip icons match.
        /// </summary>
        private void SetUserChipsIcon(bool isCashMode)
        {
            PlayingUI.Inst.SetHeaderChipsIcon(isCashMode);
            PlayingPopUp.Inst.SetChipsIcon(isCashMode);
            WinningUi.Inst.SetWinningChipsIcon(isCashMode);
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].SetChipsIcon(isCashMode);
            }
        }

        /// <summary>
        /// Adds my13Card
        /// </summary>
        internal void AddMy13Card()
        {
            // Slot order follows the child order of MyCards. Each child's local start position is
            // added to CardManager.my13CardStartPos in the same loop, so index i refers to the
            // same slot in both lists. An exception is logged, and the lists keep whatever was
            // added before it.
            GameObject myCards = GameObject.Find("MyCards");
            
            try
            {
                for (int i = 0; i < myCards.transform.childCount; i++)
                {
                    my13Card.Add(myCards.transform.GetChild(i).GetComponent<CardController>());
                    CardManager.Inst.my13CardStartPos.Add(myCards.transform.GetChild(i).transform.GetComponent<RectTransform>().localPosition);
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Handles the start of a turn: it records whose turn it is, restarts timers, updates
        /// raise-rummy values, and then hands the local player's turn to SetMyTurn.
        /// </summary>
        internal void SetAndStartUserTurn(JSONObject data)
        {
            PlayingUI.Inst.EnablePlayingBtn(true);
            // The uid becomes CurrentTurnUserID, which other components read to know whose turn it
            // is.
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameModeManager.Inst.CurrentTurnUserID = uid;
            // firstPick feeds canPickFirstCard, which ShowOpenGlow uses to decide whether a joker
            // or wild open card may glow. bool.Parse throws on any text other than true or false.
            GameManager.Inst.canPickFirstCard = bool.Parse(data.GetField("firstPick").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            // When the turn belongs to someone else, the pick glows are hidden at once. For the
            // local user, they are turned on later by SetMyTurn.
            if (!GameManager.Inst._userProfile.UserId.Equals(uid))
            {
                ShowOpenGlow(false);
                ShowCloseGlow(false);
            }

            int seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

            // Every timer still running from the previous turn is stopped first, both the
            // secondary timer and the first-turn timer, so only one seat's timer runs at a time.
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._timerState.Equals(TimerState.SecondryTimerRunning) || playerList[i]._timerState.Equals(TimerState.Running))
                {
                    playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
                    playerList[i].StopFirstTurnTimer();
                }
            }
            // Only an occupied (Allowed) seat whose user id equals uid starts its timer. It
            // receives t as the turn length, time as the secondary length, and
            // GameManager.UserTurnTimer.
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                {
                    if (playerList[i]._playerDetails.userId.Equals(uid))
                    {
                        int _userTimerDuration = int.Parse(data.GetField("t").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        int _secondaryTimerDuration = int.Parse(data.GetField("time").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        playerList[i].StartTurnTimer(_userTimerDuration, _secondaryTimerDuration,GameManager.Inst.UserTurnTimer);
                        RummySoundManager.Inst.OnAnotherUserTurnSound();
                    }
                }
            }

            // In raise rummy, boot, next and max values are written only when the parsed value
            // differs from the stored one, so the text animation plays only on a real change.
            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY))
            {
                Debug.Log("RAISE_RUMMY");
                // Parsing uses the invariant culture, so "2.5" reads as two and a half even on
                // devices whose locale uses a decimal comma.
                if (GameManager.Inst._tableInfo.BootValue != double.Parse(data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                {
                    // The try guards the lookups by name and the animation calls. A failure there
                    // is logged, while BootValue keeps the new value assigned at its first line.
                    try
                    {
                        GameManager.Inst._tableInfo.BootValue = double.Parse(data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        Debug.Log("<color>CurrentPtValue::</color>" + GameManager.Inst._tableInfo.BootValue.ToString());
                        GameObject.Find("CurrentPtValue").GetComponent<RaiseTextAnimation>().value = GameManager.Inst._tableInfo.BootValue.ToString();
                        GameObject.Find("CurrentPtValue").GetComponent<RaiseTextAnimation>().AnimationScale(Vector3.zero);

                        GlobalClass.Inst.AnimationMovetoTarget(GameObject.Find("RaiseRummyAnimParent"), GameObject.Find("RaiseRummyAnimParent").transform.position, GameObject.Find("CurrentPtValue").transform.position);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Exception -> "+e.ToString());
                    }
                }
                // The next raise value is stored as a float and compared with a float parse of
                // "next"; an equal value skips the update and the animation.
                if (GameManager.Inst._tableInfo.RaiseNextValue != float.Parse(data.GetField("next").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                {
                    try
                    {
                        GameManager.Inst._tableInfo.RaiseNextValue = float.Parse(data.GetField("next").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        Debug.Log("<color>NextPtValue::</color>" + GameManager.Inst._tableInfo.RaiseNextValue.ToString());
                        GameObject.Find("NextPtValue").GetComponent<RaiseTextAnimation>().value = GameManager.Inst._tableInfo.RaiseNextValue.ToString();
                        GameObject.Find("NextPtValue").GetComponent<RaiseTextAnimation>().AnimationScale(Vector3.zero);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Exception -> " + e.ToString());
                    }
                }
                // The max value is updated without animation and only logged.
                if (GameManager.Inst._tableInfo.RaiseMaxValue != float.Parse(data.GetField("maxbv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                {
                    GameManager.Inst._tableInfo.RaiseMaxValue = float.Parse(data.GetField("maxbv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                    Debug.Log("<color>RaiseMaxValue::</color>" + GameManager.Inst._tableInfo.RaiseMaxValue.ToString());
                }
                // Sets isFromUTS before ArrangeHeaderSize recomputes the header layout for the new
                // values.
                GameModeManager.Inst.isFromUTS = true;
                PlayingUI.Inst.ArrangeHeaderSize();
            }
            // Started as a coroutine because the local player's phase is set only after a
            // one-second wait.
            StartCoroutine(SetMyTurn(uid));
        }

        /// <summary>
        /// Runs for every turn, but only the local user's turn changes UI and phase. The preloader
        /// check at the end runs for every uid.
        /// </summary>
        IEnumerator SetMyTurn(string uid)
        {
            if (GameManager.Inst._userProfile.UserId.Equals(uid))
            {
                GameSettingsSound.Inst.VibrateOnTurn();
                RummySoundManager.Inst.OnUsers_Turn();
                Settings.Inst.CloseSetting();
                GameInformation.Inst.OpenUi(Vector3.zero);
                GameSettingsSound.Inst.OpenUi(Vector3.zero);
                ReportAProlem.Inst.OpenUi(Vector3.zero);
                ErrorMessage.Inst.transform.localScale = Vector3.zero;
                // The cards currently grouped decide the phase. More than 13 means the hand
                // already holds a picked card, so picking is skipped. For example, 14 cards lead
                // to CardDiscard and 13 to CardPick.
                int totalCard = ReturnCardCount(card_group_list);
                // The winning UI is closed only when its GameObject is named "LastDeal".
                if (WinningUi.Inst.name.Equals("LastDeal"))
                {
                    WinningUi.Inst.OpenUi(Vector3.zero);
                }

                print("MyTotalCArdOn >>>>>>>>" + totalCard);
                if (totalCard > 13)
                {
                    print("MyTotalCArdOn >>>>>>>>" + totalCard);
                }
                else
                {
                    // Deals and classic rummy hide the drop button at two-seat tables and show it
                    // otherwise; every other rummy type always shows it.
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY)|| GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                    {
                        if (GameManager.Inst.MaximumSeatOnTable == 2)
                        {
                            PlayingUI.Inst.ShowDropBtn(Vector3.zero);
                        }
                        else
                        {
                            PlayingUI.Inst.ShowDropBtn(Vector3.one);
                        }
                    }
                    else
                    {
                        PlayingUI.Inst.ShowDropBtn(Vector3.one);
                    }
                    ShowOpenGlow(true);
                    ShowCloseGlow(true);
                    PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;
                }//Set My Turn

                // The phase changes only after a one-second wait. Until then _gameState keeps its
                // previous value, so code that reads it during that second sees the old phase.
                yield return new WaitForSeconds(1.0f);

                if (totalCard > 13)
                {
                    this._gameState = GameState.CardDiscard;//Means First Pick Card of round but not Fist Round
                }
                else
                {
                    this._gameState = GameState.CardPick;//First Round of each Hand
                    ShowOpenGlow(true);
                }
            }
            // The preloader is stopped only while the socket reports Running.
            if (SocketHendler.Inst.socketState == SocketState.Running)
            {
                PreLoader.Inst.stopPreLoader();
            }
        }

        /// <summary>
        /// Unlike SetAndStartUserTurn, this stops only secondary timers and leaves first-turn
        /// timers alone, before starting the secondary timer of the seat whose user id is uid.
        /// </summary>
        internal void SetAndStartSecondaryTimer(JSONObject data)
        {
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            int seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._timerState.Equals(TimerState.SecondryTimerRunning))
                {
                    playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
                }
            }
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                {
                    if (playerList[i]._playerDetails.userId.Equals(uid))
                    {
                        int _userTimerDuration = int.Parse(data.GetField("t").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        int _secondaryTimerDuration = int.Parse(data.GetField("time").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        // Clearing isSecondSecondaryTimerRunning marks this as a fresh secondary
                        // timer. SetUserTimerOnJoinBack sets the flag to true when it resumes one
                        // after a rejoin.
                        playerList[i].isSecondSecondaryTimerRunning = false;
                        playerList[i].StartSecondaryTimer(_userTimerDuration, _secondaryTimerDuration, uid);
                    }
                }
            }
        }

        /// <summary>
        /// Maps seats onto playerList so that entry 0 gets the local user's seat. Entries from
        /// Count minus my seat onward get seats 0, 1, and so on, and the unflagged entries from 0
        /// upward continue the numbering. Example: 4 entries and my seat 1 give entry 3 seat 0,
        /// then entries 0, 1 and 2 seats 1, 2 and 3.
        /// </summary>
        internal void SetOtherPlayerSitPositionBasedOnMySeatIndex()
        {
            // Precondition: isSitIndexProvided must be false on every entry, because the second
            // loop skips flagged entries. ResetSitOnExistingTable clears the flags before a
            // rebuild.
            int lastNumberTojoinTable = (playerList.Count - GameManager.Inst._userProfile.UserSeatIndex);
            int index = 0;
            int remaningPlayer;
            for (int i = 0; i < playerList.Count; i++)
            {
                if (i >= lastNumberTojoinTable)
                {
                    playerList[i].playerSitedWithIndex = index;
                    playerList[i].isSitIndexProvided = true;
                    index++;
                }
            }
            // The second pass covers the first Count minus index entries, which are exactly those
            // the first pass left unflagged.
            remaningPlayer = playerList.Count - index;
            for (int i = 0; i < remaningPlayer; i++)
            {
                if (!playerList[i].isSitIndexProvided)
                {
                    playerList[i].playerSitedWithIndex = index;
                    playerList[i].isSitIndexProvided = true;
                    index++;
                }

            }

            // Each non-empty entry of allUserOnTableData is seated only after every
            // playerSitedWithIndex is set, because SetAndSitPlayerOnTable matches on that field.
            for (int i = 0; i < GameManager.Inst.allUserOnTableData.Count; i++)
            {
                if (GameManager.Inst.allUserOnTableData[i].Count > 0)
                {
                    SetAndSitPlayerOnTable(GameManager.Inst.allUserOnTableData[i]);
                }
            }
        }

        /// <summary>
        /// Clears the alert text and hides its background by scaling it to zero.
        /// </summary>
        private void HideAlertmsg()
        {

            PlayingUI.Inst.AlertMsgBg.transform.GetChild(0).GetComponent<Text>().text = "";
            PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;
        }


        /// <summary>
        /// Fills the first empty seat whose playerSitedWithIndex equals the player's "si", then
        /// updates the tag, the chip display and, for the local user, the account values.
        /// </summary>
        internal void SetAndSitPlayerOnTable(JSONObject playerData)
        {
            // JoinPlayerExicutionOnGoing stays true while seats are being filled and is cleared at
            // the end, so other components can tell that a join is being handled.
            GameModeManager.Inst.JoinPlayerExicutionOnGoing = true;

            int currentUserSeatIndex = int.Parse(playerData.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            for (int i = 0; i < playerList.Count; i++)
            {
                // Only an Empty seat is filled, so a second join message for an occupied seat
                // index changes nothing.
                if (playerList[i].playerSitedWithIndex.Equals(currentUserSeatIndex) && playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                {
                    // A parse failure is caught per seat and logged. The seat keeps the fields
                    // assigned before the failing line, and it may stay Empty because the status
                    // is set only later.
                    try
                    {
                        if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
                        {
                            playerList[i].ShowInviteBtn(Vector3.zero);
                        }

                        playerList[i]._playerDetails.userId = playerData.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        playerList[i]._playerDetails.userName = playerData.GetField("un").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        playerList[i]._playerDetails.profilePicture = playerData.GetField("pp").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        playerList[i]._playerDetails.seatIndex = int.Parse(playerData.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        playerList[i]._playerDetails.userChips = double.Parse(playerData.GetField("Chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        // Raise rummy takes userCash from "Chips"; other types read "totalCash".
                        if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY))
                            playerList[i]._playerDetails.userCash = double.Parse(playerData.GetField("Chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        else
                            playerList[i]._playerDetails.userCash = double.Parse(playerData.GetField("totalCash").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        // Deals and classic rummy show total points from "tdps". A dropped player
                        // also gets "tScore" added, so tdps 40 with tScore 20 shows 60. Other
                        // types use "dps".
                        if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                        {
                            Debug.Log("PTS DEALRUMMY" + double.Parse(playerData.GetField("tdps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture));

                            string statuscheck = playerData.GetField("s").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

                            double totalPoint = 0;

                            if (statuscheck == "drop")
                            {
                                totalPoint= double.Parse(playerData.GetField("tdps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                double newadd = double.Parse(playerData.GetField("tScore").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                totalPoint += newadd;
                            }
                            else
                            {
                                totalPoint = double.Parse(playerData.GetField("tdps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                            }

                            playerList[i]._playerDetails.userPoint = totalPoint;
                        }
                        else
                            playerList[i]._playerDetails.userPoint = double.Parse(playerData.GetField("dps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        // The seat becomes Allowed before its tag and labels are drawn, so later
                        // handlers that filter on Allowed include it.
                        playerList[i]._seatStatus = SeatStatus.Allowed;
                        playerList[i]._playerDetails.userStatus = playerData.GetField("s").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        SetPlayerDataOnTable(playerList[i]);
                        SetUserTag(playerList[i]);

                        // Rummy types outside the four listed hide the chip label and center the
                        // name. Raise rummy shows the label's first child, and the four
                        // point-based types hide it.
                        if (GlobalClass.Inst.typeOfRummy != TypeOfRummy.POOL_RUMMY && GlobalClass.Inst.typeOfRummy != TypeOfRummy.DEALS_RUMMY && GlobalClass.Inst.typeOfRummy != TypeOfRummy.RAISE_RUMMY && GlobalClass.Inst.typeOfRummy != TypeOfRummy.CLASSIC)
                        {
                            playerList[i].UserChips.transform.localScale = Vector3.zero;
                            playerList[i].UserName.transform.localPosition = Vector3.zero;
                        }
                        else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                        {
                            playerList[i].UserChips.transform.GetChild(0).transform.localScale = Vector3.one;
                        }
                        else
                        {
                            playerList[i].UserChips.transform.GetChild(0).transform.localScale = Vector3.zero;
                        }

                        // For the local user only: the cash balance is shown in CASH mode, and
                        // MySecondayTimer is read from "secTime".
                        if (playerList[i]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                        {
                            if (GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                            {
                                PlayingUI.Inst.SetUserAccountBalanceInfo(playerList[i]);
                            }

                            GameManager.Inst._userProfile.MySecondayTimer = int.Parse(playerData.GetField("secTime").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("JT Error>>>>>>>>>" + ex);
                    }     
                }
            }
            // The alert is hidden only when every seat is filled, the local user is neither
            // standing up nor watching, and AvailablePlayer has reached MaximumSeatOnTable.
            if (isAllSeatAllow() && !_userStatus.Equals(UserStatus.StandUp) && !_userStatus.Equals(UserStatus.Watching) && GameManager.Inst.AvailablePlayer == GameManager.Inst.MaximumSeatOnTable)
            {
                HideAlertmsg();
            }
            GameModeManager.Inst.JoinPlayerExicutionOnGoing = false;
        }

        /// <summary>
        /// Returns true only when every seat is Allowed; it stops at the first seat that is not. An
        /// empty playerList returns false.
        /// </summary>
        bool isAllSeatAllow()
        {
            bool isAllSeatAllow = false;
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                {
                    isAllSeatAllow = true;
                }
                else
                {
                    isAllSeatAllow = false;
                    break;
                }
            }
            return isAllSeatAllow;
        }

        /// <summary>
        /// Sets the user tag.
        /// </summary>
        /// <param name="_player">Player.</param>
        private void SetUserTag(Player _player)
        {
            // Resets the seat's timer, images and labels, then applies the server status. Statuses
            // that match no case only get this reset.
            _player.ResetTimer();
            _player.SetprofileImg();
            _player.SetprofileImg();
            _player.ShowChipsIcon(Vector3.one);
            _player.ShowDropViewLable(Vector3.zero, "");
            _player.ShowSitHereLable(Vector3.zero);
            _player.StopSecondaryTimer(_player._playerDetails.userId);
            switch (_player._playerDetails.userStatus)
            {
                // "playing" and "finish" change _userStatus only when the seat is the local
                // user's; other seats keep their reset labels.
                case "playing":
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                        _userStatus = UserStatus.Playing;
                    break;
                // "watch" for the local user hides the total score and shows the watching-mode
                // alert.
                case "watch":
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        _userStatus = UserStatus.Watching;
                        PlayingUI.Inst.ShowTotalScore(Vector3.zero);
                        StartCoroutine(PlayingUI.Inst.ShowAlertMsg("You are in watching mode.",200f,200f,false));
                    }
                    break;
                // "drop" labels any seat DROPPED. For the local user, it also rearranges the hand,
                // shows the drop view, hides the round buttons and turns off the pick glows.
                case "drop":
                    _player.ResetSitHere();
                    _player.ShowDropViewLable(Vector3.one,"DROPPED");
                    Debug.Log("User Tag is drop:"+_player._playerDetails.userId);
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        _userStatus = UserStatus.Drop;
                        CardArrangement();
                        Debug.Log("ShowDropView:" + GameManager.Inst._userProfile.UserId);
                        PlayingUI.Inst.ShowDropView(Vector3.one);
                        _player.ResetTimer();
                        PlayingUI.Inst.HideAllBtnForNewRound();
                        ShowOpenGlow(false);
                        ShowCloseGlow(false);//This is on Drop
                    }
                    break;
                // "standup" on the local seat marks the user as standing and disables the stand-up
                // option.
                case "standup":
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        _userStatus = UserStatus.StandUp;
                        Settings.Inst.EnableStanUp(false);
                    }
                    // This check runs for any seat whose status is standup. While the local user
                    // is standing, every Empty seat gets the sit-here label and animation.
                    if (_userStatus.Equals(UserStatus.StandUp))
                    {
                        for (int i = 0; i < playerList.Count; i++)
                        {
                            if (playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                            {
                                playerList[i].GetComponent<Player>().ShowSitHereLable(Vector3.one);
                                playerList[i].GetComponent<Player>().StartSitHereAnim();
                            }
                        }
                    }
                    break;
                case "finish":
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        _userStatus = UserStatus.Finish;
                    }
                    break;
                // "declare" labels any seat DECLARED and sets the Declare status only for the
                // local user.
                case "declare":
                    _player.ResetSitHere();
                    _player.ShowDropViewLable(Vector3.one, "DECLARED");
                    if (_player._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        _userStatus = UserStatus.Declare;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the player data on table.
        /// </summary>
        /// <param name="data">Data.</param>
        internal void SetPlayerDataOnTable(Player data)
        {
            // Writes the seat's name, then formats its chip label according to the rummy type.
            data.UserName.GetComponent<Text>().text = data._playerDetails.userName;
            switch (GlobalClass.Inst.typeOfRummy)
            {
                // Points and deals rummy show userPoint followed by " PTS", for example 25 shows
                // as "25 PTS", and hide the label's icon child.
                case TypeOfRummy.POINTS_RUMMY:
                case TypeOfRummy.DEALS_RUMMY:
                    try
                    {
                        data.UserChips.GetComponent<Text>().text = data._playerDetails.userPoint.ToString() + " PTS";
                        data.UserChips.transform.GetComponent<RectTransform>().localScale = Vector3.one;
                        data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                        Debug.Log("in The Pool Rummy chips Zero>>>>>>>" + data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale.ToString());
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Chips Icon Error>>>>>" + e.ToString());
                    }
                    break;
                // Raise rummy shows money instead of points: userCash in CASH mode, userChips
                // otherwise, both through GetFormatedValue.
                case TypeOfRummy.RAISE_RUMMY:
                    data.UserChips.transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;

                    if (GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                    {
                        data.UserChips.GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(data._playerDetails.userCash);
                    }
                    else
                    {
                        data.UserChips.GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(data._playerDetails.userChips);
                    }
                    break;
                // Pool rummy shows points the same way, but scales the label's own transform
                // rather than its RectTransform.
                case TypeOfRummy.POOL_RUMMY:
                    try
                    {
                        data.UserChips.transform.localScale = Vector3.one;
                        data.UserChips.GetComponent<Text>().text = data._playerDetails.userPoint.ToString() + " PTS";
                        data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                        Debug.LogError("in The Pool Rummy chips Zero>>>>>>>" + data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale.ToString());
                    }
                    catch (Exception e)
                    {
                        print("Chips Icon Error>>>>>" + e.ToString());
                    }
                    break;
                case TypeOfRummy.CLASSIC:
                    try
                    {
                        data.UserChips.GetComponent<Text>().text = data._playerDetails.userPoint.ToString() + " PTS";
                        data.UserChips.transform.GetComponent<RectTransform>().localScale = Vector3.one;
                        data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                        Debug.Log("in The Pool Rummy chips Zero>>>>>>>" + data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale.ToString());
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Chips Icon Error>>>>>" + e.ToString());
                    }
                    break;
            }

        }

        internal void SetCardAndStartGame(JSONObject data)
        {
            // Starts the deal sequence as a coroutine, because it waits on the deal animation.
            StartCoroutine(SetCardAndStartPlaying(data));
        }

        /// <summary>
        /// Order matters here: the card data is loaded and painted onto the slots before the deal
        /// animation, the hand is grouped and arranged after it, and the playing buttons come back
        /// last.
        /// </summary>
        IEnumerator SetCardAndStartPlaying(JSONObject data)
        {
            Debug.Log(">>>>>>>>><<<<<<<<<<<<<<>>>>>>>>>>>><<<<<<<<<<<<<");
            // The alert, settings, info, sound, error and report panels are closed, and the
            // playing buttons are disabled, until the deal finishes.
            PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;

            PlayingUI.Inst.EnablePlayingBtn(false);
            Settings.Inst.CloseSetting();
            GameInformation.Inst.OpenUi(Vector3.zero);
            GameSettingsSound.Inst.OpenUi(Vector3.zero);
            ErrorMessage.Inst.transform.localScale = Vector3.zero;
            ReportAProlem.Inst.OpenUi(Vector3.zero);
            if (WinningUi.Inst.name.Equals("LastDeal"))
            {
                WinningUi.Inst.OpenUi(Vector3.zero);
            }
            CardManager.Inst.SetStartThirteenCard();
            // StartCarddealanim stays true for the whole deal and is cleared at the end, so other
            // code can tell that dealing is in progress.
            RummyGS.Inst.StartCarddealanim = true;
            // The card data has to be loaded before SetThirteenCard, which reads _myCardList by
            // slot index.
            SetMyCardData(data);
            SetThirteenCard();
            // Waits for CardAnimationController's distribution coroutine to finish before touching
            // the layout.
            yield return StartCoroutine(CardAnimationController.Inst.StartCardDistribution());
            yield return new WaitForSeconds(1.0f);
            // All cards first go into one group in slot order; CardArrangement then sorts and lays
            // them out.
            SetCardWithothShorting();
            yield return new WaitForSeconds(1.0f);
            CardArrangement();
            CardManager.Inst.ShowOtherCard(Vector3.one);
            RummySoundManager.Inst.OnCard_DistributionSound();
            // The sort button is shown only when canSortBtnVisible is set.
            if (GameManager.Inst.canSortBtnVisible)
            {
                PlayingUI.Inst.ShowShortBtn(Vector3.one);
            }
            // Invoke looks the method up by its name string, so renaming UnHidePlayingBts would
            // silently stop the buttons from coming back.
            Invoke("UnHidePlayingBts", 2.0f);
            _playingStatus = PlayingStatus.Running;
            RummyGS.Inst.StartCarddealanim = false;
        }

        /// <summary>
        /// Show card dealing for stand up user.
        /// </summary>
        internal void ShowCardDealingForStandUpUser()
        {
            // Spectators get only the deal animation, with no card data.
            StartCoroutine(CardDealForStandUp());
        }

        /// <summary>
        /// After the deal animation and a further two seconds, the other players' cards are shown
        /// and the buttons come back two seconds later. Users who are standing up or watching also
        /// get the watching-mode alert.
        /// </summary>
        IEnumerator CardDealForStandUp()
        {
            yield return StartCoroutine(CardAnimationController.Inst.StartCardDealing());
            yield return new WaitForSeconds(2.0f);
            CardManager.Inst.ShowOtherCard(Vector3.one);
            Invoke("UnHidePlayingBts", 2.0f);
            if (_userStatus.Equals(UserStatus.StandUp) || _userStatus.Equals(UserStatus.Watching))
            {
                PlayingUI.Inst.ShowTotalScore(Vector3.zero);
                StartCoroutine(PlayingUI.Inst.ShowAlertMsg("You are in watching mode.", 200f, 200f, false));
            }
        }

        internal void UnHidePlayingBts()
        {
            // Target of Invoke by name in the deal coroutines.
            PlayingUI.Inst.EnablePlayingBtn(true);
        }

        /// <summary>
        /// Parses "wildCard" and "tCard" into the wild and open slots, paints them, marks the open
        /// card as wild when it matches, and records the open card as discarded.
        /// </summary>
        internal void SetWildCardAndOpenDeck(JSONObject data)
        {
            string _wildCard = data.GetField("wildCard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // Card strings split on '-' into type, number and deck. For example, "k-5-1" gives
            // type "k", number 5 and deck 1, and its sprite name is "k-5".
            string[] _wildCardValue = _wildCard.Split(new char[] { '-' });
            wildCard.GetComponent<CardController>().type = _wildCardValue[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            wildCard.GetComponent<CardController>().number = int.Parse(_wildCardValue[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            wildCard.GetComponent<CardController>().deck = int.Parse(_wildCardValue[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            // The name keeps the full trimmed string, deck included, so two cards that differ only
            // by deck keep different names.
            wildCard.GetComponent<CardController>().name = _wildCard.Trim(ELDAVEXConfig.Inst.trim_char_arry);
            wildCard.GetComponent<CardController>()._cardtype = CardType.Wild;
            string wildcardSpriteName=wildCard.GetComponent<CardController>().type + "-" + wildCard.GetComponent<CardController>().number.ToString();
            wildCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(wildcardSpriteName);


            string _tcardvalue = data.GetField("tCard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string[] _tcard = _tcardvalue.Split(new char[] { '-' });
            openCard.GetComponent<CardController>().type = _tcard[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            openCard.GetComponent<CardController>().number = int.Parse(_tcard[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            openCard.GetComponent<CardController>().deck = int.Parse(_tcard[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            openCard.GetComponent<CardController>().name = _tcardvalue.Trim(ELDAVEXConfig.Inst.trim_char_arry);
            openCard.GetComponent<CardController>()._cardtype = CardType.Open;
            string name = openCard.GetComponent<CardController>().type + "-" + openCard.GetComponent<CardController>().number.ToString();
            openCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(name);

            //JOKER_CARD
            if (wildCard.GetComponent<CardController>().number.Equals(openCard.GetComponent<CardController>().number) && (wildCard.GetComponent<CardController>().type != "j" && openCard.GetComponent<CardController>().type != "j"))
            {
                openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
            }
            else
            {
                openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
            }
            // The open card's name is added to DiscardedCardList, which ShowOpenGlow needs to be
            // non-empty before a plain open card may glow.
            CardManager.Inst.DiscardedCardList.Add(openCard.GetComponent<CardController>().name);

            // The close and finish slots get their card types here too, so all four table slots
            // are typed once the open deck is set.
            closeCard.GetComponent<CardController>()._cardtype = CardType.Close;
            finishCard.GetComponent<CardController>()._cardtype = CardType.Finish;
        }


        /// <summary>
        /// Sets my card data.
        /// </summary>
        /// <param name="data">Data.</param>
        internal void SetMyCardData(JSONObject data)
        {
            // Rebuilds _myCardList from the "cards" array, parsing each entry as type-number-deck.
            // Without a "cards" field the list is left empty.
            _myCardList.Clear();
            _myCardList = new List<CardDetail>();
            if (data.HasField("cards"))
            {
                JSONObject cardData = data.GetField("cards");
                for (int i = 0; i < cardData.Count; i++)
                {
                    string _cardGetValue = cardData[i].ToString();
                    string[] _cardValue = _cardGetValue.Split(new char[] { '-' });
                    CardDetail _myCardData = new CardDetail();
                    // Every card is tagged with playerList[0], which the seat mapping makes the
                    // local user's seat.
                    _myCardData.player = playerList[0];
                    _myCardData.type = _cardValue[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    _myCardData.number = int.Parse(_cardValue[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    _myCardData.deck = int.Parse(_cardValue[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    _myCardData.name = _cardGetValue.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    _myCardList.Add(_myCardData);
                }
            }
        }

        /// <summary>
        /// Sets the thirteen card.
        /// </summary>
        internal void SetThirteenCard()
        {
            // Copies _myCardList entry i onto slot i: sprite, type, number, deck and name. When
            // the list is empty, slots are left untouched. Otherwise every slot is filled, so the
            // list needs at least as many entries as there are slots.
            for (int i = 0; i < my13Card.Count; i++)
            {
                if (_myCardList.Count > 0)
                {
                    // The marker child is hidden first and shown again below only for a wild card,
                    // so a marker from a previous hand does not linger.
                    if (my13Card[i].transform.childCount >= 1)
                    {
                        my13Card[i].transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    string spriteName= _myCardList[i].type + "-" + _myCardList[i].number.ToString();
                    my13Card[i].GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(spriteName);
                    my13Card[i].GetComponent<CardController>().type = _myCardList[i].type;
                    my13Card[i].GetComponent<CardController>().number = _myCardList[i].number;
                    my13Card[i].GetComponent<CardController>().deck = _myCardList[i].deck;
                    my13Card[i].GetComponent<CardController>().name = _myCardList[i].name;
                    my13Card[i].GetComponent<CardController>()._cardtype = CardType.Normal;
                    my13Card[i].transform.localScale = Vector3.one;

                    // A card counts as wild when it is not a joker and its number equals the wild
                    // slot's number. The wild slot is read as it stands, so SetWildCardAndOpenDeck
                    // must run first for the marks to be right.
                    if (_myCardList[i].type != "j" && _myCardList[i].number == wildCard.GetComponent<CardController>().number)
                    {
                        my13Card[i].GetComponent<CardController>().wildorNot = true;
                        my13Card[i].transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                    else
                    {
                        my13Card[i].GetComponent<CardController>().wildorNot = false;
                    }
                }
            }

            // A 14th card goes to ExtraCard rather than a slot. For example, with 14 entries,
            // slots take entries 0 to 12 and entry 13 is loaded into ExtraCard, which is moved
            // under MyCards.
            if (_myCardList.Count > 13)
            {
                string cardName = _myCardList[_myCardList.Count - 1].name;
                CardManager.Inst.SetPickCardData(cardName, CardManager.Inst.ExtraCard, CardType.Normal);
                CardManager.Inst.ExtraCard.transform.SetParent(GameObject.Find("MyCards").transform, true);
                CardManager.Inst.ExtraCard.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Resets the thirteen card for new round.
        /// </summary>
        internal void ResetThirteenCardForNewRound()
        {
            // Hides the hand slots only when card data exists. The extra card is always detached
            // and sent behind others with sortingOrder -1.
            for (int i = 0; i < my13Card.Count; i++)
            {
                if (_myCardList.Count > 0)
                {
                    my13Card[i].transform.localScale = Vector3.zero;
                }
            }
            CardManager.Inst.ExtraCard.transform.parent = null;
            CardManager.Inst.ExtraCard.GetComponent<Canvas>().sortingOrder = -1;
        }

        /// <summary>
        /// Builds card_group_list by type: one group per type letter present, each sorted by
        /// ascending number, with larger groups placed first.
        /// </summary>
        internal void SetCardTypewise()
        {
            for (int i = 0; i < my13Card.Count; i++)
            {
                print("type>>>>>" + my13Card[i].type + ">>>>num>>>>>" + my13Card[i].number + ">>>>Deck>>>>>" + my13Card[i].deck);
            }
            List<List<CardController>> cardTypeList = new List<List<CardController>>();
            List<CardController> JokerCards = new List<CardController>();

            // The five lists use the type letters f, k, l, c and j. Only cards in my13Card are
            // grouped, so ExtraCard is not part of the result.
            List<CardController> SpadeCards = my13Card.FindAll(a => a.gameObject.transform.GetComponent<CardController>().type.Equals("f"));
            List<CardController> HartCards = my13Card.FindAll(a => a.gameObject.transform.GetComponent<CardController>().type.Equals("k"));
            List<CardController> ClublCards = my13Card.FindAll(a => a.gameObject.transform.GetComponent<CardController>().type.Equals("l"));
            List<CardController> DiymondCards = my13Card.FindAll(a => a.gameObject.transform.GetComponent<CardController>().type.Equals("c"));
            JokerCards = my13Card.FindAll(a => a.gameObject.transform.GetComponent<CardController>().type.Equals("j"));

            // Each group is sorted by ascending number; empty groups are left out, so the result
            // has at most five groups.
            SpadeCards.Sort((a, b) => a.number.CompareTo(b.number));
            if (SpadeCards.Count > 0)
            {
                cardTypeList.Add(SpadeCards);
            }

            HartCards.Sort((a, b) => a.number.CompareTo(b.number));
            if (HartCards.Count > 0)
            {
                cardTypeList.Add(HartCards);
            }


            ClublCards.Sort((a, b) => a.number.CompareTo(b.number));
            if (ClublCards.Count > 0)
            {
                cardTypeList.Add(ClublCards);
            }

            DiymondCards.Sort((a, b) => a.number.CompareTo(b.number));
            if (DiymondCards.Count > 0)
            {
                cardTypeList.Add(DiymondCards);
            }

            JokerCards.Sort((a, b) => a.number.CompareTo(b.number));
            if (JokerCards.Count > 0)
            {
                cardTypeList.Add(JokerCards);
            }

            // Groups are ordered by size, largest first. For example, groups of 5, 3 and 5 cards
            // come out as 5, 5, 3.
            cardTypeList.Sort((a, b) => b.Count.CompareTo(a.Count)); // Maximum Card List will be First index

            // Groups are turned into card names and then resolved back to my13Card entries by
            // name, so every entry in the result is the first slot with that name.
            List<List<string>> nameList = new List<List<string>>();
            for (int i = 0; i < cardTypeList.Count; i++)
            {
                List<string> _tempCardController = new List<string>();
                for (int j = 0; j < cardTypeList[i].Count; j++)
                {
                    _tempCardController.Add(cardTypeList[i][j].name);
                }
                nameList.Add(_tempCardController);
            }

            var _Final_temp_list = new List<List<CardController>>();
            for (int i = 0; i < nameList.Count; i++)
            {
                List<CardController> _SubTypeList = new List<CardController>();
                for (int j = 0; j < nameList[i].Count; j++)
                {
                    var _temp = my13Card.Find(x => x.name.Equals(nameList[i][j]));
                    _SubTypeList.Add(_temp);
                }
                _Final_temp_list.Add(_SubTypeList);
            }
            // The field is replaced by the new list; anything still holding the old one keeps the
            // old grouping.
            card_group_list.Clear();
            card_group_list = new List<List<CardController>>();
            card_group_list = _Final_temp_list;
        }

        /// <summary>
        /// Puts all cards into a single group without sorting.
        /// </summary>
        internal void SetCardWithothShorting()
        {
            // Puts every slot into a single group in slot order. The deal sequence uses this
            // before the first arrangement.
            List<List<CardController>> cardTypeList = new List<List<CardController>>();
            List<CardController> _SubTypeList = new List<CardController>();
            for (int j = 0; j < my13Card.Count; j++)
            {
                _SubTypeList.Add(my13Card[j]);
            }
            cardTypeList.Add(_SubTypeList);
            card_group_list.Clear();
            card_group_list = new List<List<CardController>>();
            card_group_list = cardTypeList;
        }

        /// <summary>
        /// Sorts the groups by kind, lays the cards out across TotalWidth, refreshes the hints or
        /// the score, and sends the grouping to the server unless sending is held back once.
        /// </summary>
        internal void CardArrangement()
        {
            // CardArranging stays true until StopCardArranging runs 0.2 seconds later, so other
            // code can tell that cards are moving.
            RummyGS.Inst.CardArranging = true;
            ResetSelectedCardGlow();
            CardManager.OnResetDragCard(new CardController());
            // The field is replaced with a sorted list here, so the local copy on the next line
            // must be taken after this call to see the new order.
            SetGroupcardindexAndTypeWise();
            List<List<CardController>> card_group_list = this.card_group_list;
            PlayingUI.Inst.ShowGroupBtn(Vector3.zero);

            // Selection is cleared because arranging rebuilds groups, and any selection made
            // before it no longer matches them.
            RummyGS.Inst.SelectedCard.Clear();
            RummyGS.Inst.SelectedCard = new List<CardController>();//When Group is Valid
            CardManager.OnResetNormalCard();

            // Cards inside a group share the gap, groups are separated by a full card width plus
            // 5, and the hand then fills TotalWidth exactly. Example: 13 cards in 4 groups, card
            // width 100 and total width 1000 give 9 gaps of (1000 - (400 + 15)) / 9 = 65.
            int allCardCount = ReturnCardCount(card_group_list);
            int groupCount = card_group_list.Count;
            int gapcount = allCardCount - groupCount;
            float gapbtwncard = (RummyGS.Inst.TotalWidth - ((groupCount * RummyGS.Inst.cardWidth) + ((card_group_list.Count - 1) * 5))) / gapcount;
            // The first card is placed half a card width in, so the card's left edge starts at 0.
            float firstCardPostion = (RummyGS.Inst.cardWidth / 2f);
            for (int i = 0; i < card_group_list.Count; i++)
            {
                for (int j = 0; j < card_group_list[i].Count; j++)
                {
                    // Each card moves to the running x position; sortingOrder starts at 2 within
                    // each group.
                    card_group_list[i][j].GetComponent<CardController>().MoveCardWhenArrage(new Vector3(firstCardPostion, 0, 0), true);
                    card_group_list[i][j].GetComponent<Canvas>().sortingOrder = j + 1 + 1;// Because i Set index from 2 and index will be 3,4,5...
                    firstCardPostion += gapbtwncard;
                }
                // After a group's last card the position has already advanced by one gap; adding
                // the card width minus that gap, plus 5, puts the next group one card width plus 5
                // after the previous card. With a gap of 65 and width 100, the step is 40.
                firstCardPostion += (RummyGS.Inst.cardWidth - gapbtwncard)+5;
            }
            // With hints enabled, the group buttons are placed using the computed gap; otherwise
            // only the total score is refreshed.
            if (GameManager.Inst.canShowHint)
            {
                CardManager.Inst.SetGroupButtonBox(gapbtwncard);
            }
            else
            {
                CardManager.Inst.ShowTotalScore();
            }
            // Invoke by method name; a rename of StopCardArranging would leave CardArranging set
            // to true.
            Invoke("StopCardArranging", 0.2f);
            // With canSendGroping false, this call skips sending SCD and sets the flag back to
            // true, so exactly one arrangement is kept from reaching the server.
            if (this.card_group_list.Count > 0)
            {
                if (CardManager.Inst.canSendGroping) 
                {
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.SCD(this.card_group_list));
                }
                else
                {
                    CardManager.Inst.canSendGroping = true;
                }
            }
        }

        /// <summary>
        /// Ranks each group with ReturnCardtype and rebuilds card_group_list in rank order.
        /// </summary>
        private void SetGroupcardindexAndTypeWise()
        {
            List<CardGroupArrage> temp_list = new List<CardGroupArrage>();
            for (int i = 0; i < card_group_list.Count; i++)
            {
                CardGroupArrage card_group_arrage = new CardGroupArrage();
                card_group_arrage.card_list = card_group_list[i];
                card_group_arrage.index = ReturnCardtype(card_group_list[i], i);
                temp_list.Add(card_group_arrage);
            }
            // Ranks are unique because each one adds the group's position, so the unstable
            // List.Sort cannot reorder equal keys.
            temp_list.Sort((a, b) => a.index.CompareTo(b.index));
            // The field is rebuilt as a new list holding the same inner group lists, now in rank
            // order.
            card_group_list.Clear();
            card_group_list = new List<List<CardController>>();
            for (int i = 0; i < temp_list.Count; i++)
            {
                card_group_list.Add(temp_list[i].card_list);
            }
        }

        private void StopCardArranging()
        {
            // Target of Invoke by name from CardArrangement.
            RummyGS.Inst.CardArranging = false;
        }

        /// <summary>
        /// Returns the card count.
        /// </summary>
        /// <returns>The card count.</returns>
        /// <param name="card_list">Card list.</param>
        internal int ReturnCardCount(List<List<CardController>> card_list)
        {
            // Sums the sizes of all groups. An empty outer list gives 0.
            int count = 0;
            for (int i = 0; i < card_list.Count; i++)
            {
                count += card_list[i].Count;
            }
            return count;
        }

        /// <summary>
        /// The rank band gives order pure sequence 10, impure sequence 20, set 30, everything else
        /// 40, and adding the group's position keeps the original order within a band while there
        /// are fewer than ten groups. Example: set at 0, pure at 1, pair at 2 rank 30, 11 and 42,
        /// so the order becomes pure, set, pair.
        /// </summary>
        private int ReturnCardtype(List<CardController> list, int i)
        {
            // The checks get a copy, so any reordering they do stays off the displayed group.
            var temp_list = new List<CardController>(list);
            int typeIndex = 0;
            // Groups of one or two cards go straight to the last band without running the checks.
            if (list.Count <= 2)// Means Group Of 1 and 2 Cards 
                typeIndex = i + 40;
            else if (CardManager.Inst.CheckPureSequence(temp_list))//Pure Sequence
                typeIndex = i + 10;
            else if (CardManager.Inst.CheckImpureSequence(temp_list))//Sequence With Wild or Joker
                typeIndex = i + 20;
            else if (CardManager.Inst.CheckSet(temp_list))
                typeIndex = i + 30;
            else // Others Cards which can be group anywhere
                typeIndex = i + 40;
            return typeIndex;
        }

        /// <summary>
        /// Marks the seat matching "si" as dropped. If that seat is the local user's, it also ends
        /// the user's part in the round.
        /// </summary>
        internal void OnReceiveUserDrop(JSONObject data)
        {
            RummySoundManager.Inst.OnDrop();
            int _seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._playerDetails.seatIndex.Equals(_seatIndex))
                {
                    playerList[i].ResetSitHere();
                    playerList[i].ShowDropViewLable(Vector3.one, "DROPPED");
                    playerList[i].ShowChipsToCut(Vector3.zero);


                    // Pool, deals and classic rummy refresh the seat's points from "dps" and hide
                    // the label icon.
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                    {
                        playerList[i]._playerDetails.userPoint = double.Parse(data.GetField("dps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        playerList[i].UserChips.GetComponent<Text>().text = playerList[i]._playerDetails.userPoint.ToString() + " PTS";
                        playerList[i].UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    // The local seat is found by comparing with UserSeatIndex. Status is set to
                    // Drop before CardArrangement, then the buttons, timers, popup and glows are
                    // cleared.
                    if (_seatIndex.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                    {
                        _userStatus = UserStatus.Drop;
                        CardArrangement();
                        PlayingUI.Inst.HideAllBtnForNewRound();
                        PlayingUI.Inst.ShowDropView(Vector3.one);
                        playerList[i].ResetTimer();
                        PlayingPopUp.Inst.ClosePopUp();
                        playerList[i].StopSecondaryTimer(GameManager.Inst._userProfile.UserId);
                        ShowOpenGlow(false);
                        ShowCloseGlow(false);//This is on Drop
                    }
                }
            }
        }

        internal void LeaveTable()
        {
            // Sends the LT request; the table is updated only when OnReceiveLeaveTable arrives.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.LT());
        }

        /// <summary>
        /// Does nothing when "leave" is 0. Otherwise it updates the player count, handles the local
        /// user's or another player's departure, and frees the matching seat.
        /// </summary>
        internal void OnReceiveLeaveTable(JSONObject data)
        {
            Debug.LogError("OnReceiveLeaveTable::" + data.ToString());
            // int.Parse throws on text that is not an integer, so a "leave" value in any other
            // form ends the handler.
            if (!int.Parse(data.GetField("leave").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry)).Equals(0))
            {
                int _seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                int _availablePlayer = int.Parse(data.GetField("ap").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                // AvailablePlayer is updated before the checks below, which compare it with the
                // seat limits.
                GameManager.Inst.AvailablePlayer = _availablePlayer;
                string _uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                string _resonForLeave = data.GetField("flag").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                string tableStatus = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

                if (_uid.Equals(GameManager.Inst._userProfile.UserId))
                {
                    // For the pool-loss and deal-over-six reasons, the local user's leave is only
                    // logged, with no teardown. The reasons "auto" and "switch" also skip
                    // teardown.
                    if (_resonForLeave == "lostPool")
                    {
                        Debug.Log("Lost in Pool");
                    }
                    else if (_resonForLeave == "dealoversixloss")
                    {
                        Debug.Log("dealoversixloss");
                    }
                    else if (_resonForLeave == "dealoversixwin")
                    {
                        Debug.Log("dealoversixwin");
                    }
                    else if (_resonForLeave != "auto" && _resonForLeave != "switch")
                    {
                        // Any other reason tears the session down: timers and coroutines stop, the
                        // preloader shows, IsExitFromPlaying is set, the socket closes, and
                        // reconnect retries stop.
                        try
                        {
                            TimeManager.Inst.CancelTimer();
                            StopAllCoroutines();
                            SocketEventReceiver.Inst.StopAllCoroutines();
                            PreLoader.Inst.SetPreLoaderText("Please Wait..");
                            PreLoader.Inst.StartPreLoader();
                            GameManager.Inst.IsExitFromPlaying = true;
                            SocketHendler.Inst.ForcefullyCloseSocket();
                            SocketHendler.Inst.StopInvokeRe();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.ToString());
                        }
                        // On iPhone, the exit runs 0.5 seconds later behind the logo loader; on
                        // other platforms it runs at once.
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            GameModeManager.Inst.PribeVoLogoLoader.SetActive(true);
                            CallbackTarget.Instance.Invoke("OnClickExit", 0.5f);
                        }
                        else
                        {
                            CallbackTarget.Instance.OnClickExit();
                        }
                    }
                }
                else//Leave Data For Others
                {
                    print("in the Set Msg Watching>>>>" + _playingStatus);
                    // Another player's leave changes the waiting UI only while no round is
                    // running.
                    if (_playingStatus.Equals(PlayingStatus.Stop))
                    {
                        // With free seats and the table in none of the in-round states, the
                        // waiting message is shown, the round timer is cancelled, and friend mode
                        // offers invite buttons on empty seats.
                        if (GameManager.Inst.MaximumSeatOnTable > _availablePlayer)
                        {
                            if (GameManager.Inst._tableStatus != "RoundStarted" && GameManager.Inst._tableStatus != "CardsDealt" && GameManager.Inst._tableStatus != "Finished" && GameManager.Inst._tableStatus != "RoundTimerStarted" && GameManager.Inst._tableStatus != "StartDealingCard")
                            {
                                StartCoroutine(PlayingUI.Inst.ShowAlertMsg($"Waiting for other player(s) to join.", 200.0f, 25.0f, true));
                                TimeManager.Inst.CancelTimer();
                                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                                {
                                    for (int i = 0; i < playerList.Count; i++)// Show Invite Btn when No Human Playing
                                    {
                                        if (playerList[i]._seatStatus == SeatStatus.Empty)
                                        {
                                            playerList[i].ShowInviteBtn(Vector3.one);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("in the Set Msg Watching>>>>" + _playingStatus);
                        }
                        //If One User Left From Round Timer Start
                        if (GameManager.Inst.minSeatOnTable > _availablePlayer)
                        {
                            // Falling below the minimum player count during the round countdown
                            // cancels the countdown and brings back the waiting message.
                            if (GameManager.Inst._tableStatus == "RoundTimerStarted")
                            {
                                StartCoroutine(PlayingUI.Inst.ShowAlertMsg($"Waiting for other player(s) to join.", 200.0f, 25.0f, true));
                                TimeManager.Inst.CancelTimer();
                            }
                        }
                    }
                }
                // Only an occupied seat with the matching seat index is freed, which also covers
                // the local user's own seat.
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (_seatIndex.Equals(playerList[i]._playerDetails.seatIndex) && playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                    {
                        // The seat is marked Empty before UserLeft runs, and the friend-mode check
                        // then sees it as Empty.
                        playerList[i]._seatStatus = SeatStatus.Empty;
                        UserLeaveFromTable(playerList[i], _resonForLeave, tableStatus);
                        //Show Invite btn When user is Empty
                        if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND && playerList[i]._seatStatus == SeatStatus.Empty)
                        {
                            playerList[i].ShowInviteBtn(Vector3.one);
                            playerList[i].ShowDropViewLable(Vector3.zero, "Eliminated");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// User's the left from table.
        /// </summary>
        /// <param name="_player">Player.</param>
        private void UserLeaveFromTable(Player _player,string resonForLeave,string tableStatus)
        {
            // Hands the reason and table status to the seat, which handles its own leave display.
            _player.UserLeft(resonForLeave, tableStatus);
        }

        /// <summary>
        /// Resets the user.
        /// </summary>
        internal void ResetUser()
        {
            // Clears the round state for a new round or a rebuild. Seat occupancy and player
            // details are kept; only statuses, labels, timers and chip objects are reset.
            try
            {
                _userStatus = UserStatus.None;
                _gameState = GameState.None;
                DisableAllGlow();
                for (int i = 0; i < playerList.Count; i++)
                {
                    playerList[i].ResetTimer();
                    playerList[i].ShowDropViewLable(Vector3.zero, "");
                    playerList[i].ShowDealer(Vector3.zero);
                    playerList[i].ResetTimer();
                    playerList[i].ShowSitHereLable(Vector3.zero);
                    playerList[i].RemoveWinningAnim();
                    playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
                }
                // The total-chips object is found by name and destroyed at once, and then every
                // leftover temporary chip object is destroyed.
                DestroyTotalChips();
                for (int i = 0; i < tempChipsList.Count; i++)
                {
                    DestroyImmediate(tempChipsList[i]);
                }
                tempChipsList.Clear();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Resets the users and their labels for a new pool round.
        /// </summary>
        internal void ManageLableForPool()
        {
            // Pool-round reset: like ResetUser, but labels go through ShowUserTagForNewRoundPool
            // instead of being cleared, and the chip objects are left alone.
            _userStatus = UserStatus.None;
            _gameState = GameState.None;
            DisableAllGlow();
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].ResetTimer();
                playerList[i].ShowDealer(Vector3.zero);
                playerList[i].ResetTimer();
                playerList[i].ShowUserTagForNewRoundPool(Vector3.zero);
                playerList[i].RemoveWinningAnim();
                playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
            }
        }

        /// <summary>
        /// Resets the user seat.
        /// </summary>
        internal void ResetAllUserForStandupPlayer()
        {
            // Resets seats for a user who is standing up. _userStatus is left as it is, so the
            // StandUp status survives.
            _gameState = GameState.None;
            DisableAllGlow();
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].ResetTimer();
                Debug.Log("<color><<<<<<<<<<<<<<<<333333>>>>>>>>>>>>>>>>>>>></color>");
                playerList[i].ShowDropViewLable(Vector3.zero, "");
                playerList[i].ResetTimer();
                playerList[i].ShowDealer(Vector3.zero);
                playerList[i].ShowSitHereLable(Vector3.zero);
                playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
            }
        }

        internal void UpdateUserPlayingCash(JSONObject data)
        {
            // Points and raise rummy show the new playing cash "upc" on the matching seat. Other
            // types and boot-collection messages change nothing.
            int _seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            double upc = double.Parse(data.GetField("upc").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            string _reason = data.GetField("reason").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string _uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            for (int i = 0; i < playerList.Count; i++)
            {
                switch (GlobalClass.Inst.typeOfRummy)
                {
                    case TypeOfRummy.POINTS_RUMMY:
                        if (_seatIndex.Equals(playerList[i]._playerDetails.seatIndex))
                        {
                            Debug.Log("<Color><b>seatIndex  </b></Color>" + _seatIndex.ToString() + " seatIndex " + playerList[i]._playerDetails.seatIndex.ToString());
                            Debug.Log("<Color><b>UID  </b></Color>" + _uid.ToString() + " userId " + playerList[i]._playerDetails.userId);
                            // The seat must match by both seat index and user id, and the "Collect
                            // Boot Value" reason is skipped.
                            if (_uid.Equals(playerList[i]._playerDetails.userId) && !_reason.Equals("Collect Boot Value"))
                            {
                                // Format "n2" adds group separators and two decimals in the
                                // current culture, so 1234.5 shows as "1,234.50" in English
                                // locales.
                                playerList[i].UserChips.GetComponent<Text>().text = upc.ToString("n2");
                            }
                        }
                        break;
                    case TypeOfRummy.RAISE_RUMMY:
                        if (_seatIndex.Equals(playerList[i]._playerDetails.seatIndex))
                        {
                            Debug.Log("<Color><b>seatIndex  </b></Color>" + _seatIndex.ToString() + " seatIndex " + playerList[i]._playerDetails.seatIndex.ToString());
                            Debug.Log("<Color><b>UID  </b></Color>" + _uid.ToString() + " userId " + playerList[i]._playerDetails.userId);
                            if (_uid.Equals(playerList[i]._playerDetails.userId) && !_reason.Equals("Collect Boot Value"))
                            {
                                playerList[i].UserChips.GetComponent<Text>().text = upc.ToString("n2");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        internal void UpdateUserChipsOnTable(JSONObject data)
        {
            // All four values are parsed before the try, so a malformed field throws out of the
            // method instead of being logged.
            int _seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            double userChipBalanceOnTable = double.Parse(data.GetField("chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            double userCashBalanceOnTable = double.Parse(data.GetField("totalCash").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            double upc = double.Parse(data.GetField("upc").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            try
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (_seatIndex.Equals(playerList[i]._playerDetails.seatIndex))
                    {
                        // Only raise and pool rummy act; points and deals are listed as no-ops,
                        // and any other type falls through without a case.
                        switch (GlobalClass.Inst.typeOfRummy)
                        {
                            case TypeOfRummy.POINTS_RUMMY:
                                break;
                            case TypeOfRummy.DEALS_RUMMY:
                                break;
                            case TypeOfRummy.RAISE_RUMMY:
                                Debug.Log("--- ♥ --- " + upc.ToString());

                                // Raise rummy shows upc on any matching seat. When the seat is the
                                // local user's, the profile Chips and Rs are also updated.
                                playerList[i].UserChips.GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(upc);

                                Debug.Log("<Color=red>My seatIndex>>>>>>>></Color>" + GameManager.Inst._userProfile.UserSeatIndex.ToString() + " <Color=yellow>   UTC SeatIndex     </Color> :" + _seatIndex.ToString());
                                if (_seatIndex.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                                {
                                    Debug.Log("in Update my cash Info>>>>>>>");
                                    GameManager.Inst._userProfile.Chips = double.Parse(data.GetField("chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                    GameManager.Inst._userProfile.Rs = double.Parse(data.GetField("totalCash").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                    GameObject BalanceInfomationParent = PlayingUI.Inst.UserAccount.transform.Find("BalanceInfo").gameObject;
                                    // The balance text shows Rs in play-with-friend and cash
                                    // modes, and Chips in practice mode.
                                    if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                                    {
                                        BalanceInfomationParent.transform.Find("totalBalance").GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(GameManager.Inst._userProfile.Rs);
                                    }
                                    else if (GlobalClass.Inst.gameMode.Equals(GameMode.PRACTICE))
                                    {
                                        BalanceInfomationParent.transform.Find("totalBalance").GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(GameManager.Inst._userProfile.Chips);
                                    }
                                }
                                break;
                            case TypeOfRummy.POOL_RUMMY:
                                //If User Chips Balance is Changed on Table for Pool Rummy
                                if (_seatIndex.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                                {
                                    // Pool rummy updates the profile only for the local seat and
                                    // shows the "totalCash" value as the balance.
                                    GameManager.Inst._userProfile.Chips = double.Parse(data.GetField("chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                    GameManager.Inst._userProfile.Rs = double.Parse(data.GetField("totalCash").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                    PlayingUI.Inst.UserAccount.transform.Find("BalanceInfo").gameObject.transform.Find("totalBalance").GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(userCashBalanceOnTable);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("UTC Error>>>>>>>" + e.ToString());
            }
        }

        internal void OnInvalidDeclare(JSONObject data)
        {
            // After a failed declaration, the finish slot is emptied, the open card is restored
            // from "ocard", the seats listed in "asi" are put back into play, and the sort button
            // is shown again when allowed.
            int indeclsi = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            PlayingUI.Inst.EnablePlayingBtn(true);

            // The finish slot returns to its empty background and the label over the empty slot
            // comes back; isFinishFill false lets the slot be filled again.
            finishCard.GetComponent<Image>().sprite = GameModeManager.Inst.Open_And_Finish_SlotBG;
            finishCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;

            FinishSlotText.GetComponent<RectTransform>().localScale = Vector3.one;
            finishCard.GetComponent<CardController>().isFinishFill = false;

            JSONObject _opencardvalue = new JSONObject();
            string opendata = data.GetField("ocard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            openCard.transform.localScale = Vector3.one;
            CardManager.Inst.SetOtherCard(opendata, openCard, CardType.Open);
            _opencardvalue = data.GetField("asi");
            // Each seat in "asi" has its chip-cut and drop labels hidden. When it is the local
            // seat, the phase becomes TurnPass and the status Playing.
            for (int i = 0; i < _opencardvalue.Count; i++)
            {
                int index = int.Parse(_opencardvalue[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                print("si On INDECL>>>>>>" + index);
                for (int j = 0; j < playerList.Count; j++)
                {
                    if (index.Equals(Inst.playerList[j]._playerDetails.seatIndex))
                    {
                        playerList[j].ShowChipsToCut(Vector3.zero);
                        Debug.Log("<color><<<<<<<<<<<<<<<<000011111>>>>>>>>>>>>>>>>>>>></color>");
                        playerList[j].ShowDropViewLable(Vector3.zero, "");
                    }
                }
                print("si>>>>" + index + ">>>>>>user Sit index>>>>" + GameManager.Inst._userProfile.UserSeatIndex);
                if (index.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                {
                    _gameState = GameState.TurnPass;
                    _userStatus = UserStatus.Playing;
                }
            }
            JSONObject _sortValue =  new JSONObject(JSONObject.Type.ARRAY);
            _sortValue= data.GetField("sort");
            // Only the local user's "sort" entry counts, and only true shows the button; false
            // leaves it as it is.
            for (int i = 0; i < _sortValue.Count; i++)
            {
                string uid = _sortValue[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                print("uid>>" + uid + "  GameManager.Inst._userProfile.UserId>>>>  " + GameManager.Inst._userProfile.UserId);
                if (uid.Equals(GameManager.Inst._userProfile.UserId))
                {
                    bool issort= bool.Parse(_sortValue[i].GetField("sort").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    print("isSortEnable>>" + issort);
                    if (issort)
                    {
                        PlayingUI.Inst.ShowShortBtn(Vector3.one);
                    }
                }
            }
        }

        /// <summary>
        /// When User is Stand Up from The Game(May Be manully or Timeout)
        /// </summary>
        /// <param name="data"></param>
        internal void OnReceiveUserStandUp(JSONObject data)
        {
            // The winning-UI close and the timer invokes are cancelled by name on TimeManager
            // before anything else changes.
            TimeManager.Inst.CancelInvoke("CloseWinningUI");
            TimeManager.Inst.CancelInvoke("SetTimer");
            int _seatIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            // The local user standing up clears the seat index to -1, so later seat comparisons no
            // longer match the old seat, then hides the hand, buttons and glows and shows the
            // watching alert.
            if (_seatIndex.Equals(GameManager.Inst._userProfile.UserSeatIndex))
            {
                TimeManager.Inst.CancelTimer();
                GameManager.Inst._userProfile.UserSeatIndex = -1;
                Settings.Inst.EnableStanUp(false);
                _userStatus = UserStatus.StandUp;
                PlayingUI.Inst.HideAllBtnForNewRound();
                PlayingUI.Inst.ShowTotalScore(Vector3.zero);
                PlayingUI.Inst.ShowDropView(Vector3.zero);
                StartCoroutine(PlayingUI.Inst.ShowAlertMsg("You are in watching mode.", 200f, 200f, false));
                ResetThirteenCardForNewRound();
                ShowOpenGlow(false);
                ShowCloseGlow(false);
                ShowFinishGlow(false);
                Transform groupTypePArent = GameObject.Find("GroupTypeParent").transform;
                for (int i = 0; i < groupTypePArent.childCount; i++)
                {
                    // Destroy takes effect at the end of the frame, so childCount is unchanged
                    // right after the loop, and RemoveGroupType runs whenever there were children.
                    Destroy(groupTypePArent.GetChild(i).gameObject);
                }
                if (groupTypePArent.childCount != 0)
                {
                    GameModeManager.Inst.RemoveGroupType();
                }
            }
            // The seat is matched by the index read at the start, so the seat that was just left
            // is still found after UserSeatIndex changes.
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._playerDetails.seatIndex.Equals(_seatIndex))
                {
                    playerList[i].GetComponent<Player>().StandUpUser();
                }
            }
            // A standing local user sees the sit-here label and animation on every Empty seat,
            // including the one just freed.
            if (_userStatus.Equals(UserStatus.StandUp))
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                    {

                        playerList[i].GetComponent<Player>().ShowSitHereLable(Vector3.one);
                        playerList[i].GetComponent<Player>().StartSitHereAnim();
                    }
                }
            }
        }

        /// <summary>
        /// When User is want to Join again into The Game
        /// </summary>
        /// <param name="sitOnIndex"></param>
        internal void JointTableWithIndex(int sitOnIndex)
        {
            // Sends the join-back request for the chosen seat index; seating happens when the
            // server replies.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.JNBK(sitOnIndex));
        }

        internal void OnReceiveJoinBack(JSONObject data)
        {
            // Only the local user's own join-back clears the sit-here labels, on every seat.
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            if (GameManager.Inst._userProfile.UserId.Equals(uid))
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    playerList[i].ResetSitHere();
                }
            }
        }

        /// <summary>
        /// Resets playing data after an iOS disconnection.
        /// </summary>
        internal void ResetPlayingForIOS()
        {
            // Same reset sequence as SitUserOnExistingTable but without rebuilding from table
            // data; it ends with the table cleared and the waiting check run.
            TimeManager.Inst.CancelInvoke("CloseWinningUI");
            TimeManager.Inst.CancelInvoke("SetTimer");
            CardManager.Inst.ResetGroupType();
            for (int i = 0; i < Inst.playerList.Count; i++)
            {
                Inst.playerList[i].ShowChipsToCut(Vector3.zero);
            }
            PlayingUI.Inst.ShowDropView(Vector3.zero);
            WinningUi.Inst.OpenUi(Vector3.zero);
            HideUsersChipsIcon();
            ResetUser();
            StopAllCoroutines();
            TimeManager.Inst.CancelTimer();
            ResetSitOnExistingTable();
            GameManager.Inst.ResetPlaying();
            SetUserWaitingInstruction();
        }

        internal void SitUserOnExistingTable(JSONObject e)
        {
            // Rebuilds the whole table from a rejoin payload: everything is reset, then seats,
            // statuses, table state and the waiting message are restored from e's "data".
            try
            {
                // The open and closed deck images are made to accept raycasts again, so taps reach
                // them after the rebuild.
                PlayingUI.Inst.CloseDesk.GetComponent<Image>().raycastTarget = true;
                PlayingUI.Inst.OpenDesk.GetComponent<Image>().raycastTarget = true;
                TimeManager.Inst.CancelInvoke("CloseWinningUI");
                TimeManager.Inst.CancelInvoke("SetTimer");
                CardManager.Inst.ResetGroupType();
                // Read before ManageTableState, whose empty-state branch checks it.
                newGameTypeString = GameManager.Inst.RoundStatus;
                for (int i = 0; i < Inst.playerList.Count; i++)
                {
                    Inst.playerList[i].ShowChipsToCut(Vector3.zero);
                }
                PlayingUI.Inst.ShowDropView(Vector3.zero);
                Debug.LogError("On JNBK");

                WinningUi.Inst.OpenUi(Vector3.zero);
                HideUsersChipsIcon();
                // The resets run before any data is applied. ResetSitOnExistingTable empties the
                // seats and clears the sit-index flags that
                // SetOtherPlayerSitPositionBasedOnMySeatIndex needs cleared.
                ResetUser();
                StopAllCoroutines();
                TimeManager.Inst.CancelTimer();
                ResetSitOnExistingTable();
                GameManager.Inst.ResetPlaying();

                JSONObject _data = e.GetField("data");
                // The user's seat index is stored first, because the seat mapping below is built
                // from it.
                GameManager.Inst.SetMySeatIndex(_data);
                SetOtherPlayerSitPositionBasedOnMySeatIndex();
                // Stand-up status is set before ManageTableState, which skips dealing cards to a
                // user who is standing up or watching.
                SetUserIfStandUp(_data);
                SetUserIfLeft(_data);
                ManageTableState(_data);
                SetUserWaitingInstruction();
                if (WinningUi.Inst.isWinnerDeclared)
                {
                    CardManager.Inst.ResetGroupType();
                }

                // A hand child whose scale is not exactly one sets IsCardSortedAlready and hides
                // the drop view. A full-size child of a dropped user shows the disabled-card
                // background.
                bool IsCardSortedAlready = false;
                GameObject MyCards = GameObject.Find("MyCards");
                for (int i = 0; i < MyCards.transform.childCount; i++)
                {
                    if (MyCards.transform.GetChild(i).transform.localScale != Vector3.one)
                    {
                        IsCardSortedAlready = true;
                    }
                    else if (_userStatus.Equals(UserStatus.Drop))
                    {
                        PlayingUI.Inst.ShowCardDisableBg();
                    }
                }
                Debug.LogError("_userStatus::"+_userStatus);
                if (IsCardSortedAlready)
                {
                    Debug.Log("SitUserOnExistingTable::ShowDropView");
                    PlayingUI.Inst.ShowDropView(Vector3.zero);
                }
                // ShowCardHideBG repeats every 0.3 seconds until CancleInvokeforHodeCardBg stops
                // it.
                InvokeRepeating("ShowCardHideBG",0.0f,0.3f);
            }
            catch (Exception E)
            {
                Debug.LogError("Sit on existing Table Error>>>>>>" + E.ToString());
            }
            // Scheduled outside the try, so the repeating check is stopped after 5 seconds even
            // when the rebuild throws.
            Invoke("CancleInvokeforHodeCardBg", 5.0f);
            Debug.Log("<color=Blue>SitUserOnExistingTable Reconnect All Data Set Done</color>");
        }

        internal void ShowCardHideBG()
        {
            // Checks the first child of MyCards. When it is at full size and the user has dropped,
            // the disabled-card background is shown.
            GameObject MyCards = GameObject.Find("MyCards");
            for (int i = 0; i < 1; i++)
            {
                if (MyCards.transform.GetChild(i).transform.localScale == Vector3.one)
                {
                    if (_userStatus.Equals(UserStatus.Drop))
                    {
                        PlayingUI.Inst.ShowCardDisableBg();
                    }
                    break;
                }
            }
        }

        void CancleInvokeforHodeCardBg()
        {
            // Stops the repeating ShowCardHideBG call by name.
            Inst.CancelInvoke("ShowCardHideBG");
        }

        private void HideUsersChipsIcon()
        {
            // Hides the chip icon on every seat; SetUserTag shows it again as seats are filled.
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].ShowChipsIcon(Vector3.zero);
            }
        }

        /// <summary>
        /// Resets Users for Sit on Existing Table
        /// </summary>
        internal void ResetSitOnExistingTable()
        {
            // Empties every seat: flags cleared, status Empty, details replaced with a new
            // PlayerDetails, and name and chip text blanked. Seating relies on this state.
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].isSitIndexProvided = false;
                playerList[i]._seatStatus = SeatStatus.Empty;
                playerList[i]._playerDetails = new PlayerDetails();
                playerList[i].UserName.GetComponent<Text>().text = "";
                playerList[i].UserChips.GetComponent<Text>().text = "";
            }
        }

        internal void SetUserIfStandUp(JSONObject data)
        {
            // Marks the local user as standing when "stdP" lists its uid; other entries change
            // nothing.
            JSONObject _standUpPlayerData = new JSONObject(JSONObject.Type.ARRAY);
            _standUpPlayerData = data.GetField("stdP");
            for (int i = 0; i < _standUpPlayerData.Count; i++)
            {
                string uid = _standUpPlayerData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                if (uid.Equals(GameManager.Inst._userProfile.UserId))
                {
                    _userStatus = UserStatus.StandUp;

                    Settings.Inst.EnableStanUp(false);
                }
            }
        }

        internal void SetUserIfLeft(JSONObject data)
        {
            // Applies only while the local user has a status other than StandUp, Watching or None.
            // Each Empty seat then runs UserLeft with fixed arguments.
            if (_userStatus != UserStatus.StandUp && _userStatus != UserStatus.Watching && _userStatus != UserStatus.None)
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                    {
                        playerList[i].UserLeft("","abc");
                    }
                }
            }
        }

        /// <summary>
        /// Manages the state of the table.
        /// </summary>
        /// <param name="data">Data.</param>
        internal void ManageTableState(JSONObject data)
        {
            // Stores the table status, updates the header per rummy type, then restores the round
            // view for that status.
            string _tablestate = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameManager.Inst._tableStatus = _tablestate;
            print("On Join Back TableState>>>>>>>" + _tablestate);
            try
            {
                // Deals rummy with a "round" field sets the round, shows round 0 as 1, and picks
                // the tie-breaker or best-of title.
                if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                {
                    if (data.HasField("round"))
                    {
                        GameManager.Inst.PlayingTableRound = data.GetField("round").ToString().Trim(new char[] { '\"' });
                        if (GameManager.Inst.PlayingTableRound == "0")
                        {
                            GameManager.Inst.PlayingTableRound = "1";
                        }
                        if (PlayingUI.Inst != null)
                        {
                            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                            {
                                // On a tie, each occupied seat shows "tdps" as points when
                                // "newgame" is true, isDealTieBreaker is set, and the title
                                // becomes "TieBreaker Deal 1".
                                if (bool.Parse(data.GetField("tie").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry)))
                                {
                                    for (int i = 0; i < Inst.playerList.Count; i++)
                                    {
                                        if (bool.Parse(data.GetField("newgame").ToString()) && Inst.playerList[i]._seatStatus != SeatStatus.Empty)
                                        {
                                            Inst.playerList[i].UserChips.GetComponent<Text>().text = data.GetField("tdps").ToString() + " PTS";
                                            Inst.playerList[i].UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                                        }
                                    }
                                    GameManager.Inst.isDealTieBreaker = true;
                                    Debug.Log("<color>TIE BREAKER ♥ </color>" + data.GetField("tie").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                                    GameManager.Inst._tableInfo.TableName = "TieBreaker Deal 1";
                                    PlayingUI.Inst.RummyTypeTxt.GetComponent<Text>().text = GameManager.Inst._tableInfo.TableName;
                                }
                                else
                                {
                                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                                    {
                                        GameManager.Inst.isDealTieBreaker = false;
                                        // Without a tie, the title shows the round out of
                                        // numberOfDeals. For example, round 2 of 3 reads "Best of
                                        // Deals - 2/3".
                                        GameManager.Inst._tableInfo.TableName = "Best of Deals - " + GameManager.Inst.PlayingTableRound + "/" + GameManager.Inst.numberOfDeals;
                                        PlayingUI.Inst.RummyTypeTxt.GetComponent<Text>().text = GameManager.Inst._tableInfo.TableName;
                                    }
                                }
                                // The prize is parsed from "prize" and shown in the pool winning
                                // label.
                                GameManager.Inst._tableInfo._poolRummyPrizeValue = double.Parse(data.GetField("prize").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                                if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                                {
                                    PlayingUI.Inst.TotalWinningUiForPull.GetComponent<Text>().text = GameManager.Inst._tableInfo._poolRummyPrizeValue.ToString();
                                }
                                PlayingUI.Inst.ArrangeHeaderSize();
                            }
                            else
                            {
                                PlayingUI.Inst.RummyTypeTxt.GetComponent<Text>().text = GameManager.Inst._tableInfo.TableName + " - " + GameManager.Inst.PlayingTableRound;

                                PlayingUI.Inst.ArrangeHeaderSize();
                            }
                        }
                    }
                }
                else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                {
                    // Classic rummy gets a fixed title.
                    GameManager.Inst._tableInfo.TableName = "Classic Rummy";
                    PlayingUI.Inst.RummyTypeTxt.GetComponent<Text>().text = GameManager.Inst._tableInfo.TableName;
                }
                // Raise rummy stores bv, next and maxbv when they change, and when "cutCash" is
                // present writes it on every seat's chip label.
                if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY))
                {
                    if (GameManager.Inst._tableInfo.BootValue != double.Parse(data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                    {
                        GameManager.Inst._tableInfo.BootValue = double.Parse(data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                    }
                    if (GameManager.Inst._tableInfo.RaiseNextValue != float.Parse(data.GetField("next").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                    {
                        GameManager.Inst._tableInfo.RaiseNextValue = float.Parse(data.GetField("next").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                    }
                    if (GameManager.Inst._tableInfo.RaiseMaxValue != float.Parse(data.GetField("maxbv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture))
                    {
                        GameManager.Inst._tableInfo.RaiseMaxValue = float.Parse(data.GetField("maxbv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                    }
                    if (data.HasField("cutCash"))
                    {
                        double cutCash = double.Parse(data.GetField("cutCash").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        for (int i = 0; i < Inst.playerList.Count; i++)
                        {
                            Inst.playerList[i].UserChips.GetComponent<Text>().text = cutCash.ToString();
                        }
                    }
                    PlayingUI.Inst.ArrangeHeaderSize();
                }
            }
            catch (Exception E)
            {
                Debug.LogError("ManageTableState::" + E.ToString());
            }

            // The status decides how much of the round is restored: the timer only, cards and
            // tags, cards with timers, or the finished view.
            switch (_tablestate)
            {
                // During the countdown, only the round timer is restarted.
                case "RoundTimerStarted":
                    StartRoundTimerOnJoinBack(data);
                    break;
                case "StartDealingCard":
                    break;
                case "CardsDealt":
                    try
                    {
                        // Leftover deal animation objects, found by the "dealCardPrefab" tag, are
                        // destroyed at once before the cards are shown.
                        CardAnimationController.Inst.StopAllCoroutines();
                        GameObject[] SlotCard = GameObject.FindGameObjectsWithTag("dealCardPrefab");
                        for (int i = 0; i < SlotCard.Length; i++)
                        {
                            if (SlotCard[i] != null)
                            {
                                DestroyImmediate(SlotCard[i].gameObject);
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        Debug.LogError(E.ToString());
                    }
                    // CardsDealt restores cards, tags and the dealer but starts no turn timer, and
                    // hides the drop button.
                    _playingStatus = PlayingStatus.Running;
                    ShowOpenAndWildCardOnJoinBAck(data);
                    SetUserTagOnJoinBack(data);
                    if (_userStatus != UserStatus.StandUp && _userStatus != UserStatus.Watching)
                        SetUserCardOnJoinBack(data);
                    SetDealerOnJoinBack(data);
                    PlayingUI.Inst.ShowDropBtn(Vector3.zero);
                    break;
                // RoundStarted also restores turn timers, which go through SetMyTurn.
                case "RoundStarted":
                    _playingStatus = PlayingStatus.Running;
                    ShowOpenAndWildCardOnJoinBAck(data);
                    SetUserTagOnJoinBack(data);
                    if (_userStatus != UserStatus.StandUp && _userStatus != UserStatus.Watching)
                        SetUserCardOnJoinBack(data);
                    SetDealerOnJoinBack(data);
                    SetUserTimerOnJoinBack(data);
                    break;
                case "Finished":
                    _playingStatus = PlayingStatus.Running;
                    // The finished view uses the variant that takes the second-last discard as the
                    // open card, because the last one is the finish card.
                    ShowOpenAndWildCardOnJoinBackForFinish(data);
                    SetUserTagOnJoinBack(data);
                    JSONObject _userdata = new JSONObject(JSONObject.Type.ARRAY);
                    _userdata = data.GetField("pi");
                    // Each "pi" entry may lack uid or s; its empty values match no seat and no
                    // status.
                    for (int i = 0; i < _userdata.Count; i++)
                    {
                        string uid = "";
                        string status = "";
                        if (_userdata[i].HasField("uid"))
                        {
                            uid = _userdata[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        }
                        if (_userdata[i].HasField("s"))
                        {
                            status = _userdata[i].GetField("s").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        }
                        for (int j = 0; j < playerList.Count; j++)
                        {
                            if (uid.Equals(playerList[j]._playerDetails.userId))
                            {
                                SetDeclaringTagOnUser(playerList[j], status);
                            }
                        }
                    }

                    // The finish view and declare timer are skipped when the local user is the one
                    // who declared.
                    if (_userStatus != UserStatus.Declare)
                    {
                        ShowFinishViewOnJoinBack(data);
                    }

                    if (_userStatus != UserStatus.StandUp && _userStatus != UserStatus.Watching)
                    {
                        SetUserCardOnJoinBack(data);
                    }

                    SetDealerOnJoinBack(data);

                    JSONObject _ODeckcards = new JSONObject(JSONObject.Type.ARRAY);
                    _ODeckcards = data.GetField("oDeck");
                    string card = "";
                    // The finish slot takes the last oDeck card, or shows empty when oDeck is
                    // empty.
                    if (_ODeckcards.Count >= 1)
                    {
                        card = _ODeckcards[_ODeckcards.Count - 1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        CardManager.Inst.SetOtherCard(card, Inst.finishCard, CardType.Finish);
                    }
                    else
                    {
                        CardManager.Inst.ShowEmptyFinishSlot();
                    }
                    // The playing buttons stay disabled, and the finish slot is shown at full
                    // size.
                    PlayingUI.Inst.EnablePlayingBtn(false);
                    finishCard.transform.localScale = Vector3.one;
                    break;
                // After the winner is declared, only tags are restored and play is marked stopped.
                case "winnerDeclared":
                    _playingStatus = PlayingStatus.Stop;
                    SetUserTagOnJoinBack(data);
                    break;
                // An empty status means no round. Friend mode then offers invites for points,
                // deals and raise rummy, and for pool rummy only on a new game.
                case "":
                    _playingStatus = PlayingStatus.Stop;
                    SetUserTagOnJoinBack(data);
                    if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
                    {
                        switch (GlobalClass.Inst.typeOfRummy)
                        {
                            case TypeOfRummy.POINTS_RUMMY:
                            case TypeOfRummy.DEALS_RUMMY:
                            case TypeOfRummy.RAISE_RUMMY:
                                SetInviteBtnOnUserProfile();
                                break;
                            case TypeOfRummy.POOL_RUMMY:
                                if (newGameTypeString.Equals("newgame"))
                                {
                                    SetInviteBtnOnUserProfile();
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        private void SetDeclaringTagOnUser(Player _player, string UserStatus)
        {
            // Seats whose user is still playing or has finished get the DECLARING label; other
            // statuses leave the seat as it is.
            switch (UserStatus)
            {
                case "playing":
                case "finish":
                    _player.ResetSitHere();
                    _player.ShowDropViewLable(Vector3.one, "DECLARING");
                    break;
            }
        }

        /// <summary>
        /// Shows the wild card and the open card on rejoin when the round is finished.
        /// </summary>
        /// <param name="data">Data.</param>
        internal void ShowOpenAndWildCardOnJoinBackForFinish(JSONObject data)
        {
            // Finished-round variant of the open-deck restore: the wild card is set, the
            // second-last discard becomes the open card, and all discards are recorded.
            try
            {
                string _wildCard = data.GetField("wildCard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                string[] _wildCardValue = _wildCard.Split(new char[] { '-' });
                wildCard.GetComponent<CardController>().type = _wildCardValue[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                wildCard.GetComponent<CardController>().number = int.Parse(_wildCardValue[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                wildCard.GetComponent<CardController>().deck = int.Parse(_wildCardValue[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                wildCard.GetComponent<CardController>().name = _wildCard.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                wildCard.GetComponent<CardController>()._cardtype = CardType.Wild;
                string wildCardSpriteName=wildCard.GetComponent<CardController>().type + "-" + wildCard.GetComponent<CardController>().number.ToString();
                wildCard.GetComponent<Image>().sprite =ITLIONGC.Inst.GetSprite(wildCardSpriteName);


                JSONObject _ODeckcards = new JSONObject(JSONObject.Type.ARRAY);
                _ODeckcards = data.GetField("oDeck");
                // At least two discards are needed. For example, oDeck [a, b, c] gives open card
                // b, and c goes to the finish slot from the caller.
                if (_ODeckcards.Count >= 2)
                {
                    string openCard = _ODeckcards[_ODeckcards.Count - 2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    string[] _tcard = openCard.Split(new char[] { '-' });
                    this.openCard.GetComponent<CardController>().type = _tcard[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    this.openCard.GetComponent<CardController>().number = int.Parse(_tcard[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    this.openCard.GetComponent<CardController>().deck = int.Parse(_tcard[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    this.openCard.GetComponent<CardController>().name = openCard.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    this.openCard.GetComponent<CardController>()._cardtype = CardType.Open;
                    string openCardSpriteName=this.openCard.GetComponent<CardController>().type + "-" + this.openCard.GetComponent<CardController>().number.ToString();
                    this.openCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(openCardSpriteName);
                    // All oDeck entries are appended to DiscardedCardList, which is not cleared
                    // first on this path.
                    for (int i = 0; i < _ODeckcards.Count; i++)
                    {
                        CardManager.Inst.DiscardedCardList.Add(_ODeckcards[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    }


                    //JOKER_CARD
                    if (wildCard.GetComponent<CardController>().number.Equals(this.openCard.GetComponent<CardController>().number)&&(wildCard.GetComponent<CardController>().type!="j"&& this.openCard.GetComponent<CardController>().type!="j"))
                    {
                        this.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                    else
                    {
                        this.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                }
                else
                {
                    // With fewer than two discards, the list is cleared and the open slot shows
                    // the empty background.
                    CardManager.Inst.DiscardedCardList.Clear();
                    this.openCard.GetComponent<Image>().sprite =  GameModeManager.Inst.Open_And_Finish_SlotBG;
                }

                closeCard.GetComponent<CardController>()._cardtype = CardType.Close;
                finishCard.GetComponent<CardController>()._cardtype = CardType.Finish;
                CardManager.Inst.ShowOtherCard(Vector3.one);
            }
            catch(Exception e)
            {
                Debug.LogError("<Color=green>OpenCArd set on Rejoint>>>>></Color>" + e.ToString());
            }
        }

        internal void SetDealerOnJoinBack(JSONObject data)
        {
            // Exactly the seats matching "dealer" show the dealer badge; all others hide it.
            int dealerIndex = int.Parse(data.GetField("dealer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            for (int j = 0; j < playerList.Count; j++)
            {
                if (playerList[j]._playerDetails.seatIndex.Equals(dealerIndex))
                {
                    playerList[j].ShowDealer(Vector3.one);

                }
                else
                {
                    playerList[j].ShowDealer(Vector3.zero);
                }
            }
        }

        internal void StartRoundTimerOnJoinBack(JSONObject data)
        {
            string userid = "";
            
            // The turn seat and stand-up lookups only feed the log line; the round countdown
            // restarts from "Timer".
            int seatIndex = int.Parse(data.GetField("turn").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            int timer = int.Parse(data.GetField("Timer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

            JSONObject _playerDetails = new JSONObject(JSONObject.Type.ARRAY);
            _playerDetails = data.GetField("pi");
            for (int i = 0; i < _playerDetails.Count; i++)
            {
                if (_playerDetails[i].Count >= 1)
                {
                    int siindex = int.Parse(_playerDetails[i].GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    if (seatIndex.Equals(siindex))
                    {
                        userid = _playerDetails[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    }
                }
            }

            JSONObject _StandUpUser = new JSONObject(JSONObject.Type.ARRAY);
            _StandUpUser = data.GetField("stdP");
            string userIdifStandUp = "";
            for (int i = 0; i < _StandUpUser.Count; i++)
            {
                if (_StandUpUser[i].Count >= 1)
                {
                    string standuserid = _StandUpUser[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    if (standuserid.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        userIdifStandUp = standuserid;
                    }
                }
            }
            Debug.LogError("is User Available>>>>>>" + userid+">>>>>>userIdifStandUp>>>"+ userIdifStandUp);
            TimeManager.Inst.StartNewRoundTimer(timer);
        }

        internal void SetUserTimerOnJoinBack(JSONObject data)
        {
            // Restores the running turn timer after a rejoin: either a normal turn timer or, when
            // "secT" is true, a resumed secondary timer for the "trnuid" user.
            PlayingUI.Inst.GameModeText.transform.localScale = Vector3.zero;
            try
            {
                int userSecondaryTimer = 0;
                int _playerTimer = 0;
                JSONObject _playerDetails = new JSONObject(JSONObject.Type.ARRAY);
                _playerDetails = data.GetField("pi");
                int seatIndex = int.Parse(data.GetField("turn").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                int timer = int.Parse(data.GetField("Timer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                bool backupTimer = bool.Parse(data.GetField("secT").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                string trunuid = data.GetField("trnuid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

                GameModeManager.Inst.CurrentTurnUserID = trunuid;
                Debug.LogError("<Color=yellow>TurnOfUserSitIndex On join BAck>>>>>>>>>></Color>" + seatIndex);
                // With secT true, the remaining "Timer" becomes the secondary length; otherwise
                // the first argument stays 0.
                if (backupTimer)
                {
                    _playerTimer = timer;
                }
                for (int i = 0; i < _playerDetails.Count; i++)
                {
                    if (_playerDetails[i].Count >= 1)
                    {
                        int siindex = int.Parse(_playerDetails[i].GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

                        // The turn seat's "secTime" is taken from its "pi" entry as the secondary
                        // length.
                        if (seatIndex.Equals(siindex))
                        {
                            userSecondaryTimer = int.Parse(_playerDetails[i].GetField("secTime").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        }
                    }
                }

                // Every seat's timers are stopped first, so only the restored one runs.
                for (int i = 0; i < playerList.Count; i++)
                {
                    playerList[i].StopSecondaryTimer(playerList[i]._playerDetails.userId);
                    playerList[i].StopFirstTurnTimer();
                }
                Debug.LogError("<Color=yellow> StartTimer  11111  </Color>" + backupTimer);
                if (!backupTimer)
                {
                    for (int i = 0; i < playerList.Count; i++)
                    {
                        Debug.LogError("<Color=yellow> User Seat Status  2222  </Color>" + playerList[i]._seatStatus);
                        if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                        {
                            Debug.LogError("<Color=yellow> turnId That is From JNBK  3333 </Color>" + trunuid + " <Color=yellow> playerList user ID    </Color>" + playerList[i]._playerDetails.userId);
                            if (playerList[i]._playerDetails.userId.Equals(trunuid))
                            {
                                Debug.LogError("<Color=yellow> timer on 4444 </Color>" + timer);
                                // Normal turn: for example, Timer 12 and secTime 30 call
                                // StartTurnTimer(0, 30, 12) on the turn player's seat.
                                playerList[i].StartTurnTimer(_playerTimer, userSecondaryTimer, timer);
                            }
                        }
                    }
                }
                else
                {
                    // Backup timer: for example, Timer 8 sets userSecondaryTimer to 8, flags the
                    // second secondary timer and calls StartSecondaryTimer(8, 8, uid).
                    for (int i = 0; i < playerList.Count; i++)
                    {
                        if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed) && playerList[i]._playerDetails.userId.Equals(trunuid))
                        {
                            playerList[i]._playerDetails.userSecondaryTimer = _playerTimer;
                            Debug.LogError(" _playerDetails.userSecondaryTimer when JoinBack====>"+ playerList[i]._playerDetails.userSecondaryTimer+ "   >>>>this NAme>>>>>>"+playerList[i].name);
                            playerList[i].isSecondSecondaryTimerRunning = true;
                            playerList[i].StartSecondaryTimer(_playerTimer, _playerTimer, trunuid);
                        }
                    }
                }

                // SetMyTurn runs for the turn user either way, bringing back pick glows or the
                // discard phase for the local player.
                StartCoroutine(SetMyTurn(trunuid));

            }
            catch (Exception e)
            {
                Debug.LogError("<Color=yellow>SetTimer Error>>>>>>>>></Color>" + e.ToString());
            }
        }

        internal void SetUserCardOnJoinBack(JSONObject data)
        {
            // Only the local user's "pi" entry is used; the others are skipped.
            JSONObject _playerDetails = new JSONObject(JSONObject.Type.ARRAY);
            _playerDetails = data.GetField("pi");
            for (int i = 0; i < _playerDetails.Count; i++)
            {
                if (_playerDetails[i].Count > 0)
                {
                    string uid = _playerDetails[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    if (uid.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        
                        // Order matters: the card data is loaded, painted onto the slots, grouped
                        // by name, then arranged. Group lookup needs the slot names set just
                        // before.
                        SetMyCardData(_playerDetails[i]);
                        SetThirteenCard();
                        AddCardInGroupList(_playerDetails[i]);
                        CardArrangement();
                    }
                }
            }
        }

        internal void AddCardInGroupList(JSONObject data)
        {
            // Rebuilds card_group_list from the server's saved groups "gCards", or from "cards" as
            // one group when no groups were saved.
            JSONObject _playerGCards = new JSONObject(JSONObject.Type.ARRAY);
            _playerGCards = data.GetField("gCards");

            // The sort flag is read only while the local user is still in play, not dropped, unset
            // or declared.
            if (_userStatus != UserStatus.Drop && _userStatus != UserStatus.None && _userStatus != UserStatus.Declare)
            {
                GameManager.Inst.canSortBtnVisible = bool.Parse(data.GetField("sort").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                if (GameManager.Inst.canSortBtnVisible)
                {
                    PlayingUI.Inst.ShowShortBtn(Vector3.one);
                }
            }

            // Each saved group of names is resolved to the first my13Card slot with that name.
            if (_playerGCards.Count > 0)//When his GRoup Card Is Not Null
            {
                List<List<string>> NameList = new List<List<string>>();
                for (int i = 0; i < _playerGCards.Count; i++)
                {
                    List<string> names = new List<string>();
                    for (int j = 0; j < _playerGCards[i].Count; j++)
                    {
                        names.Add(_playerGCards[i][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    }
                    NameList.Add(names);
                }

                var _Final_temp_list = new List<List<CardController>>();
                for (int i = 0; i < NameList.Count; i++)
                {
                    List<CardController> _SubTypeList = new List<CardController>();
                    for (int j = 0; j < NameList[i].Count; j++)
                    {
                        var _temp = Inst.my13Card.Find(x => x.name.Equals(NameList[i][j]));
                        // A name not found among the slots is taken as the extra card, which holds
                        // the 14th card.
                        if (_temp == null)
                        {
                            _temp = CardManager.Inst.ExtraCard.GetComponent<CardController>();
                        }
                        _SubTypeList.Add(_temp);
                    }
                    _Final_temp_list.Add(_SubTypeList);
                }
                card_group_list.Clear();
                card_group_list = new List<List<CardController>>();
                card_group_list = _Final_temp_list;
            }
            else
            {
                // Without saved groups, all cards form a single group in server order.
                var _Final_temp_list = new List<List<CardController>>();
                JSONObject _cardsdata = new JSONObject(JSONObject.Type.ARRAY);
                _cardsdata = data.GetField("cards");
                List<string> nameList = new List<string>();
                for (int i = 0; i < _cardsdata.Count; i++)
                {
                    nameList.Add(_cardsdata[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
                List<CardController> _SubTypeList = new List<CardController>();
                for (int j = 0; j < nameList.Count; j++)
                {
                    var _temp = Inst.my13Card.Find(x => x.name.Equals(nameList[j]));
                    _SubTypeList.Add(_temp);
                }
                _Final_temp_list.Add(_SubTypeList);
                card_group_list.Clear();
                card_group_list = new List<List<CardController>>();
                card_group_list = _Final_temp_list;
            }
            ReturnCardCount(card_group_list);
        }

        /// <summary>
        /// Shows the wild card and the open card on rejoin.
        /// </summary>
        /// <param name="data">Data.</param>
        private void ShowOpenAndWildCardOnJoinBAck(JSONObject data)
        {
            // Restores the wild card and takes the last discard in "oDeck" as the open card, then
            // records every discard.
            try
            {
                string _wildCard = data.GetField("wildCard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                string[] _wildCardValue = _wildCard.Split(new char[] { '-' });
                wildCard.GetComponent<CardController>().type = _wildCardValue[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                wildCard.GetComponent<CardController>().number = int.Parse(_wildCardValue[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                wildCard.GetComponent<CardController>().deck = int.Parse(_wildCardValue[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                wildCard.GetComponent<CardController>().name = _wildCard.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                wildCard.GetComponent<CardController>()._cardtype = CardType.Wild;
                string wildCardSpriteName=wildCard.GetComponent<CardController>().type + "-" + wildCard.GetComponent<CardController>().number.ToString();
                wildCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(wildCardSpriteName);

                JSONObject _ODeckcards = new JSONObject(JSONObject.Type.ARRAY);
                _ODeckcards = data.GetField("oDeck");
                // With at least one discard, the last one is shown. For example, oDeck [a, b]
                // shows b as the open card.
                if (_ODeckcards.Count >= 1)
                {
                    string openCard = _ODeckcards[_ODeckcards.Count - 1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    string[] _tcard = openCard.Split(new char[] { '-' });
                    this.openCard.GetComponent<CardController>().type = _tcard[0].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    this.openCard.GetComponent<CardController>().number = int.Parse(_tcard[1].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    this.openCard.GetComponent<CardController>().deck = int.Parse(_tcard[2].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    this.openCard.GetComponent<CardController>().name = openCard.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    this.openCard.GetComponent<CardController>()._cardtype = CardType.Open;
                    string name = this.openCard.GetComponent<CardController>().type + "-" + this.openCard.GetComponent<CardController>().number.ToString();

                    this.openCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(name);
                    for (int i = 0; i < _ODeckcards.Count; i++)
                    {
                        // All discards are appended to DiscardedCardList so ShowOpenGlow sees a
                        // non-empty pile.
                        CardManager.Inst.DiscardedCardList.Add(_ODeckcards[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    }


                    //JOKER_CARD
                    if (wildCard.GetComponent<CardController>().number.Equals(this.openCard.GetComponent<CardController>().number) && (wildCard.GetComponent<CardController>().type != "j" && this.openCard.GetComponent<CardController>().type != "j"))
                    {
                        this.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                    else
                    {
                        this.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                }
                else
                {
                    CardManager.Inst.DiscardedCardList.Clear();
                    this.openCard.GetComponent<Image>().sprite = GameModeManager.Inst.Open_And_Finish_SlotBG;
                }

                closeCard.GetComponent<CardController>()._cardtype = CardType.Close;
                finishCard.GetComponent<CardController>()._cardtype = CardType.Finish;
                CardManager.Inst.ShowOtherCard(Vector3.one);
            }
            catch (Exception e)
            {
                print("Error>>>>>>>>>>>" + e.ToString());
            }
        }

        internal void ShowFinishViewOnJoinBack(JSONObject data)
        {
            // Shows the declaring message and the declare timer to the local user when "asi" lists
            // its seat.
            int fnsPlayerIndex = int.Parse(data.GetField("fnsPlayer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string declarerName = "";

            JSONObject _assignedPlayerIndex = new JSONObject();
            _assignedPlayerIndex = data.GetField("asi");
            float timeWaitTill = float.Parse(data.GetField("Timer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);


            // The message reads "You have" for the local seat, or the declarer's name followed by
            // " has".
            for (int i = 0; i < playerList.Count; i++)
            {
                if (fnsPlayerIndex.Equals(playerList[i]._playerDetails.seatIndex))
                {
                    if (fnsPlayerIndex.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                    {
                        declarerName = "You have";
                        break;
                    }
                    else
                    {
                        declarerName = playerList[i]._playerDetails.userName + " has";
                        print("UserNAme In  the Other >>>>>>>>>" + playerList[i]._playerDetails.userName);
                        break;
                    }
                }
            }
            // The declare timer runs for "Timer" seconds, parsed with the invariant culture, and
            // the phase becomes Finish.
            if (_assignedPlayerIndex.Count > 0)
            {
                for (int i = 0; i < _assignedPlayerIndex.Count; i++)
                {
                    int si = int.Parse(_assignedPlayerIndex[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    if (si.Equals(GameManager.Inst._userProfile.UserSeatIndex))
                    {
                        PlayingUI.Inst.EnablePlayingBtn(false);
                        _gameState = GameState.Finish;
                        PlayingUI.Inst.ShowDeclareLable(Vector3.one, declarerName);
                        StartCoroutine(CardManager.Inst.StartDeclareTimer(timeWaitTill));
                    }
                }
            }
        }

        internal void SetUserTagOnJoinBack(JSONObject data)
        {
            // Marks the local user as standing when "stdP" lists it, then applies the per-status
            // view.
            JSONObject _standUpPlayerData = new JSONObject(JSONObject.Type.ARRAY);
            _standUpPlayerData = data.GetField("stdP");
            for (int i = 0; i < _standUpPlayerData.Count; i++)
            {
                string uid = _standUpPlayerData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                if (uid.Equals(GameManager.Inst._userProfile.UserId))
                {
                    Settings.Inst.EnableStanUp(false);
                    _userStatus = UserStatus.StandUp;
                }
            }
            print("SetUserTag>>>>>>>>>>" + _userStatus);
            if (_userStatus.Equals(UserStatus.StandUp))
            {
                PlayingUI.Inst.ShowTotalScore(Vector3.zero);
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                    {
                        playerList[i].GetComponent<Player>().ShowSitHereLable(Vector3.one);
                        Inst.playerList[i].GetComponent<Player>().StartSitHereAnim();
                    }
                }
            }
            // Standing or watching users get the watching-mode alert.
            if (_userStatus.Equals(UserStatus.StandUp) || _userStatus.Equals(UserStatus.Watching))
            {
                StartCoroutine(PlayingUI.Inst.ShowAlertMsg("You are in watching mode.", 200f,200f, false));
            }
            if (_userStatus.Equals(UserStatus.Drop))
            {
                GameModeManager.Inst.RemoveGroupType();
            }
            else if (_userStatus.Equals(UserStatus.Declare))
            {
                _gameState = GameState.Declare;
            }
            // More than 13 cards in groups sets the discard phase, overriding Declare set just
            // above.
            if (ReturnCardCount(card_group_list) > 13)
            {
                _gameState = GameState.CardDiscard;
            }

        }

        internal void ShowTossCards(JSONObject data)
        {
            // Shown only when "toss" is true. Each toss entry shows its card on the matching seat,
            // and the alert names the dealer seat's player.
            JSONObject _tossData = new JSONObject(JSONObject.Type.ARRAY);
            bool istoss=bool.Parse(data.GetField("toss").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            _tossData = data.GetField("tcards");

            if (istoss)
            {
                for (int i = 0; i < _tossData.Count; i++)
                {
                    string uid = _tossData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    int si = int.Parse(_tossData[i].GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    string tcard = _tossData[i].GetField("tcard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    // The dealer is read from the top-level data, so each entry yields the same
                    // name.
                    int dealer = int.Parse(data.GetField("dealer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

                    string username = "";
                    for (int j = 0; j < playerList.Count; j++)
                    {
                        if (playerList[j]._playerDetails.seatIndex.Equals(si))
                        {
                            if (playerList[j]._playerDetails.userId.Equals(uid))
                            {
                                playerList[j].ShowMyTossCard(tcard);
                            }
                        }
                        // The local user's dealer seat reads "You"; otherwise the seat's user name
                        // is used.
                        if (dealer.Equals(playerList[j]._playerDetails.seatIndex))
                        {
                            if (playerList[j]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                            {
                                username = "You";
                            }
                            else
                            {
                                username = playerList[j]._playerDetails.userName;
                            }
                        }
                    }
                    StartCoroutine(PlayingUI.Inst.ShowAlertMsg(username + " won the toss and will play first.",200.0f, 5.0f, true));
                }
            }
        }

        internal void UpdatePointsOfUser(JSONObject data)
        {
            // Points change only at two states: a round winner shows each player's points, and a
            // game winner resets every occupied seat to "0 PTS".
            string tablestate = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            JSONObject playersData = data.GetField("pi");

            if (tablestate.Equals("roundWinnerDeclared"))
            {
                for (int i = 0; i < playersData.Count; i++)
                {
                    string uid = playersData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    for (int j = 0; j < playerList.Count; j++)
                    {
                        if (uid.Equals(playerList[j]._playerDetails.userId))
                        {
                            // Deals and classic rummy use total points "tdps"; other types use
                            // "dps".
                            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                            {
                                string userpoint = playersData[i].GetField("tdps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                                playerList[j].UserChips.GetComponent<Text>().text = userpoint + " PTS";
                            }
                            else
                            {
                                string userpoint = playersData[i].GetField("dps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                                playerList[j].UserChips.GetComponent<Text>().text = userpoint + " PTS";
                            }
                        }
                    }
                }
            }
            else if (tablestate.Equals("winnerDeclared"))
            {
                // Only Allowed seats are reset; empty seats keep their blank text.
                for (int i = 0; i < playerList.Count; i++)
                {
                    if (playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                    {
                        playerList[i].UserChips.GetComponent<Text>().text = "0 PTS";
                    }
                }
            }
        }

        internal void SetInviteBtnOnUserProfile()
        {
            // Each seat decides for itself whether its invite button is shown.
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].SetInviteBtn();
            }
        }

        internal IEnumerator ShowWinnerAnim(List<string> winSitIndexList)
        {
            // After 0.1 seconds, each winning seat gets a "WinningAnim" instance. Seat indexes are
            // compared as text, so "3" matches seat 3.
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < playerList.Count; i++)
            {
                for (int j = 0; j < winSitIndexList.Count; j++)
                {
                    if (winSitIndexList[j].Equals(playerList[i]._playerDetails.seatIndex.ToString()))
                    {
                        Debug.Log("ShowWinnerAnim::" + winSitIndexList[j]);
                        GameObject animobj = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x=>x.name== "WinningAnim")) as GameObject;
                        animobj.transform.SetParent(playerList[i].gameObject.transform);
                        // Scale 20 under the seat's transform; the object is stored in WinningAnim
                        // so RemoveWinningAnim can clear it.
                        animobj.transform.localScale = new Vector3(20, 20, 20);
                        animobj.transform.localPosition = Vector3.zero;
                        animobj.name = "winningAnim";
                        animobj.GetComponent<Animator>().Play("winningAnim");
                        playerList[i].WinningAnim = animobj;
                    }
                }
            }
        }

        internal IEnumerator ShowChipsCutAnim(JSONObject UserData,List<string> winSitIndexList,string totalwinningvalue)
        {
            // After 1.5 seconds, each listed user's chip-cut label is replaced by a moving
            // "TempChipsToCut" copy showing "ps", then the total is shown to the winners.
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < UserData.Count; i++)
            {
                string uid = UserData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                for (int j = 0; j < playerList.Count; j++)
                {
                    if (uid.Equals(playerList[j]._playerDetails.userId))
                    {
                        playerList[j].ChipsToCut.GetComponent<RectTransform>().localScale = Vector3.zero;
                        GameObject animobj = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "TempChipsToCut")) as GameObject;
                        animobj.transform.SetParent(playerList[j].transform);
                        // The copy starts where the hidden ChipsToCut label was on that seat.
                        animobj.GetComponent<RectTransform>().localPosition = playerList[j].ChipsToCut.GetComponent<RectTransform>().localPosition;
                        animobj.GetComponent<RectTransform>().localScale = Vector3.one;

                        if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                        {
                            animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");
                        }
                        else
                        {
                            animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");
                        }

                        animobj.transform.Find("Bg").transform.Find("totalchips").localScale = Vector3.zero;
                        animobj.transform.Find("Bg").transform.Find("pointXchips").localScale = Vector3.zero;

                        animobj.transform.Find("Bg").transform.Find("totalchips").GetComponent<Text>().text = UserData[i].GetField("ps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        animobj.transform.Find("Bg").transform.Find("pointXchips").GetComponent<Text>().text = "";

                        // iTween.MoveTo with a "position" value moves in world space, so each copy
                        // travels to the world origin over one second.
                        iTween.MoveTo(animobj, iTween.Hash("position", Vector3.zero, "time", 1.0f, "easetype", iTween.EaseType.linear));
                        tempChipsList.Add(animobj);
                    }
                }
            }
            // The total step runs after the copies start moving, and ShowTotalChipsIcon destroys
            // them one second later.
            StartCoroutine(ShowTotalChipsIcon(winSitIndexList,totalwinningvalue));
        }

        IEnumerator ShowTotalChipsIcon(List<string> winSitIndexList,string totalwinningvalue)
        {
            // Destroys and clears the temporary chips, then spawns one "TotalChipsToAdd" per
            // winning seat showing the total amount.
            yield return new WaitForSeconds(1.0f);
            if (tempChipsList.Count >= 1)
            {
                for (int i = 0; i < tempChipsList.Count; i++)
                {
                    Destroy(tempChipsList[i]);
                }
            }
            tempChipsList.Clear();

            for (int i = 0; i < playerList.Count; i++)
            {
                for (int j = 0; j < winSitIndexList.Count; j++)
                {
                    if (winSitIndexList[j].Equals(playerList[i]._playerDetails.seatIndex.ToString()))
                    {
                        GameObject animobj = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "TotalChipsToAdd")) as GameObject;
                        // Parented under playerList[0], the local seat, and placed at the world
                        // origin where the copies met.
                        animobj.transform.SetParent(playerList[0].transform);
                        if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                        {
                            animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");
                        }
                        else
                        {
                            animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");
                        }

                        animobj.transform.Find("Bg").transform.Find("totalchips").localScale = Vector3.zero;
                        animobj.transform.Find("Bg").transform.Find("pointXchips").localScale = Vector3.zero;

                        animobj.transform.Find("Bg").transform.Find("totalchips").GetComponent<Text>().text = totalwinningvalue;
                        animobj.transform.Find("Bg").transform.Find("pointXchips").GetComponent<Text>().text = totalwinningvalue;

                        // Named "TotalChipsAnim" so DestroyTotalChips can find it by name later.
                        animobj.GetComponent<RectTransform>().position = Vector3.zero;
                        animobj.GetComponent<RectTransform>().localScale = Vector3.one;
                        animobj.name = "TotalChipsAnim";
                        Debug.Log("ChipsMoveToWinner::" + winSitIndexList[j]);
                        // Seat text is parsed to an integer for the move; int.Parse throws if it
                        // is not numeric.
                        StartCoroutine(ChipsMoveToWinner(int.Parse(winSitIndexList[j]), animobj));
                    }
                }
            }
        }

        internal IEnumerator ChipsMoveToWinner(int winSitIndexList, GameObject TotalChips)
        {
            // After one second, the total chips tween to the winning seat over 0.7 seconds, and
            // DestroyTotalChips runs 1.2 seconds after.
            yield return new WaitForSeconds(1.0f);
            for (int i = 0; i < playerList.Count; i++)
            {
                Debug.Log("ChipsMoveToWinner::" + winSitIndexList.ToString()+"  playerList::"+ playerList[i]._playerDetails.seatIndex.ToString());
                if (playerList[i]._playerDetails.seatIndex.Equals(winSitIndexList))
                {
                    iTween.MoveTo(TotalChips, iTween.Hash("position", playerList[i].transform.position, "time", 0.7f, "easetype", iTween.EaseType.linear));
                }
            }
            // The delay leaves time for the 0.7-second tween to finish before the object is
            // destroyed.
            Invoke("DestroyTotalChips", 1.2f);
        }

        internal void DestroyTotalChips()
        {
            // GameObject.Find returns only one active object, so with several winners only one
            // "TotalChipsAnim" is destroyed per call.
            DestroyImmediate(GameObject.Find("TotalChipsAnim"));
        }

        internal void ClearPlayingForNewRound()
        {
            // Friend mode closes the invite panel, and the alert is hidden before GameManager
            // resets the round.
            if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
            {
                InviteFriend.Inst.CloseInviteFriend();
            }
            PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;
            GameManager.Inst.ResetPlayingForNewRound();
        }

        internal void CollectBootValue(JSONObject data)
        {
            // "pv" is the collected total shown afterwards; the prize from "prize" updates the
            // pool winning label for pool, deals and classic rummy.
            string totalcollectedvalue = data.GetField("pv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameManager.Inst._tableInfo._poolRummyPrizeValue = double.Parse(data.GetField("prize").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
            {
                PlayingUI.Inst.TotalWinningUiForPull.GetComponent<Text>().text = GameManager.Inst._tableInfo._poolRummyPrizeValue.ToString();
            }
            string bootValue = data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // Every seat in playerList gets a boot chip showing "bv", whether or not it is
            // occupied, and the chips travel to the world origin over 0.5 seconds.
            for (int i = 0; i < playerList.Count; i++)
            {
                GameObject animobj = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "TempChipsToCut")) as GameObject;
                animobj.transform.SetParent(playerList[i].transform);
                animobj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                animobj.GetComponent<RectTransform>().localScale = Vector3.one;
                if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                {
                    animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("cash_heaps");
                }
                else
                {
                    animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("cash_heaps");
                }

                animobj.transform.Find("Bg").transform.Find("totalchips").localScale = Vector3.one;
                animobj.transform.Find("Bg").transform.Find("pointXchips").localScale = Vector3.one;

                animobj.transform.Find("Bg").transform.Find("totalchips").GetComponent<Text>().text = bootValue;
                animobj.transform.Find("Bg").transform.Find("pointXchips").GetComponent<Text>().text = bootValue;
                iTween.MoveTo(animobj, iTween.Hash("position", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
                tempChipsList.Add(animobj);
            }
            // Not awaited: the method returns, and the collected total appears half a second
            // later.
            destroytempchips(totalcollectedvalue);
        }

        private async void destroytempchips(string totalcollectedvalue)
        {
            // The await resumes on Unity's main thread through its synchronization context, so the
            // scene calls after it are made on that thread.
            await Task.Delay(500);
            for (int i = 0; i < tempChipsList.Count; i++)
            {
                Destroy(tempChipsList[i]);
            }
            tempChipsList.Clear();
            // One total object showing "pv" replaces the seat chips and is destroyed by name 0.6
            // seconds later.
            GameObject animobj = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "TotalChipsToAdd")) as GameObject;
            animobj.transform.SetParent(playerList[0].transform);
            if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
            {
                animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("cash_heap_total");
            }
            else
            {
                animobj.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("cash_heap_total");
            }

            animobj.transform.Find("Bg").transform.Find("totalchips").localScale = Vector3.one;
            animobj.transform.Find("Bg").transform.Find("pointXchips").localScale = Vector3.one;

            animobj.transform.Find("Bg").transform.Find("totalchips").GetComponent<Text>().text = totalcollectedvalue;
            animobj.transform.Find("Bg").transform.Find("pointXchips").GetComponent<Text>().text = totalcollectedvalue;

            animobj.GetComponent<RectTransform>().position = Vector3.zero;
            animobj.GetComponent<RectTransform>().localScale = Vector3.one;
            animobj.name = "TotalCollectsChips";
            Invoke("destroytotalcollectchips", 0.6f);
        }

        private void destroytotalcollectchips()
        {
            // Destroy is deferred to the end of the frame, and Find picks only one object named
            // "TotalCollectsChips".
            Destroy(GameObject.Find("TotalCollectsChips"));
        }

        internal bool AnySeatEmpty()
        {
            // Stops at the first Empty seat; an empty playerList returns false.
            bool isEmpty = false;
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i]._seatStatus.Equals(SeatStatus.Empty))
                {
                    isEmpty = true;
                    break;
                }
            }
            return isEmpty;
        }

    }
}
