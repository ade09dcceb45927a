/*
 * Names the event kinds of the Call Break game, from heartbeat and sign-up through bidding, card
 * throws and round results to leaving.
 */
using UnityEngine;

namespace CallBreak
{
    public enum CallbreakEvents
    {
        /// <summary>
        /// No values are given, so members number from 0 in the order listed, and reordering them
        /// shifts every later value.
        /// </summary>
        HEARTBEAT,
        SIGNUP,
        GAME_TABLE_INFO,
        JOIN_TABLE,
        ROUND_TIMER_STARTED,
        COLLECT_BOOT_VALUE,
        SHOW_MY_CARDS,
        USER_BID_TURN_STARTED,
        USER_THROW_CARD_SHOW,
        USER_THROW_CARD,
        USER_BID,
        USER_TURN_STARTED,
        LEAVE_TABLE,
        REJOIN,
        WIN_OF_ROUND,
        WINNER_DECLARE,
        SHOW_SCORE_BOARD,
        TIME_OUT,
        POP_UP,
        TURN_MISSED,
        LEAVE_ROOM
    }
}
