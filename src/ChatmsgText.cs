/*
 * Each quick-chat button caches its first child's Text on Awake and, when clicked, sends that text
 * to the server as a COT message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatmsgText : MonoBehaviour
{
    internal Text MsgText;

    private void Awake()
    {
        GetText();
    }
    void GetText()
    {
        MsgText = transform.GetChild(0).GetComponent<Text>();
        GetComponent<Button>().onClick.AddListener(delegate { OnClickBtn(); });
    }
    public void OnClickBtn()
    {
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Send_COT(MsgText.text));
    }

}
