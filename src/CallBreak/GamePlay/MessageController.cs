using CallBreak.GamePlay;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.GamePlay
{
public class MessageController : MonoBehaviour
{

    public static MessageController Instance;

     internal string StartMessgaestring = "NEW GAME STARTS IN ";

    public Text StartMessage;
    public GameObject StartMessageBG;
    internal int TimetoWait;

    public TextMeshProUGUI LockedTablemsg;
    public GameObject LockedTableBG;


    /// <summary>
    /// The message popup object
       /// </summary>
    public GameObject MessagePopup;

    /// <summary>
    /// The popup text.
    /// </summary>
    public Text PopupText;

    /// <summary>
    /// The message notify background.
    /// </summary>
    public GameObject MessageNotifyBG;

    /// <summary>
    /// The message notifytext.
    /// </summary>
    public Text MessageNotifytext;



    /// <summary>
    /// The top message background.
    /// </summary>
    [Header("Top Msg Text")]
    public GameObject TopMessageBG;

    /// <summary>
    /// The top message text.
    /// </summary>
    public Text TopMsgText;

    /// <summary>
    /// The iam back popup.
    /// </summary>
    public GameObject IamBackPopup;



    /// <summary>
    /// The lock.
    /// </summary>
    private bool isLock = false;



    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // The first instance stays registered. A later duplicate destroys only this component, not
        // its GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(this);
        }
       
    }

    #region CenterToaster
    /// <summary>
    /// Starts the count down.
    /// </summary>
    internal void StartCountDown()
    {
        // Cancel any running countdown first, so that two repeating invokes never decrement
        // TimetoWait together.
        StopDecreaseCounter();
        string msg = StartMessgaestring + TimetoWait + " Seconds";
        ShowCenterMessage(msg);
        // The first tick runs at once and then every second. Each tick shows the current value
        // before decrementing it.
        InvokeRepeating(nameof(DecreaseCounter), 0, 1);
    }

    /// <summary>
    /// Decreases the counter.
    /// </summary>
    private void DecreaseCounter()
    {
        ShowCenterMessage(StartMessgaestring + TimetoWait + " Seconds");
        Debug.Log("TimetoWait" + TimetoWait);
        TimetoWait--;
        // The countdown stops itself when the value reaches zero. For example, TimetoWait 5 gives
        // five ticks.
        if (TimetoWait == 0)
        {
            HideCentermessage();
            StopDecreaseCounter();
        }
    }
    /// <summary>
    /// Stops the decrease counter.
    /// </summary>
    internal void StopDecreaseCounter()
    {
        Debug.Log("Stop Decreasing Timer");
        CancelInvoke(nameof(DecreaseCounter));
    }

    /// <summary>
    /// Shows the center message.
    /// </summary>
    /// <param name="message">Message.</param>
    internal void ShowCenterMessage(string message)
    {
        Debug.Log("ShowCenterMessage: \t " + message);
        StartMessageBG.SetActive(true);
        StartMessage.text = message;
    }

    /// <summary>
    /// Hides the centermessage.
    /// </summary>
    internal void HideCentermessage()
    {
        Debug.Log("HideCentermessage: \t");
        // Hiding also cancels the countdown, so that a pending tick cannot show the message again.
        StopDecreaseCounter();
        StartMessageBG.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Sets the tips.
    /// </summary>
    /// <param name="Tip">Tip.</param>
    internal void SetTips(string Tip)
    {
        // Periods become line breaks, and Trim drops the break left by a final period. For
        // example, "Table locked. Wait." becomes "Table locked\n Wait".
        Tip = Tip.Replace(".", "\n").Trim();
        Debug.Log("Tips >> " + Tip + "if" + (Tip != ""));
        // A tip that is empty after trimming, such as ".", hides the tip panel instead.
        if (!string.IsNullOrEmpty(Tip))
        {
            LockedTablemsg.text = Tip;
            LockedTableBG.SetActive(true);
            // While a tip is shown, the locked-table button is disabled and the leave-table popup
            // is closed. HideTips re-enables the button.
            GameController.Instance.lockedTableBtn.interactable = false;
            GameManager.Instance.CloseLeaveTablePopup();
        }
        else
        {

            HideTips();
        }

    }


    /// <summary>
    /// Hides the tips.
    /// </summary>
    internal void HideTips()
    {
        GameController.Instance.lockedTableBtn.interactable = true;
        LockedTableBG.SetActive(false);
    }

    #region NotificationAlert

    /// <summary>
    /// Shows the message popup.
    /// </summary>
    /// <param name="message">Message.</param>
    internal void ShowMessagePopup(string message)
    {
        MessagePopup.SetActive(true);
        PopupText.text = message;
    }

    /// <summary>
    /// Hides the message popup.
    /// </summary>
    internal void HideMsgPopup()
    {
        MessagePopup.SetActive(false);
    }

    /// <summary>
    /// Shows the message notification.
    /// </summary>
    /// <param name="message">Message.</param>
    internal void ShowMessageNotification(string message)
    {
        // While the toast is locked, a new message is dropped and the current toast stays as it
        // is.
        if(isLock)
        {
            Debug.Log("Toast is locked for lock in period");
            return;
        }

        Debug.Log("Show Message notification " + message);
        // An empty message hides the background but still sets the text and schedules the hide.
        if (message == "")
        {

            MessageNotifyBG.SetActive(false);
        }
        else
        {
            MessageNotifyBG.SetActive(true);
        }
        MessageNotifytext.text = message;

        // The toast hides 4 seconds later, unless it is locked when that timer fires.
        Invoke(nameof(HidemsgNotification), 4);
    }

    /// <summary>
    /// Hidemsgs the notification.
    /// </summary>
    internal void HidemsgNotification()
    {
        // If the toast is locked when the timer fires, the hide is skipped and no new one is
        // scheduled. The toast then stays until another show or hide call.
        if (isLock)
        {
            Debug.Log("Toast is locked for lock in period");
            return;
        }
        Debug.Log("HidemsgNotification");
        MessageNotifyBG.SetActive(false);
    }

    internal void LockToast(bool isLocked)
    {
        Debug.Log("Lock Toast :" + isLocked.ToString());
        this.isLock = isLocked;
    }
    #endregion


    #region ToastMsg
    /// <summary>
    /// Shows the top message.
    /// </summary>
    /// <param name="Msg">Message.</param>
    internal void ShowTopMessage(string Msg)
    {
        if (Msg == "")
        {

            TopMessageBG.SetActive(false);
        }
        else
        {
            TopMessageBG.SetActive(true);
        }
        TopMsgText.text = Msg;

        // The top message hides 2 seconds later. An empty message hides it at once.
        Invoke(nameof(HideTopMessagge), 2);
    }

    /// <summary>
    /// Hides the top messagge.
    /// </summary>
    internal void HideTopMessagge()
    {

        TopMessageBG.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Sets the iam backpopup.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    internal void SetIamBackpopup(bool value)
    {

        IamBackPopup.SetActive(value);
    }

    /// <summary>
    /// Hides all message.
    /// </summary>
    internal void HideAllMsg()
    {
        Debug.Log("HideAllMsg");
        HideMsgPopup();
        StopDecreaseCounter();
        // HideCentermessage also stops the counter and turns off the countdown background.
        HideCentermessage();
        SetIamBackpopup(false);
    }
}
}
