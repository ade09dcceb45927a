/*
 * Fills a rematch chat bubble with a seat label and message, widening its background to the
 * message's preferred width plus 20 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class RematchMessage : MonoBehaviour
{
    public Text userSeatIndex;
    public Text userMsg;
    public Image magBG;

    public void SetMessageData(string seatIndex, string msg)
    {
        userSeatIndex.text = seatIndex;
        userMsg.text = msg;
        magBG.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(userMsg.preferredWidth + 20, userMsg.transform.GetComponent<RectTransform>().sizeDelta.y);
    }
}
