/*
 * Defines play modes, such as cash, practice, play with a friend or tournaments, and whether a
 * game is a tutorial or normal.
 */
using Rummy;

namespace Rummy
{
    public enum GameMode
    {
        NONE,
        CASH,
        PRACTICE,
        PLAYWITHFRIEND,
        TOURNAMENTS
    }

    public enum GameModeType
    {
        None,
        Tutorial,
        Normal
    }
}
