/*
 * Handles the create and confirm password entries of the reset screen. Each entry has a pair of
 * InputFields, and only one of the pair is shown, by scale, at a time. Each frame, Update copies
 * the text of the field currently shown into that entry's saved password. A toggle copies the
 * saved text into both fields before swapping which one is visible. Validation uses
 * GlobalClass.IsValidPass and shows a red line and an alert icon under the scene objects named
 * CreatePassword or ConfirmPassword; the Update methods without "End" hide them again.
 * CheckPasswordMatch checks both entries and compares them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class ResetPassword : MonoBehaviour
    {
        public static ResetPassword Inst;

        [Header("CreatePassword")]
        public bool isShow_Create;
        /// <summary>
        /// Kept equal to the text of whichever create field is visible; Update refreshes it every
        /// frame.
        /// </summary>
        public string _passwordSave_Create;
        public InputField ShowPasswordField_Create;
        public InputField DontShowMyPasswordField_Create;

        [Header("ConfirmPassword")]
        public bool isShow_Confirm;
        public string _passwordSave_Confirm;
        public InputField ShowPasswordField_Confirm;
        public InputField DontShowMyPasswordField_Confirm;

        private void Awake()
        {
            Inst = this;
        }

        /// <summary>
        /// When isShow_Create is true the DontShow field is the visible one, so the value is always
        /// read from the field the user is typing into. Because this runs each frame, the end-edit
        /// and match checks see the latest text.
        /// </summary>
        private void Update()
        {
            if (isShow_Create)
            {
                _passwordSave_Create = DontShowMyPasswordField_Create.text;
            }
            else
            {
                _passwordSave_Create = ShowPasswordField_Create.text;
            }

            if (isShow_Confirm)
            {
                _passwordSave_Confirm = DontShowMyPasswordField_Confirm.text;
            }
            else
            {
                _passwordSave_Confirm = ShowPasswordField_Confirm.text;
            }
        }

        /// <summary>
        /// GameObject.Find cannot see inactive objects, so this throws if CreatePassword is
        /// inactive or missing.
        /// </summary>
        public void UpdatePasswordCreate()
        {
            GameObject.Find("CreatePassword").transform.Find("RedLine").transform.localScale = Vector3.zero;
            GameObject.Find("CreatePassword").transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void UpdatePasswordConfirm()
        {
            GameObject.Find("ConfirmPassword").transform.Find("RedLine").transform.localScale = Vector3.zero;
            GameObject.Find("ConfirmPassword").transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Only marks failure; on success the marks are left as they are, since the start-edit
        /// method is what clears them.
        /// </summary>
        public void UpdatePasswordCreateEnd()
        {
            if (GlobalClass.IsValidPass(_passwordSave_Create))
            {
                print("<color><b> ♥♦ Valid _passwordSave_Create ♦♥ </b></color>");
            }
            else
            {
                print("<Color=red><b> ♥ InValid Password ♥ </b></Color>");
                GameObject.Find("CreatePassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                GameObject.Find("CreatePassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }
        }

        public void UpdatePasswordConfirmEnd()
        {

            if (GlobalClass.IsValidPass(_passwordSave_Confirm))
            {
                print("<color><b> ♥♦ Valid _passwordSave_Confirm ♦♥ </b></color>");
            }
            else
            {
                print("<Color=red><b> ♥ InValid Password ♥ </b></Color>");
                GameObject.Find("ConfirmPassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                GameObject.Find("ConfirmPassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }

        }

        /// <summary>
        /// Both fields get the saved text before the swap, so the newly shown field holds the same
        /// password. Otherwise Update would read that field's old text on the next frame and
        /// overwrite the saved value. For example, with isShow_Create true and "abc" typed,
        /// pressing sets the flag to false, puts "abc" in both fields and shows
        /// ShowPasswordField_Create.
        /// </summary>
        public void ShowMeMyPassword_Create()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (isShow_Create)
            {
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                isShow_Create = false;
                ShowPasswordField_Create.text = _passwordSave_Create;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Create.text = _passwordSave_Create;
                ShowPasswordField_Create.transform.localScale = Vector3.one;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Create.transform.localScale = Vector3.zero;
            }
            else
            {
                print("<Color=red><b> ♥ ShowMeMyPassword not ♥ </b></Color>");
                isShow_Create = true;
                ShowPasswordField_Create.text = _passwordSave_Create;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Create.text = _passwordSave_Create;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                ShowPasswordField_Create.transform.localScale = Vector3.zero;
                DontShowMyPasswordField_Create.transform.localScale = Vector3.one;

            }
        }

        /// <summary>
        /// Same toggle as ShowMeMyPassword_Create, applied to the confirm pair and isShow_Confirm.
        /// </summary>
        public void ShowMeMyPassword_Confirm()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (isShow_Confirm)
            {
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                isShow_Confirm = false;
                ShowPasswordField_Confirm.text = _passwordSave_Confirm;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Confirm.text = _passwordSave_Confirm;
                ShowPasswordField_Confirm.transform.localScale = Vector3.one;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Confirm.transform.localScale = Vector3.zero;
            }
            else
            {
                print("<Color=red><b> ♥ ShowMeMyPassword not ♥ </b></Color>");
                isShow_Confirm = true;
                ShowPasswordField_Confirm.text = _passwordSave_Confirm;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                DontShowMyPasswordField_Confirm.text = _passwordSave_Confirm;
                print("<Color=red><b> ♥ ShowMeMyPassword ♥ </b></Color>");
                ShowPasswordField_Confirm.transform.localScale = Vector3.zero;
                DontShowMyPasswordField_Confirm.transform.localScale = Vector3.one;

            }
        }

        /// <summary>
        /// When both entries are invalid, only the create entry is marked; the confirm marks appear
        /// once create passes. A match is only logged here.
        /// </summary>
        public void CheckPasswordMatch()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (GlobalClass.IsValidPass(_passwordSave_Create) && GlobalClass.IsValidPass(_passwordSave_Confirm))
            {
                // Ordinal, case-sensitive comparison, so "Abc1" and "abc1" count as different.
                if (_passwordSave_Create == _passwordSave_Confirm)
                {
                    print("<color><b>  ♥ Password Match ♥  </b></color>");
                }
                else
                {
                    print("<color><b>  ♥ Password Not Match ♥  </b></color>");
                    ErrorMessage.Inst.OpenErrorPopUp("Password not Match", "Password");
                }
            }
            else
            {
                if (!GlobalClass.IsValidPass(_passwordSave_Create))
                {
                    print("<color><b>  ♥ Invalid _passwordSave_Create ♥  </b></color>");
                    GameObject.Find("CreatePassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                    GameObject.Find("CreatePassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
                }
                else if (!GlobalClass.IsValidPass(_passwordSave_Confirm))
                {
                    print("<color><b>  ♥ Invalid _passwordSave_Confirm ♥  </b></color>");
                    GameObject.Find("ConfirmPassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                    GameObject.Find("ConfirmPassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
                }

            }
        }

        /// <summary>
        /// Hides the MobileVerify panel and clears every field and saved value. The visibility
        /// flags are not reset, so whichever field of each pair was shown stays shown.
        /// </summary>
        public void OpenResetPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            MobileVerify.Inst.transform.localScale = Vector3.zero;
            ShowPasswordField_Create.text = "";
            DontShowMyPasswordField_Create.text = "";
            ShowPasswordField_Confirm.text = "";
            DontShowMyPasswordField_Confirm.text = "";
            _passwordSave_Confirm = "";
            _passwordSave_Create = "";

            transform.localScale = Vector3.one;
        }

        public void CloseResetPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }
    }
}
