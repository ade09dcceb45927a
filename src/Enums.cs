/// <summary>
/// Declares five global enums for a board game: square kinds, four colours, turn phases, move
/// outcomes and whether a piece moves.
/// </summary>
public enum BoxType
{
    Simple,
    Star,
    Home,
    Destination,
    HomeAdventure
}
public enum COLOR
{
    red,
    green,
    blue,
    yellow
}
public enum GamePlay
{
    None,
    RollDice,
    PlayerMovement,
    PassTurn
}
public enum MovementProperty
{
    Simple,
    Kill,
    destination
}
public enum MovementType
{
    None,
    Move
}
