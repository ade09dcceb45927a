/*
 * A button handler that sends the SEND_MUK event for the token index and kill flag set on this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Send2Event : MonoBehaviour
{
    #region Variables
    public int tokenIndex;
    public bool CanKill;
    #endregion Variables

    public void OnClickSendMukEvent()
    {
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SEND_MUK(tokenIndex, CanKill));
    }
}
