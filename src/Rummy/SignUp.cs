/*
 * Runs a sign-up form with email, password and an optional referral code. It uses the same
 * two-field show/hide password scheme and per-frame copy into _passwordSave as the sign-in form.
 * Awake finds the referral field, its prompt image and the password tooltip by scene name. Opening
 * the screen clears the inputs and alert marks, hides the referral field behind its prompt and
 * hides the sign-in panel. An invalid password on end edit also opens a tooltip that closes itself
 * after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class SignUp : MonoBehaviour
    {
        public static SignUp Inst;

        [Header("InputField")]
        public InputField EnterEmailAddress;
        public InputField Password;
        public InputField ReferCode;

        [Header("ToolsTipsPopUp")]
        public GameObject ToolTipsPopUp;
        public GameObject RefertxtImage;

        [Header("Password")]
        public bool isShow;
        public string _passwordSave;
        public InputField ShowPasswordField;
        public InputField DontShowMyPasswordField;

        private void Awake()
        {
            Inst = this;
            // Assignments in Awake replace any Inspector references. GameObject.Find only returns
            // active objects, so "ReferCode", "IhaveReferCode" and "ToolTipsPopUp" must be active
            // when this runs, even if they are later hidden by scale.
            ReferCode = GameObject.Find("ReferCode").GetComponent<InputField>();
            RefertxtImage = GameObject.Find("IhaveReferCode");
            ToolTipsPopUp = GameObject.Find("ToolTipsPopUp");
        }
        private void Update()
        {
            // isShow true reads the masked field and false reads the plain one, so _passwordSave
            // follows the visible field every frame.
            if (isShow)
            {
                _passwordSave = DontShowMyPasswordField.text;
            }
            else
            {
                _passwordSave = ShowPasswordField.text;
            }
        }

        public void OpenSignUpScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            transform.localScale = Vector3.one;
            // The referral field stays hidden and its prompt image stays visible until
            // OpenReferCodeField swaps them.
            ReferCode.transform.localScale = Vector3.zero;



            RefertxtImage.transform.localScale = Vector3.one;
            SignIn.Inst.transform.localScale = Vector3.zero;
            ShowPasswordField.text = "";
            DontShowMyPasswordField.text = "";
            _passwordSave = "";
            EnterEmailAddress.transform.Find("RedLine").transform.localScale = Vector3.zero;
            EnterEmailAddress.transform.Find("Icon_alert").transform.localScale = Vector3.zero;

            Password.transform.Find("RedLine").transform.localScale = Vector3.zero;
            Password.transform.Find("Icon_alert").transform.localScale = Vector3.zero;

            Password.text = "";
            EnterEmailAddress.text = "";
            ShowPasswordField.text = "";
            DontShowMyPasswordField.text = "";

        }
        public void CloseSignUp()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            transform.localScale = Vector3.zero;
        }
        public void OpenToolTips()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            ToolTipsPopUp.transform.localScale = Vector3.one;
            // Invoke schedules a close five seconds later and does not cancel earlier calls.
            // Opening at t=0 and again at t=4 hides the tooltip at t=5, only one second after the
            // second open.
            Invoke(nameof(CloseToolTips), 5.0f);
        }
        public void CloseToolTips()
        {
            ToolTipsPopUp.transform.localScale = Vector3.zero;
        }
        public void OpenReferCodeField()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            ReferCode.transform.localScale = Vector3.one;
            RefertxtImage.transform.localScale = Vector3.zero;
        }

        public void UpdatePassword()
        {
            // Finds the container by name on each call; a missing or inactive "SignUpPassword"
            // gives null and this line throws.
            GameObject.Find("SignUpPassword").transform.Find("RedLine").transform.localScale = Vector3.zero;
            GameObject.Find("SignUpPassword").transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void UpdatePasswordEnd()              // End Edit
        {
            if (GlobalClass.IsValidPass(_passwordSave))
            {
                print("<color><b> ♥♦ Valid Password ♦♥ </b></color>");
            }
            else
            {
                print("<Color=red><b> ♥ InValid Password ♥ </b></Color>");
                GameObject.Find("SignUpPassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                GameObject.Find("SignUpPassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
                // Besides the alert marks, an invalid password also opens the tooltip, which
                // starts its own five-second close.
                OpenToolTips();
            }
        }

        public void ShowMeMyPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // isShow true means the masked field is showing. Both fields get _passwordSave before
            // their scales swap, so the newly shown field holds the typed password.
            if (isShow)
            {
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                isShow = false;
                ShowPasswordField.text = _passwordSave;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");


                DontShowMyPasswordField.text = _passwordSave;

                ShowPasswordField.transform.localScale = Vector3.one;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");

                DontShowMyPasswordField.transform.localScale = Vector3.zero;
            }
            else
            {

                print("<Color=red><b> ♥ ShowMeMyPassword not ♥ </b></Color>");
                isShow = true;
                ShowPasswordField.text = _passwordSave;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField.text = _passwordSave;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");


                ShowPasswordField.transform.localScale = Vector3.zero;
                DontShowMyPasswordField.transform.localScale = Vector3.one;

            }
        }
        public void OnUpdateEmailIdEnd()
        {
            // Only an email is accepted here; no mobile-number check is made.
            if (GlobalClass.IsValidEmail(EnterEmailAddress.text))
            {
                print("<Color><b> Enter is Valid Email Address </b></Color>");
            }
            else
            {
                print("<Color=red><b> Enter is not Valid Email Address </b></Color>");
                EnterEmailAddress.transform.Find("RedLine").transform.localScale = Vector3.one;
                EnterEmailAddress.transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }
        }

        public void SignUpButton()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            string referalcode = ReferCode.text;
            // The referral code is stored on GameManager before validation, so it is kept even
            // when the popup rejects the form. It is empty if the field was never filled.
            GameManager.Inst.ReferCode = referalcode;

            // Both the email and _passwordSave must pass; the popup reuses the "SignIn" title
            // string.
            if (!GlobalClass.IsValidEmail(EnterEmailAddress.text) || !GlobalClass.IsValidPass(_passwordSave))
            {
                ErrorMessage.Inst.OpenErrorPopUp("Please Enter Valid Data", "SignIn");
                return;
            }
        }
    }
}
