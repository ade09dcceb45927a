namespace CallBreak.States
{
    /// <summary>
    /// Card ranks with the value each one plays at: Two is 2 and Ace is 14, the highest.
    /// </summary>
    public enum CardNumber
    {
        Two = 2,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King,
        Ace
    }
}
