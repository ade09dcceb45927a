/*
 * Runs a countdown clock from a seconds value sent as a string. StartTimer cancels any running
 * countdown, parses the value with the invariant culture and ticks once per second. Each tick
 * shows mm:ss and then subtracts one. For example, "75" shows 01:15, then 01:14, and after 00:00
 * the next tick finds -1, stops the timer and silences the tick sound.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GlobalTimer : MonoBehaviour
{
    public static GlobalTimer Instance;
    public Text timerText;
    public float timeOffset;
    public bool tiktiktime = true;
    private void Awake()
    {
        Instance = this;
    }
    public void StartTimer(string time)
    {
        Debug.Log("TIme => " + time);
        CancelInvoke("UpdateTime");
        timeOffset = float.Parse(time, CultureInfo.InvariantCulture);
        InvokeRepeating("UpdateTime", 0, 1f);

    }
    void UpdateTime()
    {
        if (timeOffset < 0f)
        {
            CancelInvoke("UpdateTime");
            SoundManager.Inst.tikTikSound.Stop();
            return;
        }
        // The warning sound starts below 15 seconds only while tiktiktime is false. The flag is
        // then set to true, so the sound starts once per reset.
        if(timeOffset< 15f && !tiktiktime)
        {
            SoundManager.Inst.TIkTIkSoundPlay();
            tiktiktime = true;
        }
        TimeSpan t = TimeSpan.FromSeconds(timeOffset);
        // Only whole minutes and seconds are shown, so 12.5 seconds reads as 00:12.
        timerText.text = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
        timeOffset--;
    }
}
