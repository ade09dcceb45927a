/*
 * Shows a short text in a popup whose background is sized to fit the text, then hides it after two
 * seconds.
 */
using CallBreak.GamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.Playing
{
    public class SetMessageData : MonoBehaviour
    {
        public Text bidSelectionText;
        public Image msgBackGround;
        public GameObject msgPopup;

        public void SetMessageAndUi(string bid)
        {
            msgPopup.SetActive(true);
            bidSelectionText.text = bid;
            Debug.Log($"<color=yellow>{bid}  {bidSelectionText.preferredWidth} , {bidSelectionText.transform.GetComponent<RectTransform>().sizeDelta.y}</color>");
            // Width is the text's preferred width plus 40 units of padding; height is fixed at 45.
            msgBackGround.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(bidSelectionText.preferredWidth + 40f, 45*1);
               // Invoke goes by method name, so renaming CloseMessagePopup would silently leave
               // the popup open.
               Invoke("CloseMessagePopup", 2);
        }

        public void CloseMessagePopup()
        {
            msgPopup.SetActive(false);
        }
    }
}
