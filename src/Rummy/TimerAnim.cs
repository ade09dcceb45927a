// Rummy's seat timer ring: drains the ring image as a turn, secondary or declare timer runs.
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// Drains the fill of the seat's timer ring. It starts from the time left out of the whole
    /// length and empties when the time is up; clearing Timer_flag stops it.
    /// </summary>
    public class TimerAnim : MonoBehaviour
    {
        public bool Timer_flag;
        float totalTime;

        /// <summary>Starts the ring at time left out of totalTime seconds.</summary>
        internal void StartTimerAnim(float time, float totalTime)
        {
            this.totalTime = totalTime;
            GetComponent<Image>().fillAmount = Mathf.Clamp01(time / totalTime);
            Timer_flag = true;
        }

        void Update()
        {
            if (!Timer_flag)
            {
                return;
            }
            Image ring = GetComponent<Image>();
            ring.fillAmount -= Time.deltaTime / totalTime;
            if (ring.fillAmount <= 0)
            {
                ring.fillAmount = 0;
                Timer_flag = false;
            }
        }
    }
}
