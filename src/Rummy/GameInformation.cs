/*
 * Shows a read-only panel of the current table's settings. SetImformation copies values from a
 * server JSON object into the Text child named "inputfield" of each row, enables scrolling,
 * rewinds the list and then reveals the panel through OpenUi. The panel is shown and hidden by
 * scaling both itself and its parent between one and zero, not by deactivating it. The ScrollRect
 * is kept disabled while the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class GameInformation : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this to the most recently awoken instance, and other code reaches the panel
        /// through it.
        /// </summary>
        public static GameInformation Inst;

        public GameObject Move;
        public GameObject Extra;
        public GameObject MaxExtra;
        public GameObject TableName;
        public GameObject PrintedJokers;
        public GameObject Jokers;
        public GameObject GameId;
        public GameObject GameType;
        public GameObject PointValue;
        public GameObject Varient;
        public GameObject NumberOfDecks;
        public GameObject Drop;

        public GameObject GameInfoScrollView, GameInfoContent;
        private void Awake()
        {
            Inst = this;
            // Scrolling starts off and is turned on only while information is displayed.
            GameInfoScrollView.GetComponent<ScrollRect>().enabled = false;
        }
        internal void SetImformation(JSONObject data)
        {
            // The same point_value row is titled "Entry Fees" in cash mode and "Point Value"
            // otherwise; only the title changes, not the value source.
            if (GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
            {
                PointValue.transform.Find("titleText").GetComponent<Text>().text = "Entry Fees";
            }
            else
            {
                PointValue.transform.Find("titleText").GetComponent<Text>().text = "Point Value";
            }
            Settings.Inst.CloseSetting();
            // Each value is the field's JSON text with any leading or trailing characters found in
            // trim_char_arry stripped off.
            Move.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("move").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            Extra.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("extra").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            MaxExtra.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("max_extra").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            TableName.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("table_name").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameId.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("gid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameType.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("game_type").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            PointValue.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("point_value").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            Varient.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("variant").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            NumberOfDecks.transform.Find("inputfield").GetComponent<Text>().text = data.GetField("decks").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameInfoScrollView.GetComponent<ScrollRect>().enabled = true;
            // Resets the content's y to 0 while keeping x and z, so every opening starts at the
            // same scroll position instead of where the last view was left.
            GameInfoContent.GetComponent<RectTransform>().localPosition = new Vector3(GameInfoContent.GetComponent<RectTransform>().localPosition.x, 0, GameInfoContent.GetComponent<RectTransform>().localPosition.z);
            OpenUi(Vector3.one);
        }
        internal void OpenUi(Vector3 scale)
        {
            transform.parent.GetComponent<RectTransform>().localScale = scale;
            GetComponent<RectTransform>().localScale = scale;
            // Only a zero x scale counts as hidden; any other scale leaves the ScrollRect as it
            // is.
            if (scale.x == 0)
            {
                GameInfoScrollView.GetComponent<ScrollRect>().enabled = false;
            }
        }

        public void OnClickButton(string btnName)
        {
            // Every button plays the click sound; only "Close" has further handling, which
            // disables scrolling and collapses the panel to scale zero.
            RummySoundManager.Inst.OnClickBtnSound ();
            switch (btnName)
            {
                case "Close":
                    GameInfoScrollView.GetComponent<ScrollRect>().enabled = false;
                    OpenUi(Vector3.zero);
                    break;
            }
        }
    }
}
