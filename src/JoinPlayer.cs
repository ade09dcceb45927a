/*
 * Displays a joined player's number, name and win amount by copying them into three Text fields
 * set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinPlayer : MonoBehaviour
{
    #region Variable
    [Header("User Data")]
    public Text userID;
    public Text userName;
    public Text userWinAmmount;
    #endregion Variable

    public void UpdateUserData(int id, string name,string winAmmount)
    {
        userID.text = id.ToString();
        userName.text = name;
        userWinAmmount.text = winAmmount;
    }
}
