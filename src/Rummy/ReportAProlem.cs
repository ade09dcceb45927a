/*
 * Drives the report-a-problem form. SetReport fills the form from server data and opens it, the
 * dropdown handler tracks whether an issue is chosen, and the Submit button sends the category and
 * comment through SocketHendler. The scale of the select-issue prompt is the state shared between
 * these handlers. Start must have looked up the scene objects by name before SetReport runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class ReportAProlem : MonoBehaviour
    {
        public static ReportAProlem Inst;
        public GameObject TableName, GameId, IssueCategoryDropdown, CommentsInputField;
        public InputField commentInput;
        public GameObject SelectIssueTxt;


        public Dropdown _dropDown;

        void Awake()
        {
            // Each new instance overwrites Inst, so the last one awakened wins.
            Inst = this;
        }

        void Start()
        {
            // Objects are found by their scene names, so renaming one in the scene leaves its
            // field null and later calls throw.
            TableName = GameObject.Find("ReportTableName");
            GameId = GameObject.Find("ReportGameId");
            IssueCategoryDropdown = GameObject.Find("IssueCategoryDropdown");
            CommentsInputField = GameObject.Find("CommentsInputField");
            SelectIssueTxt = GameObject.Find("SelectIssueTxt");
            _dropDown = IssueCategoryDropdown.GetComponent<Dropdown>();
            commentInput = CommentsInputField.GetComponent<InputField>();
        }
        internal void ShowSelectIssueTxt(Vector3 scale)
        {
            SelectIssueTxt.GetComponent<RectTransform>().localScale = scale;
        }
        /// <summary>
        /// Closes the settings panel first, then shows the table name and game id with their JSON
        /// quotes trimmed. The category array goes into the dropdown behind an empty first option,
        /// so value 0 means nothing is chosen; for example, categories Payment and Gameplay become
        /// the options "", Payment and Gameplay. The comment box is cleared and the prompt is shown
        /// before the form opens.
        /// </summary>
        internal void SetReport(JSONObject data)
        {
            Settings.Inst.CloseSetting();
            TableName.transform.Find("Inputfield").GetComponent<Text>().text = data.GetField("table_name").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            GameId.transform.Find("Inputfield").GetComponent<Text>().text = data.GetField("gid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            JSONObject _jsonCategory = new JSONObject(JSONObject.Type.ARRAY);
            _jsonCategory = data.GetField("category");
            List<string> _category = new List<string>();
            for (int _i = 0; _i < _jsonCategory.Count; _i++)
            {
                _category.Add(_jsonCategory[_i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            }
            _dropDown.options.Clear();
            commentInput.text = "";
            _category.Insert(0, "");
            _dropDown.AddOptions(_category);
            _dropDown.value = 0;
            ShowSelectIssueTxt(Vector3.one);
            OpenUi(Vector3.one);
        }
        /// <summary>
        /// Choosing a real category (past the empty first entry) hides the prompt, and its zero
        /// scale is what Submit reads as a chosen issue.
        /// </summary>
        public void OnValueChangeOfCategory()
        {
            ShowSelectIssueTxt(_dropDown.value > 0 ? Vector3.zero : Vector3.one);
        }
        public void OnClickButton(string btnName)
        {
            RummySoundManager.Inst.OnClickBtnSound();
            switch (btnName)
            {
                case "Submit":
                    // Sending needs both a hidden prompt and a non-empty comment. The option's
                    // text is sent, not its index.
                    if (SelectIssueTxt.GetComponent<RectTransform>().localScale.x <= 0 && commentInput.text != "")
                    {
                        string _state = _dropDown.options[_dropDown.value].text;
                        string _msg = commentInput.text;


                        SocketHendler.Inst.SendData(SocketEventManager.Inst.RAP(_state, _msg));
                        OpenUi(Vector3.zero);
                    }
                    else
                    {
                        string _title = "";
                        // A missing category is reported ahead of a missing comment, so the first
                        // two branches give the same message and the feedback hint appears only
                        // once a category is picked.
                        if (SelectIssueTxt.GetComponent<RectTransform>().localScale.x >= 1 && commentInput.text == "")
                        {
                            _title = "Please select Issue type";
                        }
                        else if (SelectIssueTxt.GetComponent<RectTransform>().localScale.x >= 1)
                        {
                            _title = "Please select Issue type";
                        }
                        else if (commentInput.text == "")
                        {
                            _title = "Please add feedback";
                        }

                        // The error popup takes a JSON object with msg and title fields.
                        JSONObject _obj = new JSONObject();
                        _obj.AddField("msg", _title);
                        _obj.AddField("title", "Report A Problem");

                        ErrorMessage.Inst.OpenErrorPopUpJsonData(_obj);
                    }
                    break;
                case "Close":
                    OpenUi(Vector3.zero);
                    break;
            }
        }
        internal void OpenUi(Vector3 scale)
        {
            // Scales both the parent and this panel, so opening and closing show or hide the whole
            // overlay together.
            transform.parent.GetComponent<RectTransform>().localScale = scale;
            GetComponent<RectTransform>().localScale = scale;
        }
    }
}
