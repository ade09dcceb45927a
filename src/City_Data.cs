/*
 * Plain holders for game and table identifiers, boot entries and win amounts. GameData's
 * constructor starts the string IDs as empty strings and the lists as empty lists. The exceptions
 * are CofflineID and AofflineID, which the constructor does not set and so stay null until
 * assigned. The four win-amount lists are internal, so code outside the assembly cannot reach
 * them. They are split by player count, with 2, 2 versus 2, 3 and 4 kept apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    public string gameId;
    public string tabelId;
    public string modeId;
    public string gameTypeId;

    public string classicID;
    public string AdvantureID;

    public string CcashGameID;
    public string CpracticeID;
    public string CtournamentID;
    public string CplayeWithFrndsID;
    public string CofflineID;

    public string AcashGameID;
    public string ApracticeID;
    public string AtournamentID;
    public string AplayeWithFrndsID;
    public string AofflineID;
    public string playWithFrndsCashId;
    public string playWithFrndsCoinsId;

    /// <summary>
    /// Starts empty, so code that reads it must handle a list with no entries.
    /// </summary>
    public List<BootData> bootInfo;
    internal List<WinData> WinAmountInfo2Players;
    internal List<WinData> WinAmountInfo2VS2Players;
    internal List<WinData>WinAmountInfo3Players;
    internal List<WinData>WinAmountInfo4Players;
    public GameData()
    {
        gameId = "";
        tabelId = "";
        modeId = "";

        classicID = "";
        AdvantureID = "";

        CcashGameID = "";
        CpracticeID = "";
        CtournamentID = "";
        CplayeWithFrndsID = "";

        AcashGameID = "";
        ApracticeID = "";
        AtournamentID = "";
        AplayeWithFrndsID = "";

        gameTypeId = "";
        playWithFrndsCashId = "";
        playWithFrndsCoinsId = "";

        bootInfo = new List<BootData>();
        WinAmountInfo2Players = new List<WinData>();
        WinAmountInfo2VS2Players = new List<WinData>();
        WinAmountInfo3Players = new List<WinData>();
        WinAmountInfo4Players = new List<WinData>();
    }
}
/// <summary>
/// Pairs a boot value with its ID string; a new instance holds 0 and an empty string.
/// </summary>
public class BootData
{
    public int bootValue;
    public string bootID;
    public BootData()
    {
        bootValue = 0;
        bootID = "";
    }
}
/// <summary>
/// One win amount per entry, stored as a float that starts at 0.
/// </summary>
public class WinData
{
    public float WinAmount;
    public WinData()
    {
        WinAmount = 0f;
    }
}
