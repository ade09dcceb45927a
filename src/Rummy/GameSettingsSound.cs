/*
 * Keeps the sound and vibration toggles in step across three stores: the "ON"/"OFF" strings in
 * PlayerPrefs, the flags on GlobalClass.Inst and RummySoundManager.Inst.SoundOnOffCheck, and the
 * panel's labels and icons. Start loads the saved choices, and the click handlers flip them and
 * save them. SetSound applies server values without saving them, and VibrateOnTurn reads the saved
 * vibrate choice directly. Any stored value other than "ON" counts as off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class GameSettingsSound : MonoBehaviour
    {
        public static GameSettingsSound Inst;

        public GameObject SoundOnOffIcon;
        public GameObject VibrateOnOffIcon;

        [SerializeField] private Text SoundOnOff;
        [SerializeField] private Text VibrateOnOff;

        /// <summary>
        /// Both toggles use these two sprites, so the vibrate icon also shows SoundOn or SoundOff.
        /// </summary>
        public Sprite SoundOn, SoundOff;
        void Awake()
        {
            Inst = this;
        }
        private void OnEnable()
        {
        }
        void Start()
        {
            // Replaces any inspector-assigned icons with a scene lookup by name; GameObject.Find
            // finds only active objects and returns null otherwise.
            SoundOnOffIcon = GameObject.Find("SoundOnOffIcon");
            VibrateOnOffIcon = GameObject.Find("VibrateOnOffIcon");
            // Only PlayingSounds is checked to detect a first run. In that case both keys are
            // saved as "ON" and the method returns at once, so labels, icons and global flags keep
            // their scene defaults for that session.
            if (!PlayerPrefs.HasKey("PlayingSounds"))
            {
                PlayerPrefs.SetString("PlayingSounds", "ON");
                PlayerPrefs.SetString("PlayingVibrate", "ON");
                return;
            }
            else if (PlayerPrefs.GetString("PlayingSounds").Equals("ON"))
            {
                // SoundOnOffCheck uses 1 for sound on and 0 for off, and isMute is set to the
                // inverse of it in every branch.
                RummySoundManager.Inst.SoundOnOffCheck = 1;
                GlobalClass.Inst.isMute = false;
                SoundOnOff.text = "Sound On";
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }
            else
            {
                RummySoundManager.Inst.SoundOnOffCheck = 0;
                GlobalClass.Inst.isMute = true;
                SoundOnOff.text = "Sound Off";
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }
            
            // If PlayingVibrate was never saved, GetString returns an empty string, which counts
            // as off.
            if (PlayerPrefs.GetString("PlayingVibrate").Equals("ON"))
            {
                GlobalClass.Inst.isVibrate = true;
                VibrateOnOff.text = "Vibrate On";
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }
            else
            {
                VibrateOnOff.text = "Vibrate Off";
                GlobalClass.Inst.isVibrate = false;
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }
        }
        internal void VibrateOnTurn()
        {
            // Reads PlayerPrefs rather than GlobalClass.Inst.isVibrate, so a value applied only by
            // SetSound does not change whether the device vibrates here.
            if (PlayerPrefs.GetString("PlayingVibrate").Equals("ON"))
            {
                Handheld.Vibrate();
            }
        }
        public void OnClickSoundOnClick()
        {
            RummySoundManager.Inst.OnClickBtnSound ();
            // Toggles from the saved value rather than the shown icon, then writes the new value
            // so the choice persists across sessions.
            if (PlayerPrefs.GetString("PlayingSounds").Equals("ON"))
            {
                PlayerPrefs.SetString("PlayingSounds", "OFF");
                RummySoundManager.Inst.SoundOnOffCheck = 0;
                GlobalClass.Inst.isMute = true;
                SoundOnOff.text = "Sound Off";
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }
            else
            {
                PlayerPrefs.SetString("PlayingSounds", "ON");
                RummySoundManager.Inst.SoundOnOffCheck = 1;
                GlobalClass.Inst.isMute = false;
                SoundOnOff.text = "Sound On";
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }

        }
        void OnClickSoundOffClick(bool isOff)
        {

        }
        public void OnClickVibritionOnClick()
        {
            RummySoundManager.Inst.OnClickBtnSound ();
            if (PlayerPrefs.GetString("PlayingVibrate").Equals("ON"))
            {
                PlayerPrefs.SetString("PlayingVibrate", "OFF");
                GlobalClass.Inst.isVibrate = false;
                VibrateOnOff.text = "Vibrate Off";
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }
            else
            {
                PlayerPrefs.SetString("PlayingVibrate", "ON");
                GlobalClass.Inst.isVibrate = true;
                VibrateOnOff.text = "Vibrate On";
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }
        }
        void OnClickVibrationOffClick(bool isOff)
        {

        }

        internal void OpenUi(Vector3 scale)
        {
            transform.parent.GetComponent<RectTransform>().localScale = scale;
            GetComponent<RectTransform>().localScale = scale;
        }

        internal void SetSound(JSONObject data)
        {
            // Both fields must parse as integers after trimming, or int.Parse throws before any
            // state changes; 1 means on and any other number means off.
            int Snd = int.Parse(data.GetField("snd").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            int vib = int.Parse(data.GetField("vib").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            // Only the flags and icons are updated here; the On/Off labels and PlayerPrefs are
            // left unchanged.
            if (Snd == 1)
            {
                RummySoundManager.Inst.SoundOnOffCheck = 1;
                GlobalClass.Inst.isMute = false;
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }
            else
            {
                RummySoundManager.Inst.SoundOnOffCheck = 0;
                GlobalClass.Inst.isMute = true;
                SoundOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }

            if (vib == 1)
            {
                GlobalClass.Inst.isVibrate = true;
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOn;
            }
            else
            {
                GlobalClass.Inst.isVibrate = false;
                VibrateOnOffIcon.GetComponent<Image>().sprite = SoundOff;
            }
        }
        /// <summary>
        /// Only "Close" is handled, and it hides the panel by scaling the panel and its parent to
        /// zero; any other name just plays the click sound.
        /// </summary>
        public void OnClickButton(string btnName)
        {
            RummySoundManager.Inst.OnClickBtnSound ();
            switch (btnName)
            {
                case "Close":
                    OpenUi(Vector3.zero);
                    break;
            }
        }
    }

}
