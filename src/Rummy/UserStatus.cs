/*
 * Tracks a player's status at the table, from playing to dropping, watching, finishing, declaring
 * or standing up.
 */
namespace Rummy
{
    public enum UserStatus
    {
        None,
        Playing,
        Drop,
        Watching,
        Finish,
        Declare,
        StandUp
    }
}
