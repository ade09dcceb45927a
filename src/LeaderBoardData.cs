using UnityEngine;
using UnityEngine.UI;
//This Class is seted for leader
public class LeaderBoardData : MonoBehaviour
{
    /// <summary>
    /// Holds the UI references for one leaderboard row and has no logic of its own.
    /// </summary>
    public Text UserNametxt, Ranktxt, UserRstxt;

    public Image Trophie;
    public Image UserDp;


    public Image Clubicon;
    public Text ClubIconTxt;


    public string ProfileURL;
}
