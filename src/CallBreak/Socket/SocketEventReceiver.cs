/*
 * Turns raw socket text into game actions: OnReceive reads the "en" field into a CallbreakEvents
 * value, and ReceiveDataFromServerEnd switches on it. Most handlers deserialize the whole message
 * with Newtonsoft.Json into a model stored on EventManager. They then drive GameController,
 * BoardController, CardManager, BidController, MessageController or FinishRound from that stored
 * copy. ManageUserTurn serves both live turn events and the rejoin path. A rejoin rebuilds
 * players, hand, board and timers, then after a one-second delay restarts the current turn and
 * closes the loading screen.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;
using UnityEngine.UI;
using CallBreak.States;
using CallBreak.GamePlay;
using CallBreak;
using CallBreak.SoundType;
using CallBreak.CardHouse;
using System.Linq;
using CallBreak.Playing;

namespace CallBreak.Socket
{
    public class SocketEventReceiver : MonoBehaviour
    {
        public static SocketEventReceiver Instance;

        /// <summary>
        /// Cached in Start, so the handlers that use it need Start to have run first.
        /// </summary>
        private GameController gameController;
        /// <summary>
        /// Time and CurrentTime carry the rejoin turn timer from SetDataWhenReconnect to the
        /// delayed CloseLoadingScreen. The gameState field below holds the rejoined table state,
        /// separate from gameController.gameState.
        /// </summary>
        private int Time;
        private int CurrentTime;
        private GameState gameState;
        private void Awake()
        {
            if(Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        private void Start()
        {
           gameController = GameController.Instance;
        }

        public void OnReceive(string data)
        {
            JSONObject jSONObject = new JSONObject(data);
            // JSONObject.ToString returns a string value with its quotes, so they are trimmed
            // before Enum.Parse. A name that matches no CallbreakEvents member makes Enum.Parse
            // throw, and the message is not handled.
            CallbreakEvents eventName = (CallbreakEvents)System.Enum.Parse(typeof(CallbreakEvents), jSONObject.GetField("en").ToString().Trim('"'));
            ReceiveDataFromServerEnd(jSONObject, eventName);
        }


        #region Receiver
        private void ReceiveDataFromServerEnd(JSONObject jSONData, CallbreakEvents eventName)
        {
            if(eventName != CallbreakEvents.HEARTBEAT)
            {
                Debug.Log(string.Format("EventName : <color=green> {0} </color> \nTime : {1}, {2} ", eventName, System.DateTime.Now, jSONData));
            }

            switch (eventName)
            {
                case CallbreakEvents.HEARTBEAT:
                    // A heartbeat reply feeds the connection's ping/pong tracking; the replies to
                    // SignalManager's numbered heartbeats (id 1, 2, ...) also feed the signal
                    // indicator. No game state changes.
                    SocketConnection.Instance.SocketPingPong();
                    if (jSONData.GetField("data").GetField("id").ToString() != "0")
                        CallBreak.GamePlay.SignalManager.Instance.OnReceiveHB(jSONData.GetField("data"));
                    break;
                case CallbreakEvents.SIGNUP:
                    SignUPData(jSONData);
                    break;

                case CallbreakEvents.GAME_TABLE_INFO:
                    GameTableInformationData(jSONData);
                    break;

                case CallbreakEvents.JOIN_TABLE:
                    JoinNewUserData(jSONData);
                    break;

                case CallbreakEvents.ROUND_TIMER_STARTED:
                    RoundTimerStartedData(jSONData);
                    break;

                case CallbreakEvents.COLLECT_BOOT_VALUE:
                    CollectBootValueData(jSONData);
                    break;

                case CallbreakEvents.SHOW_MY_CARDS:
                    ShowMyCardsData(jSONData);
                    break;

                case CallbreakEvents.USER_BID_TURN_STARTED:
                    UserBidTurnStartedData(jSONData);
                    break;

                case CallbreakEvents.USER_BID:
                    UserBidData(jSONData);
                    break;

                case CallbreakEvents.USER_TURN_STARTED:
                    UserTurnStartedData(jSONData);
                    break;

                case CallbreakEvents.USER_THROW_CARD_SHOW:
                    UserThrowCard(jSONData);
                    break;

                case CallbreakEvents.WIN_OF_ROUND:
                    WinOfRoundData(jSONData);
                    break;

                case CallbreakEvents.WINNER_DECLARE:
                    WinnerDeclareData(jSONData);
                    break;

                case CallbreakEvents.REJOIN:
                    RejoinData(jSONData);
                    break;

                case CallbreakEvents.LEAVE_TABLE:
                    LeaveTable(jSONData);
                    break;

                case CallbreakEvents.SHOW_SCORE_BOARD:
                    ShowScoreBoard(jSONData);
                    break;

                case CallbreakEvents.POP_UP:
                    SetPopupData(jSONData);
                    // The popup text is stored first, then the alert opens.
                    CallBreak.GamePlay.GameManager.Instance.OpenAlertPopup();
                    break;

                // Event names that parse but have no case here are only logged.
                default:
                    Debug.Log(string.Format("<color=white> {0} </color>",eventName));
                    break;
            }

        }

        #region Received Function

        private void SignUPData(JSONObject jSONData)
        {
            // The stored sign-up supplies this player's _id, which GeneratePlayer and the outgoing
            // LeaveTable and CardPick messages later read.
            EventManager.Instance.signup = JsonConvert.DeserializeObject<SignUp>(jSONData.ToString());
            GameController.Instance.ThisPlayer._id = EventManager.Instance.signup.userData._id;
        }


        private void GameTableInformationData(JSONObject jSONData)
        {
            EventManager.Instance.game_table_info = JsonConvert.DeserializeObject<GAME_TABLE_INFO>(jSONData.ToString());
            GeneratePlayer();
        }

        /// <summary>
        /// Order matters here. Opponents are created for maxSeat seats before this player's seat
        /// index is looked up by the signed-up _id, and only then are all players filled from the
        /// table data. Both SIGNUP and the table data (from GAME_TABLE_INFO or a rejoin) must
        /// already be stored.
        /// </summary>
        private void GeneratePlayer()
        {
            EventManager eventManagerInst = EventManager.Instance;
            gameController.gameState = GameState.WAITING_FOR_PLAYERS;
            gameController.GenerateOpponentPlayer(eventManagerInst.game_table_info.data.maxSeat);
            gameController.SetPlayerSeatIndex(gameController.GetSeatIndex(eventManagerInst.signup.userData._id));
            gameController.SetAllPlayerData(EventManager.Instance.game_table_info.data);
        }

        private void JoinNewUserData(JSONObject jSONData)
        {
            EventManager.Instance.JoinTable = JsonConvert.DeserializeObject<JoinTable>(jSONData.ToString());
            GameController.Instance.SetNewUserData(EventManager.Instance.JoinTable);
        }

        private void RoundTimerStartedData(JSONObject jSONData)
        {
            EventManager.Instance.roundTimeStart = JsonConvert.DeserializeObject<RoundTimeStart>(jSONData.ToString());

            // The timer and tip are set before the countdown starts.
            MessageController.Instance.TimetoWait = EventManager.Instance.roundTimeStart.data.timer;
            MessageController.Instance.SetTips(EventManager.Instance.roundTimeStart.data.msg);
            MessageController.Instance.StartCountDown();
            gameController.SetRoundNumberText();
        }

        private void CollectBootValueData(JSONObject jSONData)
        {
            EventManager.Instance.collectBootValue = JsonConvert.DeserializeObject<CollectBootValue>(jSONData.ToString());

            // Boot collection sound and animation run only when the current round number is 0; in
            // later rounds the event is only stored.
            if(gameController.CurrentRoundNumber == 0)
            {
                gameController.gameState = GameState.BOOT_COLLECTION;
                gameController.PlaySound(SoundState.BootCollection);
                gameController.StartBootCollection();
            }
        }

        private void ShowMyCardsData(JSONObject jSONData)
        {
            MessageController.Instance.HideTips();
            EventManager.Instance.showMyCards = JsonConvert.DeserializeObject<ShowMyCards>(jSONData.ToString());
            // CardGenerate builds the hand from the stored showMyCards model, the same model the
            // rejoin path refills before calling it.
            CardManager.Instance.CardGenerate();
        }

        private void UserBidTurnStartedData(JSONObject jSONData)
        {
            EventManager.Instance.userBidTurnStart = JsonConvert.DeserializeObject<UserBidTurnStart>(jSONData.ToString());
            ShowBidSelectionScreen(EventManager.Instance.userBidTurnStart);
        }

        private void UserBidData(JSONObject jSONData)
        {
            EventManager.Instance.userBid = JsonConvert.DeserializeObject<UserBid>(jSONData.ToString());

            var userBIdData = EventManager.Instance.userBid;

            // The bidder is found by seat index and shown with the bid and 0 hands won. The bid
            // screen is then closed whoever bid.
            PlayerController player = gameController.ReturnPlayerwithSI(userBIdData.data.seatIndex);
            player.SelectedBid = userBIdData.data.bid;
            player.SetBidText(0);
            player.messageData.SetMessageAndUi("Bid : " + userBIdData.data.bid);
            BidController.Instance.CloseBidSelectionScreen();
        }

        private void UserTurnStartedData(JSONObject jSONData)
        {
            EventManager.Instance.userTurnStart = JsonConvert.DeserializeObject<UserTurnStart>(jSONData.ToString());
            // A fresh turn passes 0 as currentTurnTime, while the rejoin path passes tt minus
            // Timer.
            ManageUserTurn(EventManager.Instance.userTurnStart.data.time,0,
                EventManager.Instance.userTurnStart.data.seatIndex,EventManager.Instance.userTurnStart.data.cardSequence,GameState.ROUND_STARTED);
        }

        private void UserThrowCard(JSONObject jSONData)
        {
            EventManager.Instance.userThrowCardShow = JsonConvert.DeserializeObject<UserThrowCardShow>(jSONData.ToString());
            ThrowUserCard(EventManager.Instance.userThrowCardShow);
        }

        private void WinOfRoundData(JSONObject jSONData)
        {
            EventManager.Instance.winOfRound = JsonConvert.DeserializeObject<WinOfRound>(jSONData.ToString());
            // The winning seat collects the cards on the board.
            BoardController.Instance.CheckAndCollectCards(EventManager.Instance.winOfRound.data.seatIndex);
        }

        private void WinnerDeclareData(JSONObject jSONData)
        {
            EventManager.Instance.winnerDeclare = JsonConvert.DeserializeObject<WinnerDeclare>(jSONData.ToString());
            // Passing true marks the winner-declared case; ShowScoreBoard passes false to the same
            // screen.
            FinishRound.Instance.SetUserData(EventManager.Instance.winnerDeclare,  true);
            GameController.Instance.PlaySound(SoundState.Winner);
        }

        private void RejoinData(JSONObject jSONData)
        {
            // The rejoin parts are deserialized into the existing EventManager.rejoin.data object,
            // so that object must already exist.
            EventManager.Instance.rejoin.data.roundTableData = (RejoinRoundTableData)JsonConvert.DeserializeObject(jSONData.GetField("data").GetField("roundTableData")
                .ToString(), typeof(RejoinRoundTableData));

            EventManager.Instance.rejoin.data.players = (System.Collections.Generic.List<RejoinPlayer>)JsonConvert.DeserializeObject(jSONData.GetField("data").GetField("players")
                .ToString(),typeof(System.Collections.Generic.List<RejoinPlayer>));

            // History data is copied into winnerDeclare only when it is non-empty, so
            // SetDataWhenReconnect can show the winner screen from it.
            if(jSONData.GetField("data").GetField("historyData").Count > 0)
            {
                EventManager.Instance.winnerDeclare.data = (WinnerDeclareData)JsonConvert.DeserializeObject(jSONData.GetField("data").GetField("historyData")
                    .ToString(), typeof(WinnerDeclareData));
            }

            Debug.Log("AllActivePlayers.Count => " + GameController.Instance.AllActivePlayers.Count);
            // With no active players yet, roundTableData is read a second time as table info and
            // players are generated before their data is restored.
            if(GameController.Instance.AllActivePlayers.Count == 0)
            {
                EventManager.Instance.game_table_info.data = (GAME_TABLE_INFO_Data)JsonConvert.DeserializeObject(jSONData.GetField("data").GetField("roundTableData")
                    .ToString(), typeof(GAME_TABLE_INFO_Data));
                GeneratePlayer();
            }
            SetDataWhenReconnect(EventManager.Instance.rejoin.data);
        }

        private void LeaveTable(JSONObject jSONData)
        {
            EventManager.Instance.leaveTable = JsonConvert.DeserializeObject<LeaveTable>(jSONData.ToString());
            GameController.Instance.RemovePlayer();
        }

        private void ShowScoreBoard(JSONObject jSONData)
        {
            // A score board message with a msg field only shows that text as a notification.
            // Otherwise the whole payload is read as a WinnerDeclare and shown.
            if (jSONData.GetField("data").HasField("msg"))
            {
                MessageController.Instance.ShowMessageNotification(jSONData.GetField("data").GetField("msg").ToString().Trim('"'));
            }
            else
            {
                EventManager.Instance.winnerDeclare = JsonConvert.DeserializeObject<WinnerDeclare>(jSONData.ToString());
                FinishRound.Instance.SetUserData(EventManager.Instance.winnerDeclare,  false);
            }
        }

        #endregion

        #endregion

        #region ManageReceivedEvents
        /// <summary>
        /// Sets the shared turn state (state, timer, seat, card sequence) before starting that
        /// seat's turn. Cards are enabled only when the state is ROUND_STARTED and the seat is this
        /// player's. Otherwise every card in the hand is disabled and the opponent sound plays. For
        /// example, rejoining into BID_ROUND_STARTED on this player's own seat still takes the else
        /// branch.
        /// </summary>
        public void ManageUserTurn(float time, int currentTurnTime ,int seatIndex,string cardSequence,GameState gameState)
        {
            gameController.roundScoreBtn.interactable = true;
            this.gameController.gameState = gameState;
            gameController.HidePlayerTurntimer();
            gameController.TimerTime = time;
            gameController.CurrentTurnTime = currentTurnTime;
            gameController.CurrentTurnSeatIndex = seatIndex;
            BoardController.Instance.CurrentTypeOfCard = cardSequence;
            gameController.ReturnPlayerwithSI(seatIndex).StartPlayerTurn();

            if (GameState.ROUND_STARTED == gameState && seatIndex == gameController.ThisPlayer.PlayerIndex)
            {
                Debug.Log(string.Format("<color=green> ManageUserTurn SeatIndex {0} , {1}</color>",seatIndex,gameState));
                gameController.PlaySound(SoundState.UserTurn);
                gameController.VibrateDevice();
                gameController.ThisPlayer.CheckAndEnableCards(BoardController.Instance.CurrentTypeOfCard);
            }
            else
            {
                gameController.PlaySound(SoundState.TurnOpponent);
                gameController.ThisPlayer.DisableAllCards();
            }

        }

        /// <summary>
        /// Assigns the i-th table card parent to the i-th active player, so tableCardsParents needs
        /// at least as many entries as AllActivePlayers.
        /// </summary>
        private void SetPlayerCardThrowPosition()
        {
            for (int i = 0; i < gameController.AllActivePlayers.Count; i++)
            {
                gameController.AllActivePlayers[i].PlayerPositionAndRotationInfo.ThrownCardPosition = BoardController.Instance.tableCardsParents[i];
            }
        }

        public void ShowBidSelectionScreen(UserBidTurnStart userBidTurnStart)
        {
            gameController.HidePlayerTurntimer();
            // The timer starts from the event's time with CurrentTurnTime 0. Only this player's
            // turn opens the bid screen; any other seat's turn closes it.
            gameController.gameState = GameState.BID_SELECTION;
            gameController.TimerTime = userBidTurnStart.data.time;
            gameController.CurrentTurnTime = 0;

            gameController.ReturnPlayerwithSI(userBidTurnStart.data.seatIndex).StartPlayerTurn();
            if (userBidTurnStart.data.seatIndex == gameController.ThisPlayer.PlayerIndex)
            {
                gameController.PlaySound(SoundState.UserTurn);
                gameController.VibrateDevice();
                BidController.Instance.OpenBidScreen();
            }
            else
            {
                BidController.Instance.CloseBidSelectionScreen();
            }
        }

        #endregion

        #region userThrowCard

        public void ThrowUserCard(UserThrowCardShow userThrowCardShow)
        {
            string cardName = userThrowCardShow.data.card;
            Debug.Log("<color=yellow> cardName </color>"+ cardName);
            gameController.HidePlayerTurntimer();
            var player = gameController.ReturnPlayerwithSI(userThrowCardShow.data.seatIndex);
            CardController cardController = null;
            GameObject throwCardPos = player.PlayerPositionAndRotationInfo.ThrownCardPosition;
            Transform cardGoingPos = null;
            float delayTime;

            // This player's card already exists in the hand and moves to the board's shared
            // cardPosition with no delay. An opponent's card is created, placed over that player's
            // avatar at 0.9 scale, and moved to the player's throw position after 0.05 seconds.
            if (userThrowCardShow.data.seatIndex == gameController.ThisPlayer.PlayerIndex)
            {
                Debug.Log("<color=yellow> Current user </color>");

                // Single requires exactly one card in the hand with this name; none or several
                // throws InvalidOperationException.
                cardController = player.CardsforPlayer.Where(card => card.myCardName == cardName).Single();

                gameController.PlaySound(SoundType.SoundState.ThrowCard);
                cardController.CardImg.color = gameController.EnableColor;
                gameController.ThisPlayer.DisableAllCards();
                // The card leaves the hand list before it is added to the board.
                gameController.ThisPlayer.CardsforPlayer.Remove(cardController);
                cardGoingPos = BoardController.Instance.cardPosition;
                delayTime = 0f;
            }
            else
            {
                Debug.Log("<color=yellow> Opponent user " + cardName+" </color>");
                cardController = CardManager.Instance.GenerateAndReturnCard(cardName);
                cardController.GetComponent<RectTransform>().anchoredPosition = player.GetComponent<RectTransform>().anchoredPosition;

                cardController.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
                cardGoingPos = throwCardPos.transform;
                delayTime = 0.05f;
            }
            BoardController.Instance.AddCardToBoard(cardController, throwCardPos, cardGoingPos, delayTime);
        }
        #endregion

        private void SetDataWhenReconnect(RejoinData rejoinData)
        {
            Debug.Log("SetDataWhenReconnect");
            // IsRejoined stays true until CloseLoadingScreen clears it. IsMinimize is cleared, and
            // SocketHandler's resume logic returns early when it is false.
            CallbackTarget.Instance.IsRejoined = true;
            CallbreakLoading.Instance.OpenLoadingScreen();
            CallbackTarget.Instance.IsMinimize = false;
            gameController.ResetBoard();
            gameController.HidePlayerTurntimer();
            gameController.CurrentRoundNumber = rejoinData.roundTableData.currentRound;
            gameController.CurrentTurnSeatIndex = gameController.GetSeatIndex(rejoinData.roundTableData.currentTurn);
            BoardController.Instance.CurrentTypeOfCard = rejoinData.roundTableData.turnCardSequence;
            // The table state string must name a GameState member or Enum.Parse throws. It is kept
            // in this class's field and reaches gameController only through ManageUserTurn one
            // second later.
            gameState = (GameState)Enum.Parse(typeof(GameState), rejoinData.roundTableData.tableState);
            Debug.Log(string.Format("<color=green> CurrentTurnSeatindex => {0} </color>",gameController.CurrentTurnSeatIndex));
            Debug.Log(string.Format("<color=green> gameController.ThisPlayer.PlayerIndex => {0} </color>",gameController.ThisPlayer.PlayerIndex));
            // The bid screen is open only during bidding, and only if the current turn is this
            // player's.
            if (gameState != GameState.BID_ROUND_STARTED || gameController.CurrentTurnSeatIndex != gameController.ThisPlayer.PlayerIndex)
            {
                BidController.Instance.CloseBidSelectionScreen();
            }
            else if (gameController.CurrentTurnSeatIndex == gameController.ThisPlayer.PlayerIndex && gameState == GameState.BID_ROUND_STARTED)
            {
                BidController.Instance.OpenBidScreen();
            }

            // A rejoin into WINNER_DECLARED shows the winner screen from winnerDeclare, which
            // RejoinData filled only when history data was present. Otherwise an open score board
            // is closed.
            if(gameState == GameState.WINNER_DECLARED)
            {
                FinishRound.Instance.SetUserData(EventManager.Instance.winnerDeclare,  true);
            }
            else if(GameController.Instance.IsScoreboardShown)
            {
                FinishRound.Instance.CloseFinishroundScreen();
            }

                for (int i = 0; i < rejoinData.players.Count; i++)
                {
                    // Null entries in the player list are skipped, and each other player's bid,
                    // hands and name are restored. Only this user's entry with cards rebuilds the
                    // hand, by copying currentCards into showMyCards before CardGenerate.
                    if (rejoinData.players[i] != null)
                    {
                        PlayerController player = gameController.ReturnPlayerwithSI(rejoinData.players[i].seatIndex);
                        player.SelectedBid = rejoinData.players[i].bid;
                        player.SetBidText(rejoinData.players[i].hands);
                        player.userName.text = rejoinData.players[i].userName;

                        if (rejoinData.players[i]._id == EventManager.Instance.signup.userData._id)
                        {
                            if(rejoinData.players[i].currentCards.Count > 0)
                            {
                                MessageController.Instance.HideTips();
                                EventManager.Instance.showMyCards.data.cards = new System.Collections.Generic.List<string>(rejoinData.players[i].currentCards);
                                CardManager.Instance.CardGenerate();
                            }
                        }
                    }
                }



            // Example: tt 15 and Timer 6 give Time 15 and CurrentTime 9, which ManageUserTurn
            // later receives as time and currentTurnTime.
            Time = rejoinData.roundTableData.tt;
            CurrentTime = rejoinData.roundTableData.tt - rejoinData.roundTableData.Timer;

            // turnCurrentCards is indexed by seat. Each entry other than "U 0" is drawn at seat
            // i's throw position with no delay.
            for (int i = 0; i < rejoinData.roundTableData.turnCurrentCards.Count; i++)
            {
                if (rejoinData.roundTableData.turnCurrentCards[i] != "U 0")
                {
                    Debug.Log("rejoinData.roundTableData.turnCurrentCards" + rejoinData.roundTableData.turnCurrentCards[i]);
                    PlayerController player = GameController.Instance.ReturnPlayerwithSI(i);
                    CardController cardController = null;
                    cardController = CardManager.Instance.GenerateAndReturnCard(rejoinData.roundTableData.turnCurrentCards[i]);
                    BoardController.Instance.AddCardToBoard(cardController, player.PlayerPositionAndRotationInfo.ThrownCardPosition
                                                            ,player.PlayerPositionAndRotationInfo.ThrownCardPosition.transform, 0);
                }
            }

            // The rejoined round number is written into roundTimeStart before the round label is
            // refreshed.
            EventManager.Instance.roundTimeStart.data.round = rejoinData.roundTableData.currentRound;
            gameController.SetRoundNumberText();
            // Invoke looks the method up by its name string, so renaming CloseLoadingScreen stops
            // the delayed call without a compile error.
            Invoke("CloseLoadingScreen", 1f);
        }

        
        private void CloseLoadingScreen()
        {
            // Resumes the turn with the saved timer and rejoined state, then hides the loading
            // screen and toggles the board layout. IsRejoined is cleared last.
            ManageUserTurn(Time, CurrentTime, gameController.CurrentTurnSeatIndex, BoardController.Instance.CurrentTypeOfCard, gameState);
            CallbreakLoading.Instance.CloseLoadingScreen();
            StartCoroutine(BoardController.Instance.horizonatalLayoutGroupOnOff());

            Debug.Log(" 3 Card Distribution => " + CallbackTarget.Instance.IsRejoined);
            CallbackTarget.Instance.IsRejoined = false;
            Debug.Log(" 4 Card Distribution => " + CallbackTarget.Instance.IsRejoined);
        }

        private void SetPopupData(JSONObject jSONData)
        {
            // Quotes around the msg string are trimmed before it is stored as alert text.
            gameController.SetAlertMassage(jSONData.GetField("data").GetField("msg").ToString().Trim('"'));
        }
    }
}
