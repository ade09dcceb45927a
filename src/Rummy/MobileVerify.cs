/*
 * Runs a mobile-number and OTP panel used by a forgot-password path and a verify-mobile path. It
 * shows and hides its sub-screens, buttons and texts by setting each one's localScale to zero or
 * one, and never deactivates them. Awake looks up scene objects by name into the public fields and
 * publishes the instance through the static Inst. Mode methods such as ForgotPassword and
 * VerifyYourMobileNumber choose which variant is visible. Input callbacks check the number and the
 * OTP through GlobalClass and copy the OTP field into a row of per-digit boxes under OTPParent.
 */
namespace Rummy
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// mobileverify is here
    /// </summary>
    public class MobileVerify : MonoBehaviour
    {
        /// <summary>
        /// Holds the instance whose Awake ran last; a second instance in the scene would replace
        /// it.
        /// </summary>
        public static MobileVerify Inst;
        #region Screens

        // All Text Here
        [Header("Text")]
        public Text EnterMobiletxt; // Enter Your Mobile Number
        public Text receiveOtptxt; // Enter Mobile Number to Receive OTP
        public Text VerificationCodetxt; // We have sent an one time verification code on your mobile
        public Text HeaderTxt;
        // All InputFields Here
        [Header("InputField")]
        public InputField EnterMobile;  // Input Field for Entering  Mobile Number
        public InputField EnterOTP;   // Input Field for otp Number to Entering  Mobile Number
        // All Button Here
        [Header("GameObject")] // All buttons Here

        public GameObject SubmitBtn; // Submit button for SignIn Screen
        public GameObject SendOtpBtn; // Send Otp button
        public GameObject OTPParent;  // otp parent for forget password
        public GameObject SendOtpBtnForMobileVerify; // Button to Send Mobile for Verification

        [Header("Screens")]
        // All Screens Here
        public GameObject EnterMobileScree; // Mobile Number Screen for entering mobile number to send otp
        public GameObject EnterOtpScreen; // Otp Screen for enter otp sent by server
        public GameObject VerifyMobileFootertxt; // verify mobile bottom text Enter your Mobile Number
        public GameObject EnterOtpFootertxt; // Entering otp Screen Footer
        [Header("Submit Buttons")]

        // Submit Button Here
        public GameObject SubmitbtnMobileVerify; // Submit for Mobile Verify
        public GameObject Submitbtn; // Submit button for Forget Password
        [Header("Resend Opt Button")]
        // Resend Otp Button Here for each screen 
        public GameObject ResendOtpBtn; // Resend Otp Button on Verify your Mobile
        public GameObject ResendOTPForgotPasswordbtn; // Resend Otp Button on Forgot Password
        /// <summary>
        /// EnterAnOtp fills this from the OTP field's text, one character per digit box.
        /// </summary>
        public char[] characterotp; // otp asign by server incode character []
        /// <summary>
        /// Only ForgotPassword writes this field, and it sets it to true.
        /// </summary>
        public bool isForgotPasswordCall;
        #endregion
        /// <summary>
        /// GameObject.Find only finds active objects by name. Every object named here must exist
        /// and be active when Awake runs, otherwise GetComponent is called on a null result and
        /// throws.
        /// </summary>
        private void Awake()
        {
            Inst = this;
            EnterMobiletxt = GameObject.Find("EnterMobiletxt").GetComponent<Text>();
            receiveOtptxt = GameObject.Find("receiveOtptxt").GetComponent<Text>();
            VerificationCodetxt = GameObject.Find("VerificationCodetxt").GetComponent<Text>();
            EnterMobile = GameObject.Find("EnterMobile").GetComponent<InputField>();
            // SubmitBtn and Submitbtn are both found by the name "Submitbtn", so both fields end
            // up referring to the same object.
            SubmitBtn = GameObject.Find("Submitbtn");
            SendOtpBtn = GameObject.Find("SendOtpBtn");
            HeaderTxt = GameObject.Find("VerifyMobileHeadertxt").GetComponent<Text>();
            EnterMobileScree = GameObject.Find("EnterMobileScreen");
            EnterOtpScreen = GameObject.Find("EnterOtpScreen");
            VerifyMobileFootertxt = GameObject.Find("VerifyMobileFootertxt");
            EnterOtpFootertxt = GameObject.Find("EnterOtpFootertxt");
            SendOtpBtnForMobileVerify = GameObject.Find("SendOtpBtnForMobileVerify");
            SubmitbtnMobileVerify = GameObject.Find("SubmitbtnMobileVerify");
            Submitbtn = GameObject.Find("Submitbtn");
            ResendOtpBtn = GameObject.Find("ResendOTPbtn");
            ResendOTPForgotPasswordbtn = GameObject.Find("ResendOTPForgotPasswordbtn");
            // OTPParent and EnterOTP are not looked up here, so they must already be assigned in
            // the Inspector. This loop hides the second child of every digit box, so no box starts
            // with its marker showing.
            for (int i = 0; i < OTPParent.transform.childCount; i++)
            {
                OTPParent.transform.GetChild(i).transform.GetChild(1).transform.localScale = Vector3.zero;
            }
        }
        /// <summary>
        /// Hides the sign-in and sign-up panels and shows this one. The hint text is rebuilt from
        /// the mobile field as it stands now: field "12345" gives the fixed prefix followed by
        /// 12345.
        /// </summary>
        public void OpenMobileVerifyScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            SignIn.Inst.transform.localScale = Vector3.zero;
            SignUp.Inst.transform.localScale = Vector3.zero;
            transform.localScale = Vector3.one;
            VerificationCodetxt.text = "Please enter one time verification code sent to +91 " + EnterMobile.text;
        }

        public void CloseMobileVerifyScreen()
        { 
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }
     
        /// <summary>
        /// Shows the forgot-password send button and hides the verify-mobile one. Both input fields
        /// are cleared before the hint text is rebuilt, so the hint ends at the fixed prefix until
        /// a later call reads a typed number.
        /// </summary>
        public void ForgotPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            isForgotPasswordCall = true;
            SignIn.Inst.transform.localScale = Vector3.zero;
            SignUp.Inst.transform.localScale = Vector3.zero;

            receiveOtptxt.transform.localScale = Vector3.one;
            transform.localScale = Vector3.one; //verify screen

            EnterMobileScree.transform.localScale = Vector3.one;
            EnterOtpScreen.transform.localScale = Vector3.zero;

            SendOtpBtnForMobileVerify.transform.localScale = Vector3.zero;
            SendOtpBtn.transform.localScale = Vector3.one;

            EnterMobile.text = "";
            EnterOTP.text = "";

            VerificationCodetxt.text = "Please enter one time verification code sent to +91 " + EnterMobile.text;
        }

        /// <summary>
        /// Unlike the other openers, this one plays no click sound and leaves the SignIn and SignUp
        /// scales as they are.
        /// </summary>
        public void SignInAndVerifyMobile()
        {
            EnterMobiletxt.transform.localScale = Vector3.one;

            transform.localScale = Vector3.one; // verify screen
            EnterMobileScree.transform.localScale = Vector3.one;
            EnterOtpScreen.transform.localScale = Vector3.zero;
            VerificationCodetxt.text = "Please enter one time verification code sent to +91 " + EnterMobile.text;
        }
        /// <summary>
        /// Shows the verify-mobile resend button and hides the forgot-password one. ForgotPassword
        /// does not touch either resend button, so in that path they keep whatever scale an earlier
        /// call gave them.
        /// </summary>
        public void VerifyYourMobileNumber()
        {
            EnterMobiletxt.transform.localScale = Vector3.one;
            receiveOtptxt.transform.localScale = Vector3.zero;
            EnterMobileScree.transform.localScale = Vector3.one;
            EnterOtpScreen.transform.localScale = Vector3.zero;
            transform.localScale = Vector3.one;
            ResendOTPForgotPasswordbtn.transform.localScale = Vector3.zero;
            ResendOtpBtn.transform.localScale = Vector3.one;
            VerificationCodetxt.text = "Please enter one time verification code sent to +91 " + EnterMobile.text;
        }

        /// <summary>
        /// Passes the current field text to GlobalClass.IsMobileNumberAlso, the same call
        /// OnMobileNumberEditEnd uses as its validity test.
        /// </summary>
        public void SendOtp()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            GlobalClass.IsMobileNumberAlso(EnterMobile.text);
        }
        public void SendMobileVerification()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            GlobalClass.IsMobileNumberAlso(EnterMobile.text);
        }

        /// <summary>
        /// Empties the OTP field and resets every digit box label to "-" before passing the number
        /// on again, so the boxes match the now-empty field.
        /// </summary>
        public void ResendOtp()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            EnterOTP.text = "";
            for (int i = 0; i < OTPParent.transform.childCount; i++)
            {
                OTPParent.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = "-";
            }
            GlobalClass.IsMobileNumberAlso(EnterMobile.text);
        }

        /// <summary>
        /// Same steps as ResendOtp, wired to the forgot-password resend button.
        /// </summary>
        public void ResendOtpForgotPassword()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            EnterOTP.text = "";
            for (int i = 0; i < OTPParent.transform.childCount; i++)
            {
                OTPParent.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = "-";
            }
            GlobalClass.IsMobileNumberAlso(EnterMobile.text);
        }
        /// <summary>
        /// Acts only on failure: an OTP rejected by GlobalClass.IsValidOtp opens the error popup,
        /// and ButtonPosition(1) is applied after the popup opens.
        /// </summary>
        public void SubmitOtpButton()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (!GlobalClass.IsValidOtp(EnterOTP.text))
            {
                ErrorMessage.Inst.OpenErrorPopUp("Enter Valid OTP ", "OTP");
                ErrorMessage.Inst.ButtonPosition(1);
            }
        }
        /// <summary>
        /// Verify-mobile counterpart of SubmitOtpButton, with the same check and popup.
        /// </summary>
        public void SubmitOtpButtonmobileVerify()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (!GlobalClass.IsValidOtp(EnterOTP.text))
            {
                ErrorMessage.Inst.OpenErrorPopUp("Enter Valid OTP ", "OTP");
                ErrorMessage.Inst.ButtonPosition(1);
            }
        }
        /// <summary>
        /// Hides every digit box's marker when OTP editing begins. OnEnterOptEnd shows the markers
        /// again only if the final text fails IsValidOtp.
        /// </summary>
        public void OnEnterOpt()
        {
            for (int i = 0; i < OTPParent.transform.childCount; i++)
            {
                OTPParent.transform.GetChild(i).transform.GetChild(1).transform.localScale = Vector3.zero;
            }
        }
        public void OnEnterOptEnd()
        {
            if (!GlobalClass.IsValidOtp(EnterOTP.text))
            {
                for (int i = 0; i < OTPParent.transform.childCount; i++)
                {
                    OTPParent.transform.GetChild(i).transform.GetChild(1).transform.localScale = Vector3.one;
                }
            }
        }
        /// <summary>
        /// Hides the "RedLine" and "Icon_alert" children found by name under the field. Both must
        /// exist, because Transform.Find returns null and the next access would throw.
        /// </summary>
        public void OnMobileNumberEnter()
        {
            EnterMobile.transform.Find("RedLine").transform.localScale = Vector3.zero;
            EnterMobile.transform.Find("Icon_alert").transform.localScale = Vector3.zero;
        }
        /// <summary>
        /// Shows the same two markers when IsMobileNumberAlso returns false. The true branch only
        /// writes a log line.
        /// </summary>
        public void OnMobileNumberEditEnd()
        {
            if (GlobalClass.IsMobileNumberAlso(EnterMobile.text))
            {
                Debug.Log("<Color><b> ♥ Valid Mobile Number ♥ </b></Color>");
            }
            else
            {
                EnterMobile.transform.Find("RedLine").transform.localScale = Vector3.one;
                EnterMobile.transform.Find("Icon_alert").transform.localScale = Vector3.one;
                Debug.Log("<Color=red><b> ♥ Invalid Mobile Number ♥ </b></Color>");
            }
        }
        /// <summary>
        /// Copies EnterOTP into the digit boxes: box j shows character j, and every box past the
        /// text length shows "-". For example, text "73" gives box 0 "7", box 1 "3" and "-" in each
        /// later box. The text must not be longer than OTPParent's child count, because each box is
        /// fetched by index.
        /// </summary>
        public void EnterAnOtp()
        {
            // For an empty field, every box is reset to "-" and its marker is hidden. The i >=
            // Length test is true for every i in this branch.
            if (EnterOTP.text == "")
            {
                for (int i = 0; i < OTPParent.transform.childCount; i++)
                {
                    if (i >= EnterOTP.text.Length)
                    {
                        OTPParent.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = "-";
                        OTPParent.transform.GetChild(i).transform.GetChild(1).transform.localScale = Vector3.zero;
                    }
                }
            }
            else
            {
                for (int i = 0; i < EnterOTP.text.Length; i++)
                {
                    characterotp = EnterOTP.text.ToCharArray();
                    if (EnterOTP.text == null)
                    {
                        characterotp = new char[0];

                    }

                    for (int j = 0; j < characterotp.Length; j++)
                    {
                        OTPParent.transform.GetChild(j).transform.GetChild(0).GetComponent<Text>().text = characterotp[j].ToString();
                        
                    }
                    for (int j = 0; j < OTPParent.transform.childCount; j++)
                    {
                        if (j >= EnterOTP.text.Length)
                        {
                            OTPParent.transform.GetChild(j).transform.GetChild(0).GetComponent<Text>().text = "-";

                        }
                    }
                }
            }
        }
    }
}
