using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One seat panel: name, avatar, dice, auto button, turn counter and score. SeatIndex is the
/// server seat it shows; ChangeColor ties the panel to the board home of that seat, so tokens and
/// moves for the seat go to the same home.
/// </summary>
public class Players : MonoBehaviour
{
    public int SeatIndex;
    public string PlayerID;
    public string private_color;
    public bool LowRatio;

    public Text UserName;
    public Text Score;
    public IMGLoader PlayerProfile;
    public LudoHomeController PlayerHome;
    public GameObject Dice;
    public GameObject autobutton;
    public GameObject Arrow;
    public GameObject TurnCounterParent;

    [Header("Chat Bubble")]
    public GameObject MsgBox;
    public Text MsgText;

    /// <summary>
    /// Takes the home whose inspector number is SeatIndex, and paints the panel and the dice
    /// timer in that home's colour, or in private_color when a private table set one.
    /// </summary>
    internal void ChangeColor()
    {
        for (int i = 0; i < LudoBoardController.Inst.home_controller.Count; i++)
        {
            if (LudoBoardController.Inst.home_controller[i].name == SeatIndex)
            {
                PlayerHome = LudoBoardController.Inst.home_controller[i];
            }
        }

        COLOR color = PlayerHome.color;
        COLOR privateColor;
        if (Enum.TryParse(private_color, true, out privateColor))
        {
            color = privateColor;
        }

        if (color == COLOR.red)
        {
            GetComponent<Image>().sprite = GameManager.Inst.RedBG;
        }
        else if (color == COLOR.green)
        {
            GetComponent<Image>().sprite = GameManager.Inst.GreenBG;
        }
        else if (color == COLOR.blue)
        {
            GetComponent<Image>().sprite = GameManager.Inst.BlueBG;
        }
        else if (color == COLOR.yellow)
        {
            GetComponent<Image>().sprite = GameManager.Inst.YellowBG;
        }
        Dice.GetComponent<LudoDice>().PlayerSetColor(color);
    }

    /// <summary>
    /// Creates the seat's four tokens in its home and shows the home as taken.
    /// </summary>
    internal void GeneRatePlayer()
    {
        PlayerHome.SetGameModeAccordingToUserSelected();
        PlayerHome.UserLeftIcon.SetActive(false);
        PlayerHome.PlayerProfile.transform.localScale = Vector3.one;
        PlayerHome.GeneratePlayer(GameManager.Inst.PlayerPref);
    }

    /// <summary>
    /// The first count marks of the turn counter turn red; the rest stay green.
    /// </summary>
    internal void SetTurnCounter(int count)
    {
        for (int i = 0; i < TurnCounterParent.transform.childCount; i++)
        {
            TurnCounterParent.transform.GetChild(i).GetComponent<Image>().color = i < count ? Color.red : new Color(0, 1, 0.266f);
        }
    }

    internal void SetScore(int score)
    {
        Score.text = score.ToString();
    }

    /// <summary>
    /// Shows a chat message over the seat for three seconds.
    /// </summary>
    internal void Show_MSG(string msg)
    {
        MsgText.text = msg;
        MsgBox.SetActive(true);
        CancelInvoke("HideMSG");
        Invoke("HideMSG", 3f);
    }

    void HideMSG()
    {
        MsgBox.SetActive(false);
    }

    /// <summary>
    /// A coin flies from the seat to the middle of the board and is removed there.
    /// </summary>
    internal IEnumerator startBootCollectionAnimation()
    {
        GameObject coin = Instantiate(Socket_EventReceiver.Instance.coinPrefab, transform.position, Quaternion.identity);
        coin.transform.parent = LudoBoardController.Inst.transform;
        iTween.MoveTo(coin, iTween.Hash("position", LudoBoardController.Inst.transform.position, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.5f);
        Destroy(coin);
    }
}
