/*
 * Runs a settings panel that slides between the dashboard's Right and Center anchors and keeps the
 * sound and vibration switches in line with GlobalClass flags and the server. Opening the panel
 * sends a socket request. SetSoundAndVibration applies incoming "snd" and "vib" values to the
 * flags and switch sprites without replying. The toggle buttons flip the same flags through Sound
 * and Vibrate, which report each new state back over the socket. Most other buttons slide the
 * panel out with CloseSettingScreen, then hand off to another screen, a web view or a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Rummy
{
    public class Setting : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it holds the most recently awoken Setting; a second instance would
        /// replace the first.
        /// </summary>
        public static Setting Inst;

        [Header("TOGGLE")]
        public GameObject SoundToggel;
        public GameObject VibrateToggel;

        private void Awake()
        {
            Inst = this;
        }
        private void Start()
        {
            // Start runs after every Awake and replaces any Inspector references. GameObject.Find
            // returns null when no active object has the name, and every later sprite update on
            // that toggle would then fail. If SetSoundAndVibration runs before Start, it uses
            // whatever the Inspector held.
            SoundToggel = GameObject.Find("SoundToggel");
            VibrateToggel = GameObject.Find("VibrateToggel");
        }
        public void OpenSettingScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // The request goes out on every open, before the slide animation starts.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.DGS());

            // The tween starts from the panel's current position rather than from Right. Reopening
            // while a close is still running therefore turns back from where the panel is, with no
            // jump.
            Vector2 startPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            Vector2 endPos = DashBoard.Inst.Center.GetComponent<RectTransform>().anchoredPosition;

            // iTween.ValueTo interpolates a Vector2 over 0.2 seconds and calls the method named in
            // "onupdate" on gameObject every frame. The method is looked up by its string name, so
            // renaming O_Settting without changing this string stops the panel from moving.
            iTween.ValueTo(gameObject, iTween.Hash("from", startPos, "to", endPos, "time", 0.2f,
            "onupdatetarget", gameObject, "onupdate", "O_Settting"));
        }

        /// <summary>
        /// Receives each interpolated position from the open tween. Its single Vector2 parameter
        /// must match the type of the "from" and "to" values.
        /// </summary>
        void O_Settting(Vector2 val)
        {

            gameObject.GetComponent<RectTransform>().anchoredPosition = val;
        }
        public void CloseSettingScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            Vector2 startPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            // The close target is wherever DashBoard.Inst.Right sits at the moment of the call.
            Vector2 endPos = DashBoard.Inst.Right.GetComponent<RectTransform>().anchoredPosition;

            iTween.ValueTo(gameObject, iTween.Hash("from", startPos, "to", endPos, "time", 0.2f,
            "onupdatetarget", gameObject, "onupdate", "C_Setting"));
        }

        /// <summary>
        /// Same body as O_Settting; each tween names its own update callback.
        /// </summary>
        void C_Setting(Vector2 val)
        {

            gameObject.GetComponent<RectTransform>().anchoredPosition = val;
        }
        /// <summary>
        /// The branch reads isMute, so Sound(true) is the muting call. For example, with isMute
        /// true, Sound(false) sets isMute to false and SoundOnOffCheck to 1, shows switch_on and
        /// sends ("Sound", 1).
        /// </summary>
        public void SoundOnOffBtn()
        {
            if (GlobalClass.Inst.isMute)
            {
                Sound(false);
            }
            else
            {
                Sound(true);
            }
        }
        /// <summary>
        /// Turns vibration off when it is on (isVibrate true) and on when it is off.
        /// </summary>
        public void VibrateOnOffBtn()
        {
            if (GlobalClass.Inst.isVibrate)
            {
                Vibrate(false);
            }
            else
            {
                Vibrate(true);
            }
        }
        /// <summary>
        /// Each field is turned to text, trimmed with the configured trim characters and parsed
        /// with int.Parse, which throws a FormatException if what is left is not an integer. Only
        /// the value 1 counts as on; 0, 2 or -1 all give the off state.
        /// </summary>
        internal void SetSoundAndVibration(JSONObject data)
        {
            int value = int.Parse(data.GetField("snd").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            int value1 = int.Parse(data.GetField("vib").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            // "snd" 1 means sound on, so isMute becomes false and SoundOnOffCheck becomes 1, the
            // same pairing that Sound(false) produces.
            if (value == 1)
            {
                GlobalClass.Inst.isMute = false;
                RummySoundManager.Inst.SoundOnOffCheck = 1;
                SoundToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_on", typeof(Sprite)) as Sprite;
            }
            else
            {
                GlobalClass.Inst.isMute = true;
                RummySoundManager.Inst.SoundOnOffCheck = 0;
                SoundToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_off", typeof(Sprite)) as Sprite;
            }
            // "vib" 1 gives isVibrate true with switch_on, as in Vibrate.
            if (value1 == 1)
            {
                GlobalClass.Inst.isVibrate = true;
                VibrateToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_on", typeof(Sprite)) as Sprite;
            }
            else
            {
                GlobalClass.Inst.isVibrate = false;
                VibrateToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_off", typeof(Sprite)) as Sprite;
            }
        }
        /// <summary>
        /// True gives the muted state (isMute true, SoundOnOffCheck 0, switch_off, sends 0); false
        /// gives the reverse and sends 1. SoundOnOffCheck is always set to the opposite of isMute
        /// here and in SetSoundAndVibration.
        /// </summary>
        public void Sound(bool isSoundOn)
        {

            print("<Color><b> ♦♦ SoundOnOff ♦♦ </b></Color>" + isSoundOn);
            if (isSoundOn)
            {
                GlobalClass.Inst.isMute = true;
                RummySoundManager.Inst.SoundOnOffCheck = 0;
                SoundToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_off", typeof(Sprite)) as Sprite;
                SocketHendler.Inst.SendData(SocketEventManager.Inst.CGS("Sound", 0));
            }
            else
            {
                GlobalClass.Inst.isMute = false;
                RummySoundManager.Inst.SoundOnOffCheck = 1;
                SoundToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_on", typeof(Sprite)) as Sprite;
                SocketHendler.Inst.SendData(SocketEventManager.Inst.CGS("Sound", 1));
            }
        }
        /// <summary>
        /// CloseSettingScreen plays the click sound, so this method plays none of its own before
        /// sending the MP packet.
        /// </summary>
        public void MyAccount()
        {
            print("<Color><b> ♦♦ MyAccount ♦♦ </b></Color>");

            CloseSettingScreen();
            SocketHendler.Inst.SendData(SocketEventManager.Inst.MP());
        }
        public void HowToPlay()
        {
            print("<Color><b> ♦♦ HowToPlay ♦♦ </b></Color>");
            RummySoundManager.Inst.OnClickBtnSound();

            // The mode is set before LoadScene so that it is already in place when the "Rummy"
            // scene loads.
            GameManager.Inst._gameMode = GameModeType.Tutorial;
            SceneManager.LoadScene("Rummy");

        }

        /// <summary>
        /// True sends vibrate 1 and shows switch_on; false sends vibrate 0, matching the "vib"
        /// mapping in SetSoundAndVibration.
        /// </summary>
        public void Vibrate(bool isVibrateOn)
        {
            print("<Color><b> ♦♦ VibrateOnOff ♦♦ </b></Color>");
            if (isVibrateOn)
            {
                GlobalClass.Inst.isVibrate = true;

                VibrateToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_on", typeof(Sprite)) as Sprite;
                SocketHendler.Inst.SendData(SocketEventManager.Inst.CGS("vibrate", 1));
            }
            else
            {
                GlobalClass.Inst.isVibrate = false;
                VibrateToggel.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SettingFolder + "switch_off", typeof(Sprite)) as Sprite;
                SocketHendler.Inst.SendData(SocketEventManager.Inst.CGS("vibrate", 0));
            }
        }
        public void PrivacyPolicies()
        {
            CloseSettingScreen();
            RummySoundManager.Inst.OnClickBtnSound();

            print("<Color><b> ♦♦ PrivacyPolicies ♦♦ </b></Color>");
            // The header text is set before OpenWebView is called.
            WebViewLoad.Inst.HeaderTxt.text = "Privacy Policy";
            WebViewLoad.Inst.OpenWebView("https://www.cardportal.example/privacy-policy.html");
        }
        public void TermsCondition()
        {
            CloseSettingScreen();
            RummySoundManager.Inst.OnClickBtnSound();

            print("<Color><b> ♦♦ TermsCondition ♦♦ </b></Color>");
            WebViewLoad.Inst.HeaderTxt.text = "Terms & Conditions";
            WebViewLoad.Inst.OpenWebView("https://www.cardportal.example/terms-and-conditions.html");
        }
        public void Feedback()
        {
            CloseSettingScreen();

            print("<Color><b> ♦♦ Feedback ♦♦ </b></Color>");
            // The click sound comes only from CloseSettingScreen.
            FeedBack.Inst.OpenFeedback();
        }
        public void Logout()
        {
            RummySoundManager.Inst.OnClickBtnSound();

            CloseSettingScreen();
            // The logout packet is sent before PlayerPrefs.DeleteAll wipes every locally stored
            // key.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.LOGOUT());

            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("SplashScreen");
            // This still runs after the LoadScene call because Unity loads a non-additive scene in
            // the next frame; the profile on GameManager is replaced with a new UserData.
            GameManager.Inst._userProfile = new UserData();

            print("<Color><b> ♦♦ Logout ♦♦ </b></Color>");
        }
        /// <summary>
        /// Opens help on the rules of the current game, then slides settings out.
        /// </summary>
        public void Help()
        {
            print("<Color><b> ♦♦ Help ♦♦ </b></Color>");
            // The help screen opens before the settings panel starts sliding out.
            HelpScreen.Inst.OpenHelpScreen();

            CloseSettingScreen();
        }

        public void HelpClose()
        {
            // Slides settings toward Right and then closes the help screen; it does not bring
            // settings back to Center.
            CloseSettingScreen();
            HelpScreen.Inst.CloseHelpScreen();
        }


    }
}
