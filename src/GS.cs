global using GameMode = GS.GameMode;
global using Mode = GS.GameMode;

/// <summary>
/// Ludo's global state for the session: this user, the table, and the turn flags the socket
/// handlers share. A plain object, so it exists before any scene object wakes.
/// </summary>
public class GS
{
    public static GS Inst = new GS();

    /// <summary>
    /// The board rules, under every name the code compares with: classic, online and only-kill
    /// all mean the 57-step board, value 0. Team play would be any other value.
    /// </summary>
    public enum GameMode { CLASSIC, Classic = CLASSIC, Online = CLASSIC, ONLY_KILL = CLASSIC }
    public static class GAME_MODE { public const GameMode ONLY_KILL = GameMode.ONLY_KILL; }

    public enum GameType { NORMAL, OFFLINELOCAL }

    public enum GameTableType { FOUR_PLAYERS, Private }
    public static class GAME_TABLE_TYPE { public const GameTableType FOUR_PLAYERS = GameTableType.FOUR_PLAYERS; }

    public UserData userinfo = new UserData();
    public GameData gameinfo = new GameData();
    public BootData bootData = new BootData();

    public GameMode gameMode;
    public GameType gameType;
    public GameTableType gameTableType;

    public int MaxPlayer;
    public bool isCanRejoin;
    public bool UserTurn;
    public bool Partner_Left;
    public bool IsThirdSix;
    public int LastTurn;

    /// <summary>
    /// Seconds the play-again button stays on the result screen when no rematch is offered.
    /// </summary>
    public float HPB_NRT = 3f;

    /// <summary>
    /// The partner sits opposite: seat 0 with 2, seat 1 with 3.
    /// </summary>
    public int PartnerIndex()
    {
        return (userinfo.Player_Seat + 2) % 4;
    }

    /// <summary>
    /// True when the seat is this user's partner in team play.
    /// </summary>
    public bool IsPartnerMatchMaking(int seatIndex)
    {
        return gameMode != GameMode.CLASSIC && seatIndex == PartnerIndex();
    }
}
