/*
 * Shows and hides a loading overlay with an animated splash image and a status text; Awake
 * publishes the instance through Inst. StartPreLoader hides the error popup, shows the overlay,
 * sets the splash image to the entry named "preloader_00" from GameModeManager.Inst.Preloader and
 * plays the "preloader" animator state. stopPreLoader hides the overlay and turns the animator off
 * again.
 */
namespace Rummy
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;

    /// <summary>
    /// Loader is here
    /// </summary>
    public class PreLoader : MonoBehaviour
    {
        public static PreLoader Inst;
        internal Sprite SelecteSp;
        public GameObject Preloader;
        public GameObject SplashPreLoader;
        public Text PreLoader_Text;

        private void Awake()
        {
            Inst = this;
        }

        internal void SetPreLoaderText(string txt)
        {
            PreLoader_Text.text = txt;
        }
        
        /// <summary>
        /// initiate spalsh preloader for loading
        /// </summary>
        internal void StartPreLoader()
        {
            ErrorMessage.Inst.transform.localScale = Vector3.zero;
            Preloader.transform.localScale = Vector3.one;
            // Selects the first entry named "preloader_00", so the splash has a fixed first frame
            // before the Animator takes over.
            SelecteSp = GameModeManager.Inst.Preloader.Find(x => x.name == "preloader_00");
            SplashPreLoader.GetComponent<Image>().sprite = SelecteSp;
            // The Animator is enabled before Play because stopPreLoader disables it.
            SplashPreLoader.GetComponent<Animator>().enabled = true;
            SplashPreLoader.GetComponent<Animator>().Play("preloader");

        }

        internal void stopPreLoader()
        {
            // Any exception while hiding the overlay, such as from an unassigned field, is logged
            // and not passed on, so the caller carries on.
            try
            {
                Preloader.transform.localScale = Vector3.zero;
                SplashPreLoader.GetComponent<Animator>().enabled = false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

    }
}
