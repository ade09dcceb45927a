/// <summary>
/// Plain record of offline match player names, winner names by place, the winner count and the seat
/// limit.
/// </summary>
public class OfflineData
{
    public string FirstplayerName;
    public string SecondWinner = "";
    public string TwoplayerName;
    public string ThreeplayerName;
    public string FourplayerName;
    public string ThirdWinner = "";
    public string FourthWinner = "";
    public string FirstWinner;
    public int WinnerNumber;
    public int maxseat;
}
