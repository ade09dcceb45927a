// Rummy's round timer: the countdown to the next round on the table and on the result board.
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// Counts down to the start of the next round, once a second, on the table's timer text and
    /// on the result board's round timer ("New Game begins in" 10). When the time is up the
    /// result board closes.
    /// </summary>
    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Inst;

        int remainingTime;

        void Awake()
        {
            Inst = this;
        }

        internal void StartNewRoundTimer(int seconds)
        {
            CancelTimer();
            remainingTime = seconds;
            // The countdown replaces the "waiting for players" alert.
            PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;
            WinningUi.Inst.StartInstuctionForTimer.GetComponent<Text>().text = PlayingUI.Inst.timerStartInstruction;
            WinningUi.Inst.ShowTempTimer(Vector3.zero);
            WinningUi.Inst.ShowRoundTimer(Vector3.one);
            InvokeRepeating("SetTimer", 0f, 1f);
            Invoke("CloseWinningUI", seconds);
        }

        void SetTimer()
        {
            if (remainingTime < 0)
            {
                CancelInvoke("SetTimer");
                return;
            }
            PlayingUI.Inst.SetTimerText(PlayingUI.Inst.timerStartInstruction + " " + remainingTime);
            WinningUi.Inst.SetTimerText(remainingTime.ToString());
            remainingTime--;
        }

        void CloseWinningUI()
        {
            CancelTimer();
            if (WinningUi.Inst.name.Equals("WinningData"))
            {
                WinningUi.Inst.OpenUi(Vector3.zero);
            }
        }

        /// <summary>Stops the countdown and takes its texts down.</summary>
        internal void CancelTimer()
        {
            CancelInvoke("SetTimer");
            CancelInvoke("CloseWinningUI");
            PlayingUI.Inst.SetTimerText("");
            WinningUi.Inst.ResetTimerText();
        }
    }
}
