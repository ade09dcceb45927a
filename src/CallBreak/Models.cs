/*
 * Defines the data shapes of the card-table server messages. Each wrapper pairs an event name
 * string en with a payload, data or userData for SignUp. EventManager is a scene singleton with
 * one public field per wrapper. Field names act as the JSON keys, so renaming a field, odd
 * spellings included, stops it from being filled. These types only carry values and parse or check
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CallBreak
{
    public class EventManager : MonoBehaviour
    {
        /// <summary>
        /// The first EventManager to wake stays in Instance, and later ones remove themselves in
        /// Awake.
        /// </summary>
        public static EventManager Instance;

        /// <summary>
        /// Each field is public and holds whatever message instance was last assigned to it;
        /// nothing in this class fills them.
        /// </summary>
        public SignUp signup;

        public GAME_TABLE_INFO game_table_info;

        public JoinTable JoinTable;

        public RoundTimeStart roundTimeStart;

        public CollectBootValue collectBootValue;

        public ShowMyCards showMyCards;

        public UserBidTurnStart userBidTurnStart;

        public UserBid userBid;

        public Rejoin rejoin;

        public UserTurnStart userTurnStart;

        public UserThrowCardShow userThrowCardShow;

        public WinOfRound winOfRound;

        public WinnerDeclare winnerDeclare;

        public LeaveTable leaveTable;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // Destroy(this) removes only this component; its GameObject and other components
                // stay.
                Destroy(this);
            }
        }
    }

    [Serializable]
    public class SignUp
    {
        public string en;

        public SignUpDataCallBreak userData;
    }
    [Serializable]
    public class SignUpDataCallBreak
    {
        public int userId;

        public string userName;

        public int maxSeat;

        public int winning_amount;

        public int entry_fee;

        public int totalRound;

        public string profileURL;

        public string _id;
    }

    //GameTableInfo Models
    [Serializable]
    public class GAME_TABLE_INFO_Data
    {
        public string _id;

        public string tableId;

        public string tableState;

        /// <summary>
        /// Typed as object so the timer can hold whatever JSON value type arrives.
        /// </summary>
        public System.Object tableCurrentTimer;

        public int totalPlayers;

        public int maxSeat;

        public int currentRound;

        public List<Seat> seats;

        public string turnCardSequence;
    }
    [Serializable]
    public class Seat
    {
        public string _id;

        public int userId;

        public int seatIndex;

        public string userName;

        public string profileURL;
    }

    [Serializable]
    public class GAME_TABLE_INFO
    {
        public string en;

        public GAME_TABLE_INFO_Data data;
    }

    //End GameTableInfo

    [Serializable]
    public class JoinTableData
    {
        public int totalPlayers;

        public JoinTablePlayerDetails playerDetails;
    }
    [Serializable]
    public class JoinTablePlayerDetails
    {
        public int seatIndex;

        /// <summary>
        /// userId is a string here, while Seat, RejoinSeat and UserTurnStartData hold it as an int,
        /// so code matching players across messages must convert.
        /// </summary>
        public string userId;

        public string userName;

        public string profileURL;
    }

    [Serializable]
    public class JoinTable
    {
        public string en;

        public JoinTableData data;
    }

    [Serializable]
    public class RoundTimeStartData
    {
        public int timer;

        public int round;

        public string msg;
    }

    [Serializable]
    public class RoundTimeStart
    {
        public string en;

        public RoundTimeStartData data;

    }

    [Serializable]
    public class CollectBootValueData
    {
        /// <summary>
        /// Money values in these models (totalBootValue, entry_fee, winning_amount, potValue) are
        /// ints, while scores such as point and totalPoint are floats.
        /// </summary>
        public int totalBootValue;
    }
    [Serializable]
    public class CollectBootValue
    {
        public string en;

        public CollectBootValueData data;

    }

    [Serializable]
    public class ShowMyCardsData
    {
        /// <summary>
        /// Each card is a single string; nothing here splits it into rank and suit.
        /// </summary>
        public List<string> cards;

        public string dealer;

    }
    [Serializable]
    public class ShowMyCards
    {
        public string en;

        public ShowMyCardsData data;

    }


    [Serializable]
    public class UserBidTurnStartData
    {
        public int seatIndex;

        /// <summary>
        /// time is a float here, unlike the int timer of RoundTimeStartData.
        /// </summary>
        public float time;

        public string userId;
    }

    [Serializable]
    public class UserBidTurnStart
    {
        public string en;

        public UserBidTurnStartData data;
    }

    [Serializable]
    public class UserBidData
    {
        /// <summary>
        /// The bidding player is named twice, by the userId string and by seatIndex.
        /// </summary>
        public int bid;

        public string userId;

        public int seatIndex;

    }
    [Serializable]
    public class UserBid
    {
        public string en;

        public UserBidData data;

    }

    [Serializable]
    public class RejoinData
    {
        public RejoinRoundTableData roundTableData;

        /// <summary>
        /// One entry per player, carrying its hand (currentCards), bid, hands, bags, point and
        /// flags such as isLeft, isAuto and isTurn.
        /// </summary>
        public List<RejoinPlayer> players;

    }
    [Serializable]
    public class RejoinPlayer
    {
        public string userName;

        public string _id;

        public string userObjectId;

        public string userId;

        public int seatIndex;

        public int hands;

        public string profileURL;

        public int maxSeat;

        public int entry_fee;

        public bool isFirstTurn;

        public string socketId;

        public List<string> currentCards;

        public string userStatus;

        public int turnTimeOut;

        public int bid;

        public bool bidTurn;

        public int bags;

        public float point;

        public bool isLeft;

        public bool isAuto;

        public bool isTurn;

        public string utoken;
    }


    [Serializable]
    public class Rejoin
    {
        public string en;

        public RejoinData data;

    }

    [Serializable]
    public class RejoinRoundTableData
    {
        public string _id;

        public string tableId;

        public string tableState;

        public int totalPlayers;

        public int maxSeat;

        public int currentRound;

        public int totalHands;

        public List<Seat> seats;

        /// <summary>
        /// Card strings in the same form as ShowMyCardsData.cards.
        /// </summary>
        public List<string> turnCurrentCards;

        public string turnCardSequence;

        /// <summary>
        /// The elements are untyped objects, so each must be cast or re-read before use.
        /// </summary>
        public List<System.Object> hands;

        public int turnCount;

        public string dealerPlayer;

        public int handCount;

        public string currentTurn;

        /// <summary>
        /// Unlike the string currentTurn above, this nullable int can stay null, which is distinct
        /// from 0.
        /// </summary>
        public System.Nullable<int> CurrentTurn;

        public bool isTieRound;

        public int currentTieRound;

        public bool UserThrowCard;

        public string con_id;

        public int potValue;

        public int currentPlayerInTable;

        public string roundWinner;

        public int Timer;

        public int tt;
    }

    [Serializable]
    public class RejoinSeat
    {
        public string _id;

        public int userId;

        public int seatIndex;

        public string userName;

        public string profileURL;
    }

    [Serializable]
    public class UserTurnStartData
    {
        public int seatIndex;

        public int userId;

        public float time;

        public string cardSequence;
    }
    [Serializable]
    public class UserTurnStart
    {
        public string en;

        public UserTurnStartData data;
    }

    [Serializable]
    public class UserThrowCardShowData
    {
        public string card;

        public string userObjectId;

        public int seatIndex;

        public string cardSequence;

        /// <summary>
        /// turnTimeOut is a bool here but an int in RejoinPlayer.
        /// </summary>
        public bool turnTimeOut;
    }
    [Serializable]
    public class UserThrowCardShow
    {
        public string en;

        public UserThrowCardShowData data;

    }

    [Serializable]
    public class LeaveTableData
    {
        /// <summary>
        /// The leaving player is named three ways: _id, seatIndex and userId.
        /// </summary>
        public string _id;

        public int seatIndex;

        public int userId;

        public string msg;
    }

    [Serializable]
    public class LeaveTable
    {
        public string en;

        public LeaveTableData data;

    }

    [Serializable]
    public class WinOfRoundData
    {
        public int seatIndex;

        public int handCount;
    }

    [Serializable]
    public class WinOfRound
    {
        /// <summary>
        /// A round win carries only a seat index and a hand count.
        /// </summary>
        public string en;

        public WinOfRoundData data;
    }

    [Serializable]
    public class WinnerDeclareData
    {
        /// <summary>
        /// Each history entry has a title, a timer, score rows per player and the winners list.
        /// </summary>
        public List<RejoinHistory> history;
    }
    [Serializable]
    public class RejoinHistory
    {
        public string title;

        public int timer;

        public List<WinnerDeclareRoundScore> roundScore;

        public List<WinnerDeclareWinner> winner;

        public bool finalRoundWinner;
    }


    [Serializable]
    public class WinnerDeclare
    {
        public string en;

        public WinnerDeclareData data;
    }

    /// <summary>
    /// One row per player, with totalPoint and roundPoint as floats.
    /// </summary>
    [Serializable]
    public class WinnerDeclareRoundScore
    {
        public string userName;

        public string userObjectId;

        public int seatIndex;

        public bool isLeft;

        public string profileURL;

        public float totalPoint;

        public float roundPoint;
    }

    [Serializable]
    public class WinnerDeclareWinner
    {
        public string userName;

        public string userObjectId;

        public int seatIndex;

        public bool isLeft;

        public float totalPoint;

        /// <summary>
        /// This field reads the key roundPoin, not roundPoint as in WinnerDeclareRoundScore.
        /// </summary>
        public float roundPoin;
    }



}
