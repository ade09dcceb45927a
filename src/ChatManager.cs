/*
 * Holds the quick-chat buttons, one per child object, and fills their labels from the list the
 * server returns. GetChatData sends a TCD request. Once EventManager has stored the reply in
 * getTCDData, SetChatData copies it into the buttons. The buttons' order in the hierarchy decides
 * which text each one shows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    public static ChatManager Instance;

    public List<ChatmsgText> allMsg = new List<ChatmsgText>();

    private void Awake()
    {
        MakeInstance();
    }
    private void MakeInstance()
    {
        // The first copy keeps Instance. A later copy destroys its game object, but this frame it
        // still rebuilds its own list.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        allMsg = new List<ChatmsgText>();
        GetChatText();
    }
    void GetChatText()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            allMsg.Add(transform.GetChild(i).GetComponent<ChatmsgText>());
        }

    }

    public void GetChatData()
    {
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Send_TCD());
    }

    public void SetChatData()
    {
        // Entry i goes to the i-th child, so the server list must not have more entries than there
        // are children.
        for (int i = 0; i < EventManager.Instance.getTCDData.data.Count; i++)
        {
            allMsg[i].MsgText.text = EventManager.Instance.getTCDData.data[i];
        }
    }

}
