/*
 * Builds a month-view date picker. Start clones one template cell into a grid of 42 cells (6 rows
 * of 7), and CreateCalendar fills that grid for the month held in _dateTime. The year and month
 * Prev/Next methods shift _dateTime and redraw, so _dateTime alone decides what is shown. A
 * clicked cell passes its day text to OnDateItemClick, which writes the day plus the month label
 * into _target and closes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CalendarController : MonoBehaviour
{

    /// <summary>
    /// Inst is set in Awake and _calendarInstance in Start; both point at the same component, and
    /// cell clicks reach it through _calendarInstance.
    /// </summary>
    public static CalendarController Inst;

    public GameObject _calendarPanel;
    public Text _yearNumText;
    public Text _monthNumText;
    public Text _target;
    /// <summary>
    /// Template cell; it becomes the first grid cell, and its local position is the top-left origin
    /// for all the others.
    /// </summary>
    public GameObject _item;

    public List<GameObject> _dateItems = new List<GameObject>();
    /// <summary>
    /// Six rows of seven is enough for a 31-day month starting on Saturday, which needs 6 + 31 = 37
    /// cells.
    /// </summary>
    private const int _totalDateNum = 42;

    private DateTime _dateTime;

    public static CalendarController _calendarInstance;

    // Use this for initialization
    void Awake()
    {
        Inst = this;
    }
    void Start()
    {
        _calendarInstance = this;

        Vector3 itemPos = _item.transform.localPosition;

        // The list is rebuilt from the template, so any entries assigned in the Inspector are
        // discarded.
        _dateItems.Clear();
        _dateItems.Add(_item);

        for (int i = 1; i < _totalDateNum; i++)
        {
            GameObject item = Instantiate(_item);
            // Clones are named Item2 to Item42, with the template counting as the first.
            item.name = "Item" + (i + 1);
            item.transform.SetParent(_item.transform.parent);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            // Column i % 7 moves right 31 units and row i / 7 moves down 25; for i = 9 that is
            // column 2, row 1, giving x + 62 and y - 25.
            item.transform.localPosition = new Vector3(i % 7 * 31 + itemPos.x, itemPos.y - i / 7 * 25, itemPos.z);
            _dateItems.Add(item);
        }

        _dateTime = DateTime.Now;
        CreateCalendar();
    }

    void CreateCalendar()
    {
        // Steps back Day - 1 days to the first of the month and keeps the time of day; for the
        // 15th it subtracts 14.
        DateTime firstDay = _dateTime.AddDays(-(_dateTime.Day - 1));
        // Number of leading blank cells, with Sunday in column 0; a month starting on Wednesday
        // leaves cells 0 to 2 empty.
        int index = GetDays(firstDay.DayOfWeek);

        int date = 0;
        for (int i = 0; i < _totalDateNum; i++)
        {
            Text label = _dateItems[i].GetComponentInChildren<Text>();
            // Every cell is hidden first and shown again only if it gets a day, so cells left over
            // from a longer month disappear.
            _dateItems[i].SetActive(false);
            if (i >= index)
            {
                // Filling stops once adding date days leaves the month. With a Wednesday start and
                // 30 days, cells 3 to 32 show 1 to 30 and cells 33 to 41 stay hidden.
                if (firstDay.AddDays(date).Month == firstDay.Month)
                {
                    _dateItems[i].SetActive(true);
                    label.text = (date + 1).ToString();
                    date++;
                }
            }
        }

        _yearNumText.text = _dateTime.Year.ToString();
        // Builds a zero-padded month between slashes followed by the year; month 3 gives /03/ and
        // then the year. OnDateItemClick appends this text after the day.
        if(_dateTime.Month == 1)
        {
            _monthNumText.text = "/01/"+ _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 2)
        {
            _monthNumText.text = "/02/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 3)
        {
            _monthNumText.text = "/03/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 4)
        {
            _monthNumText.text = "/04/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 5)
        {
            _monthNumText.text = "/05/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 6)
        {
            _monthNumText.text = "/06/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 7)
        {
            _monthNumText.text = "/07/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 8)
        {
            _monthNumText.text = "/08/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 9)
        {
            _monthNumText.text = "/09/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 10)
        {
            _monthNumText.text = "/10/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 11)
        {
            _monthNumText.text = "/11/" + _dateTime.Year.ToString();
        }
        else if (_dateTime.Month == 12)
        {
            _monthNumText.text = "/12/" + _dateTime.Year.ToString();
        }
    }
    /// <summary>
    /// Maps a weekday to its grid column with Sunday first. The values equal the DayOfWeek
    /// numbering, and any unlisted value falls through to 0.
    /// </summary>
    int GetDays(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday: return 1;
            case DayOfWeek.Tuesday: return 2;
            case DayOfWeek.Wednesday: return 3;
            case DayOfWeek.Thursday: return 4;
            case DayOfWeek.Friday: return 5;
            case DayOfWeek.Saturday: return 6;
            case DayOfWeek.Sunday: return 0;
        }
        return 0;
    }
    public void YearPrev()
    {
        _dateTime = _dateTime.AddYears(-1);
        CreateCalendar();
    }
    public void YearNext()
    {
        _dateTime = _dateTime.AddYears(1);
        CreateCalendar();
    }
    public void MonthPrev()
    {
        // AddMonths clamps the day to the target month's length, so the 31st moved into a 30-day
        // month becomes the 30th. Redrawing reads only the year and month, so the clamping does
        // not change the grid.
        _dateTime = _dateTime.AddMonths(-1);
        CreateCalendar();
    }
    public void MonthNext()
    {
        _dateTime = _dateTime.AddMonths(1);
        CreateCalendar();
    }
    public void OnDateItemClick(string day)
    {
        RummySoundManager.Inst.OnClickBtnSound();
        // Hides the placeholder by scaling it to zero; GameObject.Find needs an active object with
        // exactly this name.
        GameObject.Find("DateOfBirthinputsPlaceholder").transform.localScale = Vector3.zero;
        // The day is not padded, so day 7 in March gives 7/03/ followed by the year.
        _target.text = day + _monthNumText.text;
        print("_target.text "+ _target.text);
        _calendarPanel.SetActive(false);
    }
    /// <summary>
    /// Only shows the panel; the grid keeps whichever month was drawn last.
    /// </summary>
    public void ShowCalander()
    {
        _calendarPanel.SetActive(true);
    }
}
