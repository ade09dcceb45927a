/*
 * Shows a general alert and a no-internet popup by switching their scale between zero and one,
 * rather than by activating objects. Inst is set to the latest instance in Awake. Closing the
 * alert resets its header to Alert, hides both popups and runs CallbackTarget's exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultPopup : MonoBehaviour
{
    public static DefaultPopup Inst;
    public Text MiddleText;
    public Text HeaderText;

    public Transform NoInternetpopup;

    void Awake()
    {
        Inst = this;
    }

    internal void setAlertText(string msg)
    {
        Debug.Log("SET TEXT:>>>>>>");
        MiddleText.text = msg;
        if (this.transform.localScale == Vector3.zero)
        {
            transform.localScale = Vector3.one;
        }
    }
    internal void SetHeader(string header)
    {
        HeaderText.text = header;
    }
    public void closepopup()
    {
        HeaderText.text = "Alert";
        if (this.transform.localScale == Vector3.one)
        {
            transform.localScale = Vector3.zero;
        }
        if (NoInternetpopup.localScale == Vector3.one)
        {
            NoInternetpopup.localScale = Vector3.zero;
        }
        CallbackTarget.Instance.OnClickExit();
    }

    /// <summary>
    /// Resets a mask panel: it hides the first child with zero scale, turns off the Image and shows
    /// the panel itself at full scale.
    /// </summary>
    public void BlackMaskPanelDefaultChange(GameObject panel){

        panel.transform.GetChild(0).transform.localScale = Vector3.zero;
        panel.GetComponent<Image>().enabled = false;
        panel.transform.localScale = Vector3.one;

    }

    public void Nointernetpopup(bool show)
    {
        if (show)
        {
            NoInternetpopup.GetComponent<Canvas>().enabled = false;
            NoInternetpopup.GetComponent<Canvas>().enabled = true;
            NoInternetpopup.localScale = Vector3.one;
        }
        else
        {
            NoInternetpopup.localScale = Vector3.zero;
        }
    }
}
