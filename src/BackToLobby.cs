/*
 * Shows the back-to-lobby popup with a given message and hides the winning panel; Instance is
 * whichever copy ran Awake last.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToLobby : MonoBehaviour
{
    public static BackToLobby Instance;


    public GameObject winningPanel;
    public GameObject backtolobbyPopup;
    public Text msgText;


    private void Awake()
    {
        Instance = this;
    }



    public void OpenExitPopup(string msg)
    {
        msgText.text = msg;
        winningPanel.SetActive(false);
        backtolobbyPopup.SetActive(true);

    }
}
