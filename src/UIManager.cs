/*
 * Drives the in-game UI as a singleton: it opens and closes menus and popups, toggles the music
 * and sound buttons, shows the table value and sends the player back to the dashboard. Whether a
 * menu or popup is open is read from the UI itself, either a child's scale or an Image's enabled
 * flag, rather than stored. Setting changes go to the server or to PlayerPrefs depending on game
 * type and socket state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    #region Variables

    public static UIManager Inst;          // instance

    [Header("Winner Screen")]
    public GameObject WinnerScreen;

    [Header("TimerCount")]
    public GameObject TimerCountScreen;

    [Header("Sound & Music")]
    public Image Soundbtn;
    public Image MusicBtn;
    Sprite OffBtn;
    Sprite Onbtn;

    [Header("Balance Value")]
    public Text BalanceValue;
    public Transform CashBalance;

    [Header("Partner Flag")]
    public GameObject PartnerFlag;
    public Text popupText;
    #endregion Variables

    private void Awake()
    {
        
        if (Inst == null) Inst = this;
        else Destroy(gameObject);

        // The off and on sprites are captured from the two buttons as placed in the scene, so this
        // must run before the next lines overwrite those sprites.
        OffBtn = Soundbtn.sprite;
        Onbtn = MusicBtn.sprite;

        MusicBtn.sprite = PlayerPrefs.GetInt("MUSIC") == 1 ? Onbtn : OffBtn;
        Soundbtn.sprite = PlayerPrefs.GetInt("SOUND") == 1 ? Onbtn : OffBtn;

        popupText.text = "Are you sure, you want to exit?";
    }

    #region Methods
    public void CountDownStart()
    {
        StartCoroutine(CountDown());
    }
    IEnumerator CountDown()
    {
        // Shows the countdown screen and starts its "yourTurn&GameStart" animation state.
        TimerCountScreen.SetActive(true);
        TimerCountScreen.GetComponent<Animator>().Play("yourTurn&GameStart");
        yield return new WaitForSeconds(1f);
    }

    // PopupMenu Manage
    public void ManageMenuPopup(GameObject Menu)
    {
        // Every button in GameManager.Allbuttons is locked first; only the closing branch unlocks
        // them, so they stay locked while the menu is open.
        for (int i = 0; i < GameManager.Inst.Allbuttons.Count; i++)
        {
            GameManager.Inst.Allbuttons[i].GetComponent<Button>().interactable = false;
        }
        // The scale of child 0 is the open flag: Vector3.one means open, so this branch closes the
        // menu; the Menu needs children 0, 1 and 2.
        if (Menu.transform.GetChild(0).localScale == Vector3.one)
        {
            Menu.transform.GetChild(0).localScale = Vector3.zero;
            for (int i = 0; i < GameManager.Inst.Allbuttons.Count; i++)
            {
                GameManager.Inst.Allbuttons[i].GetComponent<Button>().interactable = true;
            }
            iTween.ScaleTo(Menu.transform.GetChild(2).gameObject, iTween.Hash("x", 0,
                "y", 0, "z", 0, "time", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
            GameManager.Inst.IsMenuClosed = true;
        }
        else
        {
            GameManager.Inst.IsMenuClosed = false;
            iTween.ScaleTo(Menu.transform.GetChild(2).gameObject, iTween.Hash("x", 1,
                "y", 1, "z", 1, "time", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
            Menu.transform.GetChild(1).GetComponent<Button>().interactable = true;
            Menu.transform.GetChild(0).localScale = Vector3.one;
        }
    }

    // All popup manage
    public void ManageAllPopup(Transform Popup)
    {
        // The Image's enabled state doubles as the popup's open flag, and child 0 is the panel
        // that gets animated.
        if (Popup.GetComponent<Image>().enabled)
        {
            Popup.GetComponent<Image>().enabled = false;
            iTween.ScaleTo(Popup.GetChild(0).gameObject, iTween.Hash("x", 0,
                "y", 0, "z", 0, "time", 0.1f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            Popup.GetComponent<Image>().enabled = true;
            // Opening springs the panel to full size after a 0.2 second delay over 0.3 seconds,
            // while closing shrinks it at once in 0.1 seconds.
            iTween.ScaleTo(Popup.GetChild(0).gameObject, iTween.Hash("x", 1,
                "y", 1, "z", 1, "delay", 0.2f, "time", 0.3f, "easetype", iTween.EaseType.spring));
        }
    }

    // Redirect To dashboard
    public void RedirectTodashboard(Transform popup)
    {
        Debug.LogError("Popup Name => " + popup);
        LudoLoading.Inst.OpenLoadingScreen();
        popup.transform.localScale = Vector3.zero;
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SEND_LT_DATA());
        // On WebGL the loading image is shown and OnClickExit is called by name half a second
        // later; on other platforms it is called immediately.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Socket_Connection.Instance.loadingImg.SetActive(true);
            CallbackTarget.Instance.Invoke("OnClickExit", 0.5f);
        }
        else
        {
            CallbackTarget.Instance.OnClickExit();
        }
    }

    public void SetTableValue(string bootamount)
    {
        BalanceValue.text = bootamount.ToString();
    }

    public void MusicManage()
    {
        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            SendData("mu", "MUSIC", 1);        
            MusicBtn.sprite = Onbtn;
        }
        else
        {
            SendData("mu", "MUSIC", 0);
            MusicBtn.sprite = OffBtn;
        }
    }

    public void SoundManage()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            SendData("su", "SOUND", 1);
            Soundbtn.sprite = Onbtn;
        }
        else
        {
            SendData("su", "SOUND", 0);
            Soundbtn.sprite = OffBtn;
        }
    }

    /// <summary>
    /// An OFFLINELOCAL game with a running socket sends the setting to the server, and one whose
    /// socket is not running stores it only in PlayerPrefs. Any other game type always sends it,
    /// and the sending branches do not write PlayerPrefs here.
    /// </summary>
    private void SendData(string eventName, string PlayerPrefsName, int No)
    {
        if (GS.Inst.gameType == GS.GameType.OFFLINELOCAL)
        {
            if (Socket_Connection.Instance.socketState == Socket_Connection.SocketState.Running)
            {
                Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SendSettingEvent(eventName, No));
            }
            else
            {
                PlayerPrefs.SetInt(PlayerPrefsName, No);
            }

        }
        else
        {
            Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SendSettingEvent(eventName, No));
        }
    }

    #endregion Methods
}
