/*
 * Scene-level UI singleton for popups and the clock. Each frame it opens the leave-table popup on
 * Escape, which is also what Unity reports for the Android back button, and writes the local time
 * to timeText. The menu and scoreboard slide in and out through AnimationManager tweens, and a
 * delayed Invoke by method name deactivates each one after its close tween has run. The
 * leave-table and alert popups are simply toggled, and opening the alert also hides the loading
 * overlay.
 */
using System;
using CallBreak.Animations;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace CallBreak.GamePlay
{
    public class GameManager : MonoBehaviour
    {

        public static GameManager Instance;

        [Header("Menu Popup Ref")]
        [SerializeField] private GameObject menupopupObj;
        [SerializeField] private RectTransform menupopupTransform;

        [Header("Leave Table Popup Ref")]
        [SerializeField] private GameObject leaveTablePopupObj;

        [Header("ScoreBoard Background")]
        [SerializeField] private RectTransform scoreBoardsTransform;
        [SerializeField] private GameObject scoreBoardObj;

        [Header("Alert Popup")]
        [SerializeField] private GameObject alertPopupObj;


        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
            {
                // Destroys only this component when another GameManager is already Instance.
                Destroy(this);
            }
        }

        // TIME UPDATE ON TOP OF THE SCREEN (THIS VALUE IS SHOW ON ENTIRE GAMEPELAY SCENE)
        AnimationManager animationManager = new AnimationManager();
        [SerializeField] TextMeshProUGUI timeText;
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                leaveTablePopupObj.SetActive(true);
            }

            // "hh" is a 12-hour format with no AM/PM marker, so 14:05:09 local time shows as
            // 02:05:09.
            timeText.text = DateTime.UtcNow.ToLocalTime().ToString("hh:mm:ss");
        }

        #region Menu Popup Panel


        public void OpenMenuPopup()
        {
            menupopupObj.SetActive(true);
            // Slides the menu to x 315 over 0.4 s; closing moves it to -315.
            animationManager.MoveObject(menupopupTransform, new Vector3(315, 0), 1, 0.4f, DG.Tweening.Ease.InSine);
        }

        public void CloseMenuPopup()
        {
            animationManager.MoveObject(menupopupTransform, new Vector3(-315, 0), 1, 0.4f, DG.Tweening.Ease.InSine);
            // The 0.4 s delay matches the close tween, so the menu is deactivated only after it
            // has slid out.
            Invoke("CloseMenuPopupObj", 0.4f);
        }

        void CloseMenuPopupObj()
        {
            menupopupObj.SetActive(false);
        }


        #endregion

        #region Leave Table Popup Panel
        public void OpenLeaveTablePopup()
        {
            leaveTablePopupObj.SetActive(true);
        }

        public void CloseLeaveTablePopup()
        {
            leaveTablePopupObj.SetActive(false);
        }

        #endregion    

        #region ScoreBoard
        public void OpeneScoreBoardPopup()
        {
            // The scoreboard slides to y -150 to open and to 747 to close.
            animationManager.MoveObject(scoreBoardsTransform, new Vector3(0, -150), 1, 0.4f, DG.Tweening.Ease.InSine);
        }

        public void CloseScoreBoardPopup()
        {
            Debug.Log("CloseScoreBoardPopup");
            animationManager.MoveObject(scoreBoardsTransform, new Vector3(0, 747, 0), 1, 0.3f, DG.Tweening.Ease.InSine);
            // Deactivation runs at 0.41 s, after the 0.3 s close tween has finished.
            Invoke("CloseScoreBoardPopupObj", 0.41f);
        }

        void CloseScoreBoardPopupObj()
        {
            // HideCrown is invoked null-safely, so it is fine if nothing has subscribed.
            GameController.HideCrown?.Invoke();
            scoreBoardObj.SetActive(false);
        }
        #endregion    

        #region Alert Popup
        public void OpenAlertPopup()
        {
            alertPopupObj.SetActive(true);
            CallbreakLoading.Instance.CloseLoadingScreen();
        }

        public void CloseAlertPopup()
        {
            alertPopupObj.SetActive(false);
        }
        #endregion
    }
}
