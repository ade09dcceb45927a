// Rummy's message popup: a title, a message and its buttons, shown over the screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// The popup that tells the user what went wrong. It is shown and hidden by its own scale,
    /// which other screens also set to zero to clear it.
    /// </summary>
    public class ErrorMessage : MonoBehaviour
    {
        public static ErrorMessage Inst;

        public Text TitleText;
        public Text MessageText;
        /// <summary>The popup's buttons, the OK button first.</summary>
        public List<GameObject> Buttons = new List<GameObject>();

        void Awake()
        {
            Inst = this;
        }

        internal void OpenErrorPopUp(string msg, string title)
        {
            TitleText.text = title;
            MessageText.text = msg;
            transform.localScale = Vector3.one;
        }

        /// <summary>Opens the popup with the "msg" and "title" of a message.</summary>
        internal void OpenErrorPopUpJsonData(JSONObject data)
        {
            OpenErrorPopUp(data.GetField("msg").ToString().Trim('"'), data.GetField("title").ToString().Trim('"'));
        }

        /// <summary>Shows the first count buttons and hides the others; 1 leaves only OK.</summary>
        internal void ButtonPosition(int count)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].transform.localScale = i < count ? Vector3.one : Vector3.zero;
            }
        }

        /// <summary>The OK button.</summary>
        public void CloseErrorPopUp()
        {
            transform.localScale = Vector3.zero;
        }
    }
}
