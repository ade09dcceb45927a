/*
 * Controls an in-game menu panel. Its sound toggle keeps three things in step: a PlayerPrefs
 * string "IsSound" ("On" or "Off"), the shared GameController.IsSoundEnabled flag and the button
 * sprite. Its other buttons hide the panel while opening the game info or how-to-play screens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.GamePlay
{
    public class BackToLobby : MonoBehaviour
    {
        [SerializeField] Image soundImg;
        [SerializeField] Sprite SoundOn;
        [SerializeField] Sprite SoundOff;
        public GameObject GameInfoPopup;
        public GameObject HowtoPlayscreen;
        // Start is called before the first frame update
        void Start()
        {
            // Each Start stores "On", replacing any value saved earlier, so sound reads as enabled
            // until the next toggle.
            PlayerPrefs.SetString("IsSound","On");
        }


        public void onClickSound()
        {
            Debug.Log(string.Format("<color=red> {0}</color>",PlayerPrefs.HasKey("IsSound")));
            CheckAndEnableDisableSound();
        }

        /// <summary>
        /// Syncs the icon and flag with the stored value. An empty value and "On" both count as
        /// enabled and are written back as "On"; any other value counts as disabled.
        /// </summary>
        internal void CheckSoundWhenStart()
        {
            if(PlayerPrefs.GetString("IsSound") == "" || PlayerPrefs.GetString("IsSound") == "On")
            {
                PlayerPrefs.SetString("IsSound","On");
                soundImg.sprite = SoundOn;
                GameController.Instance.IsSoundEnabled = true;
            }
            else
            {
                GameController.Instance.IsSoundEnabled = false;
                soundImg.sprite = SoundOff;
            }
        }

        private void CheckAndEnableDisableSound()
        {
            // Flips between "On" and "Off". A stored value that is neither, such as an empty one,
            // leaves the flag, icon and preference unchanged.
            if(PlayerPrefs.GetString("IsSound") == "On")
            {
                GameController.Instance.IsSoundEnabled = false;
                soundImg.sprite = SoundOff;
                PlayerPrefs.SetString("IsSound","Off");
            }
            else if(PlayerPrefs.GetString("IsSound") == "Off")
            {
                GameController.Instance.IsSoundEnabled = true;
                soundImg.sprite = SoundOn;
                PlayerPrefs.SetString("IsSound","On");
            }
        }

        public void OpenBacktoLobbyScreen(){
            this.gameObject.SetActive(true);
        }
        public void closeBacktolobbyScreen(){
            this.gameObject.SetActive(false);
        }

        public void OnClickGameInfoPopup()
        {
            // The panel is hidden before the popup opens, so closing the popup does not bring the
            // panel back.
            closeBacktolobbyScreen();
            GameInfoPopup.SetActive(true);
        }

        public void CloseGameInfoPopup()
        {
            GameInfoPopup.SetActive(false);
        }
        public void onClickHowtoplay()
        {
            closeBacktolobbyScreen();
            HowtoPlayscreen.SetActive(true);
        }

        public void CloseHowtoplay(){
            HowtoPlayscreen.SetActive(false);
        }
    }
}
