/*
 * Central singleton for a table. It builds the player slots, maps server seat indices to
 * PlayerController objects, fills player and table UI from EventManager's cached events, and sends
 * socket events for card throws, leaving and score requests. GenerateOpponentPlayer builds
 * AllavailablePlayers, and SetPlayerSeatIndex then gives each slot a seat index. Both must run
 * before ReturnPlayerwithSI, which many methods and BoardController rely on, can find anyone.
 * AllActivePlayers holds only occupied seats and changes as players join or leave. Most setters
 * read EventManager.Instance data, so the matching events must already have arrived.
 */
using CallBreak.CardHouse;
using CallBreak.Instantiation;
using CallBreak.Playing;
using CallBreak.Socket;
using CallBreak.States;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace CallBreak.GamePlay
{
    public class GameController : MonoBehaviour
    {
        public static GameController Instance;
        [SerializeField] private GameObject exitGamePopup;
        /// <summary>
        /// Read by RemovePlayer, which resets a leaving player's slot only in the
        /// WAITING_FOR_PLAYERS state.
        /// </summary>
        internal CallBreak.States.GameState gameState;

        InstantiationManagers InstantiationManagers = new InstantiationManagers();
        [SerializeField] private GameObject opponentPlayerPrefab;
        [SerializeField] private Transform opponentPlayerParent;

        internal float TimerTime;
        internal float CurrentTurnTime;
        internal int CurrentTurnSeatIndex;


        [Header("Card Selection Color")]
        public Color DisableColor;
        public Color EnableColor;

        [Header("Turn Color")]
        public Color redColor;
        public Color greenColor;

        public Gradient gradient;

        public Button roundScoreBtn;
        public Button lockedTableBtn;
        public PlayerController ThisPlayer;
        /// <summary>
        /// Every player slot: ThisPlayer first, then one opponent per spawned profile;
        /// ReturnPlayerwithSI searches it by PlayerIndex.
        /// </summary>
        public List<PlayerController> AllavailablePlayers;
        /// <summary>
        /// Only slots with a user; SetAllPlayerData and SetNewUserData add to it, and RemovePlayer
        /// removes from it.
        /// </summary>
        public List<PlayerController> AllActivePlayers = new List<PlayerController>();
        internal Vector3 CenterPosition = new Vector3(0, -0.78f, 0);
        internal float BootValue;
        internal int CurrentRoundNumber;
        internal int TotalPlayers;
        public GameObject CoinPrefab;

        public Sprite defaultUserProfile;

        internal bool IsDisconnected = false;
        internal bool IsScoreboardShown = false;
        internal bool IsSoundEnabled = false;
        /// <summary>
        /// VibrateDevice only vibrates while this is true; it starts false.
        /// </summary>
        internal bool IsVibrationEnabled = false;

        public TextMeshProUGUI TotalBootValueText;
        [SerializeField] private TextMeshProUGUI TableId;
        [SerializeField] private TextMeshProUGUI RoundText;
        [SerializeField] private TextMeshProUGUI EnteryFee;
        [SerializeField] private TextMeshProUGUI AlertText;

        /// <summary>
        /// HideTimer is invoked without a null check in HidePlayerTurntimer, so it needs a
        /// subscriber before that runs; GameManager invokes HideCrown null-safely.
        /// </summary>
        public static Action HideTimer;
        public static Action HideCrown;

        [Header("Controllers")]
        public SoundManager SoundManager;

        [SerializeField] internal string hukam;

        /// <summary>
        /// Keeps the first GameController as Instance; a later one destroys only this component.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
            {
                Destroy(this);
            }
        }

        void Start()
        {
            // Keeps the screen from sleeping and locks the orientation to landscape for the whole
            // table scene.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            CallbackTarget.Instance.IsMinimize = false;
            IsSoundEnabled = true;
            hukam = "Spade";
            roundScoreBtn.interactable = false;
        }

        public void GenerateOpponentPlayer(int howManyPlayer)
        {
            // ThisPlayer goes in first, so it becomes slot 0, which SetPlayerSeatIndex gives the
            // local seat index.
            AllavailablePlayers.Add(ThisPlayer);
            // A two-player table uses layout entry 0 of CardManager's AllPlayerInfo; any other
            // count uses entry 1, and one opponent prefab is spawned per position in it.
            int index = howManyPlayer == 2 ? 0 : 1;
            var ins = CardManager.Instance;
            for (int i = 0; i < ins.AllPlayerInfo[index].playerPositionAndRotationInfos.Length; i++)
            {
                var spawnPosition = ins.AllPlayerInfo[index].playerPositionAndRotationInfos[i].PlayerProfilePostion;
                var opPlayer = InstantiationManagers.InstantiateObjectAndReturnIt(opponentPlayerPrefab, spawnPosition, Quaternion.identity, opponentPlayerParent);
                SetDataOfOpponentPlayer(opPlayer, ins.AllPlayerInfo[index].playerPositionAndRotationInfos[i]);
            }
        }

        private void SetDataOfOpponentPlayer(GameObject opponentPlayer, PlayerPositionAndRotationInfo playerPositionAndRotationInfo)
        {
            // set position
            opponentPlayer.GetComponent<RectTransform>().localPosition = (Vector2)playerPositionAndRotationInfo.PlayerProfilePostion;

            // Add Player Position in list
            opponentPlayer.GetComponent<PlayerController>().PlayerPositionAndRotationInfo = playerPositionAndRotationInfo;

            this.AllavailablePlayers.Add(opponentPlayer.GetComponent<PlayerController>());
        }

        internal void SetAllPlayerData(GAME_TABLE_INFO_Data gAME_TABLE_INFO)
        {
            for (int i = 0; i < gAME_TABLE_INFO.seats.Count; i++)
            {
                // Seats with a null _id are empty and are skipped; each occupied seat's player
                // gets its name, a "0/0" bid and a profile image.
                if (gAME_TABLE_INFO.seats[i]._id != null)
                {
                    var setPlayer = ReturnPlayerwithSI(gAME_TABLE_INFO.seats[i].seatIndex);
                    SetPlayerData
                        (setPlayer,
                        gAME_TABLE_INFO.seats[i].userName,
                        "0/0",
                        gAME_TABLE_INFO.seats[i].profileURL,
                        gAME_TABLE_INFO.seats[i]._id);
                    AllActivePlayers.Add(setPlayer);
                }
            }

            TotalPlayers = gAME_TABLE_INFO.totalPlayers;
            SetTableId();
            // Hides the loading overlay once the table data has been applied.
            CallbreakLoading.Instance.CloseLoadingScreen();
        }

        internal void SetPlayerData(PlayerController player, string name, string score, string profileURL, string id)
        {
            player._id = id;
            player.userName.text = name;
            player.bidScore.text = score;
            player.ImageLoader.SetprofileImg(profileURL);
        }

        /// <summary>
        /// Rotates seat indices so slot 0 gets id and the following slots wrap around. Example with
        /// 4 slots and id 2: slots 0,1,2,3 get 2,3,0,1. The single subtraction wraps only once, so
        /// id must be below the slot count.
        /// </summary>
        internal void SetPlayerSeatIndex(int id)
        {
            for (int i = 0; i < AllavailablePlayers.Count; i++)
            {
                int index = id + i;
                if (index >= AllavailablePlayers.Count)
                {
                    index = index - AllavailablePlayers.Count;
                }
                AllavailablePlayers[i].PlayerIndex = index;
            }
        }

        internal int GetSeatIndex(string _id)
        {
            for (int i = 0; i < EventManager.Instance.game_table_info.data.seats.Count; i++)
            {
                if (EventManager.Instance.game_table_info.data.seats[i]._id == _id)
                {
                    return EventManager.Instance.game_table_info.data.seats[i].seatIndex;
                }
            }
            // Returns 0 when no seat has the id, which looks the same as seat 0.
            return 0;
        }

        internal PlayerController ReturnPlayerwithSI(int si)
        {
            for (int i = 0; i < AllavailablePlayers.Count; i++)
            {
                if (AllavailablePlayers[i].PlayerIndex == si)
                    return AllavailablePlayers[i];
            }
            // Returns null when no slot has the index; callers such as BoardController use the
            // result without checking.
            return null;
        }

        // SET DATA FOR NEW USER WHO GOT JOIN IN TABLE 
        internal void SetNewUserData(JoinTable joinTable)
        {
            var si = joinTable.data.playerDetails.seatIndex;
            var ins = GameController.Instance;
            PlayerController newPlayer;

            // this condition check for current player seat Index & joined player seat Index isn't same  
            if (si != ThisPlayer.PlayerIndex)
            {
                newPlayer = ins.ReturnPlayerwithSI(si);

                // add player in active player list 
                ins.AllActivePlayers.Add(newPlayer);
                SetPlayerData(newPlayer,
                    joinTable.data.playerDetails.userName,
                    "0/0",
                    joinTable.data.playerDetails.profileURL,
                    joinTable.data.playerDetails.userId);

            }
            TotalPlayers = joinTable.data.totalPlayers;
            var seats = EventManager.Instance.game_table_info.data.seats;
            // The joining player takes the first empty seat.
            for (int i = 0; i < seats.Count; i++)
            {
                if (seats[i]._id == null)
                {
                    seats[i]._id = joinTable.data.playerDetails.userId;
                    // Copying the id and seat index lets GetSeatIndex find the new user later.
                    seats[i].seatIndex = joinTable.data.playerDetails.seatIndex;
                    seats[i].userName = joinTable.data.playerDetails.userName;
                    seats[i].profileURL = joinTable.data.playerDetails.profileURL;
                    break;
                }
            }
        }

        // SEND CARD THROW EVENT
        internal void SendCardThrowEvent(string card)
        {
            // The card string goes to CardPick unchanged and is sent over the socket.
            SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.CardPick(card));
        }

        // Send Leav table event
        public void SendLeaveTableEvent()
        {
            Debug.Log("SendLeaveTableEvent");
            SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.LeaveTable());
        }

        internal void HidePlayerTurntimer()
        {
            HideTimer();
        }

        internal void VibrateDevice()
        {
            if (IsVibrationEnabled)
            {
                Handheld.Vibrate();
            }
        }

        public void PlayButtonSound()
        {
            SoundManager.PlayAudioClip(SoundType.SoundState.ButtonClick);
        }

        internal void PlaySound(SoundType.SoundState Soundname)
        {
            SoundManager.PlayAudioClip(Soundname);
        }
        internal void StartBootCollection()
        {
            SetTotalBootValueText();
            SetEnteryFeeValueText();
        }

        internal void SetTableId()
        {
            TableId.text = EventManager.Instance.game_table_info.data.tableId;
        }

        internal void SetTotalBootValueText()
        {
            // The header shows the signup data's winning_amount, not a value computed at the
            // table.
            TotalBootValueText.text = EventManager.Instance.signup.userData.winning_amount.ToString();
        }

        internal void SetRoundNumberText()
        {
            // Builds text such as "Round 3/5" from the round-start event's round and the signup's
            // totalRound.
            RoundText.text = $"Round {EventManager.Instance.roundTimeStart.data.round}/{EventManager.Instance.signup.userData.totalRound}";
        }


        internal void SetEnteryFeeValueText()
        {
            EnteryFee.text = EventManager.Instance.signup.userData.entry_fee.ToString();
        }

        internal void SetAlertMassage(string msg)
        {
            AlertText.text = msg;
        }


        internal void RemovePlayer()
        {
            Debug.Log("Game State => " + gameState);

            // In the waiting state, the entry that matches the leaver is reset to the placeholder
            // look and its seat is freed; the loop stops at the first match. Outside that state
            // nothing in the UI changes here.
            if (gameState == CallBreak.States.GameState.WAITING_FOR_PLAYERS)
            {
                for (int i = 0; i < AllActivePlayers.Count; i++)
                {

                    if (AllActivePlayers[i]._id == EventManager.Instance.leaveTable.data._id)
                    {
                        Debug.Log("_id => " + EventManager.Instance.leaveTable.data._id);
                        if (AllActivePlayers[i] != null)
                        {
                            AllActivePlayers[i].checkMarkImg.color = redColor;
                            AllActivePlayers[i].bidScore.color = Color.white;
                            AllActivePlayers[i].bidScore.text = "0/0";
                            AllActivePlayers[i].userName.text = gameState == CallBreak.States.GameState.WAITING_FOR_PLAYERS ? "Waiting..." : "Left";
                            Debug.Log("---Ixleria---" + AllActivePlayers[i].userName.text);
                            AllActivePlayers[i].score.text = "Score 0";
                            AllActivePlayers[i].gameObject.GetComponent<ImageLoader>().profileImage.sprite = defaultUserProfile;
                            // The seat is free again for the next JOIN_TABLE.
                            AllActivePlayers.RemoveAt(i);
                            // Clears every seat entry holding the leaver's id, so SetNewUserData's
                            // search for the first empty seat can reuse it.
                            EventManager.Instance.game_table_info.data.seats.ForEach(seat => { if (seat._id == EventManager.Instance.leaveTable.data._id) seat._id = null; });
                            break;
                        }
                    }
                }
            }

            // When the local user is the one leaving, this method only logs.
            if (EventManager.Instance.leaveTable.data._id == EventManager.Instance.signup.userData._id)
            {
                Debug.Log($"<color=red> {EventManager.Instance.leaveTable.data._id} </color>");
            }
        }

        /// <summary>
        /// Clears the header texts, resets this player's bid, hides the turn timer, and destroys
        /// every slot object together with its card objects. It then resets the scorecard and the
        /// board.
        /// </summary>
        public void RemovePlayerWhenDisconnect()
        {
            TotalBootValueText.text = "0";
            TableId.text = "0";
            RoundText.text = "Round 0/0";
            EnteryFee.text = "0";
            ThisPlayer.SelectedBid = 0;
            ThisPlayer.SetBidText(0);
            // Relies on HideTimer having a subscriber.
            HidePlayerTurntimer();
            for (int i = 0; i < AllavailablePlayers.Count; i++)
            {
                if (AllavailablePlayers[i] != null)
                {
                    AllavailablePlayers[i].checkMarkImg.color = redColor;
                    AllavailablePlayers[i].bidScore.color = Color.white;
                    Destroy(AllavailablePlayers[i].gameObject);
                }
                foreach (var item in AllavailablePlayers[i].CardsforPlayer)
                {
                    Destroy(item);
                }
            }
            FinishRound.Instance.ResetScorecardScreen();
            ResetBoard();
        }

        /// <summary>
        /// Empties this player's card list, then has BoardController and CardManager drop their
        /// cards.
        /// </summary>
        public void ResetBoard()
        {
            ThisPlayer.CardsforPlayer.Clear();
            BoardController.Instance.ResetBoardWhenReconnect();
            CardManager.Instance.ResetMyCardsWhenReconnect();
        }

        /// <summary>
        /// Zeroes the bids of occupied seats only.
        /// </summary>
        internal void ResetActivePlayerData()
        {
            for (int i = 0; i < AllActivePlayers.Count; i++)
            {
                AllActivePlayers[i].SelectedBid = 0;
                AllActivePlayers[i].SetBidText(0);
            }
        }

        public void OnClickShowRoundScore()
        {
            SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.ShowRoundScore());
        }

        public void SendLeaveRoomEvent()
        {
            SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.LeaveRoom());
        }

        public void OnClickExitGame()
        {
            // On iPhone, the loader is shown and OnClickExit is called by name through Invoke
            // after 0.5 s, so the loader is visible before exit; other platforms call it at once.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SocketConnection.Instance.loadingImg.SetActive(true);
                CallbackTarget.Instance.Invoke("OnClickExit", 0.5f);
            }
            else
            {
                CallbackTarget.Instance.OnClickExit();
            }
        }
    }
}
