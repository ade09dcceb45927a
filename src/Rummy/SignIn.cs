/*
 * Handles a sign-in form that takes an email or mobile number plus a password. The password can be
 * shown plain or masked by swapping two InputFields. Update copies the text of the active password
 * field into _passwordSave every frame. The show/hide toggle writes that saved value into both
 * fields before swapping their scales, so the typed text survives the swap. End-edit checks reveal
 * a red line and alert icon under an invalid field, and begin-edit handlers hide them again.
 * Login_Action passes Google sign-in to a native Android plugin.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Rummy
{
    public class SignIn : MonoBehaviour
    {
        public static SignIn Inst;
        [Header("InputField")]
        public InputField EnterEmailMobile;
        public InputField EnterPassword;

        [Header("Password")]
        public bool isShow;
        public string _passwordSave;
        public InputField ShowPasswordField;
        public InputField DontShowMyPasswordField;

        private void Awake()
        {
            Inst = this;
        }
        /// <summary>
        /// This runs every frame, so _passwordSave follows whichever field isShow selects. The
        /// validation methods check _passwordSave, not EnterPassword.text.
        /// </summary>
        private void Update()
        {
            if (isShow)
            {
                _passwordSave = DontShowMyPasswordField.text;
            }
            else
            {
                _passwordSave = ShowPasswordField.text;
            }
        }
        public void UpdatePassword()
        {
            // Hiding uses scale zero and does not deactivate anything, because GameObject.Find
            // only returns active objects. If "SignInPassword" were inactive or missing, Find
            // would return null and this line would throw.
            GameObject.Find("SignInPassword").transform.Find("RedLine").transform.localScale = Vector3.zero;
            GameObject.Find("SignInPassword").transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void UpdatePasswordEnd()            // End Edit
        {
            // The check reads the per-frame copy in _passwordSave, not the field directly.
            if (GlobalClass.IsValidPass(_passwordSave))
            {
                print("<color><b> ♥♦ Valid Password ♦♥ </b></color>");
            }
            else
            {
                print("<Color=red><b> ♥ InValid Password ♥ </b></Color>");
                GameObject.Find("SignInPassword").transform.Find("RedLine").transform.localScale = Vector3.one;
                GameObject.Find("SignInPassword").transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }
        }

        public void ShowMeMyPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // Both fields get the saved text before the swap. For example, with isShow false and
            // "abc" typed in ShowPasswordField, a click sets isShow true, puts "abc" in both
            // fields and shows the masked one.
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

        public void UpdateEmailId()
        {
            EnterEmailMobile.transform.Find("RedLine").transform.localScale = Vector3.zero;
            EnterEmailMobile.transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void UpdateEmailIdEnd()
        {
            // The entry is accepted if either check passes, so only text that is neither an email
            // nor a mobile number shows the alert.
            if (GlobalClass.IsValidEmail(EnterEmailMobile.text) || GlobalClass.IsMobileNumberAlso(EnterEmailMobile.text))
            {
                print("<Color><b> ♥ Valid Email Address Or Mobile Number ♥ </b></Color>");
            }
            else
            {
                print("<Color=red><b> ♥ InValid Email Address ♥ </b></Color>");
                EnterEmailMobile.transform.Find("RedLine").transform.localScale = Vector3.one;
                EnterEmailMobile.transform.Find("Icon_alert").transform.localScale = Vector3.one;
            }
        }
        public void OpenSignInScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            transform.localScale = Vector3.one;

            // The other panels are reached through their static Inst fields, so each must have run
            // Awake before this is called.
            SignUp.Inst.transform.localScale = Vector3.zero;
            MobileVerify.Inst.transform.localScale = Vector3.zero;
            ResetPassword.Inst.transform.localScale = Vector3.zero;
            // _passwordSave is cleared along with the fields; Update would also refill it from the
            // now-empty visible field on the next frame.
            _passwordSave = "";
            EnterEmailMobile.text = "";
            EnterPassword.text = "";
            ShowPasswordField.text = "";
            DontShowMyPasswordField.text = "";
            EnterEmailMobile.transform.Find("RedLine").transform.localScale = Vector3.zero;
            EnterEmailMobile.transform.Find("Icon_alert").transform.localScale = Vector3.zero;
            EnterPassword.transform.Find("RedLine").transform.localScale = Vector3.zero;
            EnterPassword.transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }

        public void CloseSignInScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            transform.localScale = Vector3.zero;
        }
        public void SignButton()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // && binds tighter than ||, so this reads as (neither an email nor a mobile number) or
            // an invalid password. A valid mobile number with a bad password still shows the
            // popup.
            if (!GlobalClass.IsValidEmail(EnterEmailMobile.text) && !GlobalClass.IsMobileNumberAlso(EnterEmailMobile.text) || !GlobalClass.IsValidPass(_passwordSave))
            {
                ErrorMessage.Inst.OpenErrorPopUp("Please Enter Valid Data", "SignIn");
                return;
            }

        }
        public void Login_Action(string ActionName)              // Call On Singin Screen  Login
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // The Android activity and plugin objects are created before the switch, so they are
            // built even for action names that no case handles.
            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject plugin = new AndroidJavaObject("com.artoon.allinonelogin.LoginHelper");              // Get Runtime Class
            Debug.Log("<Color><b> Action Call </b></Color>" + ActionName);
            switch (ActionName)
            {
                case "FB":
                    break;

                case "GOOGLE":
                    // The plugin gets the activity, an object name, the Google configuration as a
                    // JSON string, and the success and error callback names as plain strings.
                    plugin.CallStatic("loginWithGoogle", currentActivity, "AndroidNativeAccessor", Google_Data().ToString(), "Login_success", "Login_error");
                    break;

                case "GoogleSilently":
                    // Same arguments as the Google case, but it calls the silent sign-in entry
                    // point.
                    plugin.CallStatic("loginWithGoogleSilently", currentActivity, "AndroidNativeAccessor", Google_Data().ToString(), "Login_success", "Login_error");
                    break;

                default:
                    break;
            }


        }

        /// <summary>
        /// Builds the configuration object passed to the plugin from literal strings; each call
        /// creates a new JSONObject.
        /// </summary>
        JSONObject Google_Data()
        {
            var jsonRequest = new JSONObject();
            jsonRequest.AddField("appId", "YOUR_FIREBASE_APP_ID");
            jsonRequest.AddField("api_key", "YOUR_FIREBASE_API_KEY");
            jsonRequest.AddField("firebase_url", "https://YOUR_PROJECT_ID.firebaseio.com");
            jsonRequest.AddField("project_id", "YOUR_PROJECT_ID");
            jsonRequest.AddField("storage_bucket", "YOUR_PROJECT_ID.appspot.com");
            jsonRequest.AddField("googleWebAppId", "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com");
            return jsonRequest;
        }
    }
}
