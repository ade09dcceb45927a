/*
 * Names ten sound cues, such as button clicks, turn changes, card throws, the last ten seconds and
 * winning.
 */
namespace CallBreak.SoundType
{
    public enum SoundState
    {
        ButtonClick, 
        UserTurn,
        BootCollection,
        ThrowCard,
        LastTenSecond,
        ShowMyCards,
        HathComing,
        LoseSound,
        TurnOpponent,
        Winner
    }
}
