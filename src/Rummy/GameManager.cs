// Rummy's game manager: holds the player's profile, the table and its state across the lobby and table scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rummy
{
    /// <summary>
    /// Holds the player's profile, the joined table and its state. The socket handlers fill it and
    /// the table code reads it. It is kept across scene loads, since the lobby fills it before the
    /// table scene "Rummy" is loaded; a second copy in a later scene removes itself.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Inst;

        internal UserData _userProfile = new UserData();
        internal TableInfo _tableInfo = new TableInfo();
        internal GameModeType _gameMode = GameModeType.None;
        internal Sprite MyProfielPic;

        /// <summary>
        /// The table state from the server's "tst": "", "RoundTimerStarted", "StartDealingCard",
        /// "CardsDealt", "RoundStarted", "Finished", "roundWinnerDeclared" or "winnerDeclared".
        /// </summary>
        internal string _tableStatus = "";
        /// <summary>"newgame" or "newround": what the next round of this table is.</summary>
        internal string RoundStatus = "newgame";
        internal string PlayingTableRound = "1";
        internal string numberOfDeals = "";
        internal int poolRummyPoint;

        internal int MaximumSeatOnTable;
        internal int AvailablePlayer;
        /// <summary>Fewest players a round can start with.</summary>
        public int minSeatOnTable = 2;

        /// <summary>Turn and declare lengths in seconds, which the seat timers run against.</summary>
        public float UserTurnTimer = 30f;
        public float UserDeclareTimer = 30f;

        /// <summary>Latency band bounds in milliseconds: strong, medium, weak, weak, then no network.</summary>
        public int[] PONG_TIMEINTERVAL = { 0, 100, 300, 600, 1000 };

        /// <summary>When true, the hand shows each group's type label as well as the score.</summary>
        public bool canShowHint = true;
        internal bool canSortBtnVisible = true;
        internal bool canPickFirstCard;
        internal bool isDealTieBreaker;
        internal bool isFromRejoin;
        internal bool IsExitFromPlaying;
        internal bool isUnderMaintenance;

        internal int IsPrivateTable;
        internal string TableCreater = "";

        /// <summary>The whole table message ({en, data}) the table scene is built from on a rejoin.</summary>
        internal JSONObject GetTableInfo;
        /// <summary>One entry of the table's "pi" per seat; an empty object marks an empty seat.</summary>
        internal List<JSONObject> allUserOnTableData = new List<JSONObject>();
        /// <summary>Table messages that came before the table was up, replayed by PlayerController.Start.</summary>
        internal List<JSONObject> RemainingEventList = new List<JSONObject>();
        /// <summary>Set when the table scene has seated the players; until then table messages are queued.</summary>
        internal bool isSitOnTable;

        internal string CameraOpenFrom = "";
        internal string ReferCode = "";

        void Awake()
        {
            if (Inst == null)
            {
                Inst = this;
                DontDestroyOnLoad(gameObject);
                // The player is the one the native app names in the player data.
                _userProfile.UserId = CallbackTarget.Instance.signUpData.user_id;
                _userProfile.UserName = CallbackTarget.Instance.signUpData.user_name;
                _userProfile.UserProfilePicture = CallbackTarget.Instance.signUpData.user_avatar;
            }
            else if (Inst != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// True once the table scene is up and has seated the players, so table messages can be
        /// handled at once.
        /// </summary>
        internal bool IsTableUp()
        {
            return isSitOnTable && PlayerController.Inst != null;
        }

        /// <summary>
        /// Money as the table shows it (ITLIONGC.format): past three digits cut to one decimal of
        /// thousands, lakhs or crores, with its unit: 12345 gives "12.3K".
        /// </summary>
        internal string GetFormatedValue(double value)
        {
            return ITLIONGC.Inst.format(value);
        }

        /// <summary>
        /// Called as the table scene starts: takes the variant ("Point", "Pool", "Deal", "Raise" or
        /// "Classic") from the player data's game_mode, keeps the mode chosen in the lobby and
        /// only when none was chosen takes it from play_with_friend (a friend's table, else cash),
        /// puts up the art of the variant and marks the table as up, so later messages are no
        /// longer queued.
        /// </summary>
        internal void SetAndShowSitOnTable()
        {
            SignUpData player = CallbackTarget.Instance.signUpData;
            GameModeManager.Inst.SetGameMode(player.game_mode);
            if (GlobalClass.Inst.gameMode == GameMode.NONE)
            {
                GlobalClass.Inst.gameMode = player.play_with_friend == "Yes" ? GameMode.PLAYWITHFRIEND : GameMode.CASH;
            }
            GameModeManager.Inst.CheckGameModeandSetUI();
            isSitOnTable = true;
        }

        /// <summary>
        /// Takes the seats from the table data's "pi": my seat index (-1 when I am not seated), the
        /// seat count, the number of seated players, and each seat's data for seating.
        /// </summary>
        internal void SetMySeatIndex(JSONObject data)
        {
            JSONObject seats = data.GetField("pi");
            allUserOnTableData.Clear();
            _userProfile.UserSeatIndex = -1;
            AvailablePlayer = 0;
            for (int i = 0; i < seats.Count; i++)
            {
                allUserOnTableData.Add(seats[i]);
                if (seats[i].Count > 0)
                {
                    AvailablePlayer++;
                    string uid = seats[i].GetField("uid").ToString().Trim('"');
                    if (uid.Equals(_userProfile.UserId))
                    {
                        _userProfile.UserSeatIndex = int.Parse(seats[i].GetField("si").ToString().Trim('"'));
                    }
                }
            }
            MaximumSeatOnTable = seats.Count;
        }

        /// <summary>
        /// Clears the table for the next round: the hand, the groups, the open, wild and finish
        /// cards, the discard history and the playing buttons. Sorting is allowed again.
        /// </summary>
        internal void ResetPlayingForNewRound()
        {
            CardManager.Inst.ResetCardForNewGame();
            PlayerController.Inst.card_group_list = new List<List<CardController>>();
            PlayingUI.Inst.ResetUiForNewRound();
            canSortBtnVisible = true;
            canPickFirstCard = false;
        }

        /// <summary>
        /// Clears the table and the seat data before it is rebuilt from a table message.
        /// </summary>
        internal void ResetPlaying()
        {
            ResetPlayingForNewRound();
            allUserOnTableData.Clear();
            isDealTieBreaker = false;
        }
    }
}
