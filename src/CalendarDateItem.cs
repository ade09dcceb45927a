/*
 * Forwards a clicked cell's own day text to the calendar controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarDateItem : MonoBehaviour
{

    public void OnDateItemClick()
    {
        CalendarController._calendarInstance.OnDateItemClick(this.gameObject.GetComponentInChildren<Text>().text);
    }
}
