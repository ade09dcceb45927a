/*
 * Full-screen loading overlay, held as a singleton, that spins LoaderImage every frame and pulses
 * pribeVoLogo in an endless scale yoyo. Other scripts show and hide it through OpenLoadingScreen
 * and CloseLoadingScreen. The background darkens to alpha 0.95 when it opens after a minimize or
 * rejoin, and goes back to 0.6 when it closes after a rejoin.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace CallBreak.GamePlay
{
    public class CallbreakLoading : MonoBehaviour
    {
        public static CallbreakLoading Instance;
        public Transform LoaderImage;
        public Transform pribeVoLogo;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
            {
                Destroy(this);
            }
        }

        private void Start()
        {
            // A loop count of -1 repeats forever; Yoyo scales between the current scale and 0.85
            // over 0.3 s each way.
            pribeVoLogo.DOScale(new Vector3(0.85f, 0.85f,0.85f), 0.3f).SetLoops(-1, LoopType.Yoyo); ;   
        }


        private void Update()
        {
            // Rotates by a fixed 5 degrees per frame rather than per second, so the spin speed
            // follows the frame rate.
            LoaderImage.Rotate(0, 0, -5f);
        }

        internal void OpenLoadingScreen()
        {
            if (CallbackTarget.Instance.IsMinimize || CallbackTarget.Instance.IsRejoined)
            {
                GetComponent<Image>().color = new Color(0, 0, 0, 0.95f);
            }
            Debug.Log("<<<<< Open Loading Screen >>>>>");
            this.gameObject.SetActive(true);
        }

        internal void CloseLoadingScreen()
        {
            if(CallbackTarget.Instance.IsRejoined)
            {
                GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
            }
            Debug.Log("<<<<< Close Loading Screen >>>>>");
            this.gameObject.SetActive(false);
        }

    }
}
