/*
 * Collects pan card details: number, holder name, state, a date from CalendarController and an
 * image path. It checks them when the verify button is pressed. Awake binds the inputs by scene
 * name and shows the "Stateinputtxt" placeholder instead of the dropdown label. OnStateSelect
 * later swaps the two and records the selected option's text. End-edit and begin-edit handlers
 * show or hide a field's red line and alert icon. VerifyPanCardBtn shows the same error popup
 * whether a required value is empty or the number fails its format check.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class VerificationPanCard : MonoBehaviour
    {
        public static VerificationPanCard Inst;

        public InputField PanCardNumber;
        public InputField PanCardName;
        /// <summary>
        /// Stays null until a dropdown choice is made; VerifyPanCardBtn treats null or empty as
        /// missing.
        /// </summary>
        public string stateString;
        /// <summary>
        /// VerifyPanCardBtn requires this to be non-empty; no method in this class assigns it.
        /// </summary>
        public string myFilePath;
        public Dropdown StateinputDropdown;
        private void Awake()
        {
            Inst = this;
            // GameObject.Find only locates active objects, so these input names must be active
            // when Awake runs.
            PanCardNumber = GameObject.Find("PanNumberinput").GetComponent<InputField>();
            PanCardName = GameObject.Find("PanCardHolderNameinput").GetComponent<InputField>();
            StateinputDropdown = GameObject.Find("StateinputDropdown").GetComponent<Dropdown>();

            GameObject.Find("Stateinputtxt").transform.localScale = Vector3.one;
            GameObject.Find("StateinputDropdown").transform.Find("Label").transform.localScale = Vector3.zero;
        }
        public void OnEditPanCardNumber()
        {

        }

        public void OnEditPanCardNumberEnd()
        {
            if (GlobalClass.IsValidPanCardNumer(PanCardNumber.text))
            {
                print("<Color><b>❤️ Is Valid PanCardNumer ❤️</b></Color>");
            }
            else
            {
                print("<Color=red><b>❤️ ♦︎ Is not Valid PanCardNumer ♦︎ ❤️</b></Color>");
                PanCardNumber.transform.Find("RedLine").transform.localScale = Vector3.one;
                PanCardNumber.transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }
        }

        public void OnStateSelect()
        {

            RummySoundManager.Inst.OnClickBtnSound();

            GameObject.Find("Stateinputtxt").transform.localScale = Vector3.zero;
            GameObject.Find("StateinputDropdown").transform.Find("Label").transform.localScale = Vector3.one;
            print("changeto " + StateinputDropdown.value);

            Debug.Log(StateinputDropdown.options[StateinputDropdown.value].text);

            // Dropdown.value is the index of the selected entry, so options[value].text is the
            // label the user picked.
            stateString = StateinputDropdown.options[StateinputDropdown.value].text;

        }


        public void MyPanCardUploaded(Sprite mypancard)
        {
            // Shown by scaling to one; OpenVerificationPanCard scales it back to zero and clears
            // the sprite.
            GameObject.Find("MyPanCardImage").transform.localScale = Vector3.one;
            GameObject.Find("MyPanCardImage").GetComponent<Image>().sprite = mypancard;
        }
        /// <summary>
        /// Shared begin-edit handler that takes the field as an argument. The field needs "RedLine"
        /// and "Icon_alert" children, because transform.Find returns null otherwise and the scale
        /// change throws.
        /// </summary>
        public void OnEdit(InputField myfield)
        {
            myfield.transform.Find("RedLine").transform.localScale = Vector3.zero;
            myfield.transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void VerifyPanCardBtn()
        {
            print("string.IsNullOrEmpty(stateString) " + string.IsNullOrEmpty(stateString));
            RummySoundManager.Inst.OnClickBtnSound();

            // The state, the calendar's target text, the holder name and the file path must all be
            // non-empty before the number's format is checked at all.
            if (!string.IsNullOrEmpty(stateString)
            && !string.IsNullOrEmpty(CalendarController.Inst._target.text) && !string.IsNullOrEmpty(PanCardName.text)  // Get User DOB
            && !string.IsNullOrEmpty(PanCardName.text) && !string.IsNullOrEmpty(myFilePath))
            {
                if (!GlobalClass.IsValidPanCardNumer(PanCardNumber.text))
                {

                    // A badly formatted number gives the same popup and button position as an
                    // empty field, then returns.
                    ErrorMessage.Inst.OpenErrorPopUp("Please Enter Valid Data !!", "Pan Card Verification");
                    ErrorMessage.Inst.ButtonPosition(1);
                    return;
                }
            }
            else
            {

                ErrorMessage.Inst.OpenErrorPopUp("Please Enter Valid Data !!", "Pan Card Verification");
                ErrorMessage.Inst.ButtonPosition(1);
            }

        }

        public void OnTakeFromCamera()
        {
            Debug.Log("OnTakeFromCamera");
            // Records "UploadPanCard" in GameManager.CameraOpenFrom; this method does nothing
            // else.
            GameManager.Inst.CameraOpenFrom = "UploadPanCard";
        }
        public void OpenVerificationPanCard()
        {
            print("<Color><b> OpenVerificationBank ❤️ </b></Color>");
            // The previous image is hidden and its sprite cleared before the panel becomes
            // visible, so a reopened panel shows no earlier upload.
            GameObject.Find("MyPanCardImage").transform.localScale = Vector3.zero;
            GameObject.Find("MyPanCardImage").GetComponent<Image>().sprite = null;
            transform.localScale = Vector3.one;
        }
        public void CloseVerificationPanCard()
        {
            transform.localScale = Vector3.zero;
        }
    }
}
