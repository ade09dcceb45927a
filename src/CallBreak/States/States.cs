/*
 * Defines the four card suits, a two-way player role (Me or Opponent) and the game's phases.
 */
namespace CallBreak.States
{
    public enum CardSuit
    {
        Spade,
        Club,
        Heart,
        Diamond
    }


    public enum GameRole
    {
        Me, Opponent
    }


    public enum GameState
    {
        WAITING,
        BID_SELECTION,
        BOOT_COLLECTION,
        PLAYING,
        RECONNECTION,
        WAITING_FOR_PLAYERS,

        /// <summary>
        /// The blank line only groups members, and numbering carries on, so WAITING_FOR_PLAYERS is
        /// 5 and ROUND_TIMER_STARTED is 6.
        /// </summary>
        ROUND_TIMER_STARTED,
        ROUND_STARTED,
        BID_ROUND_STARTED,
        BID_ROUND_TIMER_STARTED,
        WINNER_DECLARED

    }
}
