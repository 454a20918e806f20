/*
 * Draws a month calendar of daily challenges, limited to the current month and the month before
 * it, and starts the game for the chosen day. Awake builds the 42 reusable cells once. Every
 * redraw goes through ShowMonthData, which reads scores from DataDaily, places crowns, puts the
 * platinum crown on the highest-scoring day and picks a selected cell. SetSelectedData then fills
 * the day panel and chooses between the play and replay buttons. Playing stores a closeCallback
 * that starts the daily game for selectedDate once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Month calendar for daily challenges: a fixed 6x7 grid of day cells reused for whichever month is
/// shown, which is only ever the current month or the one before it.
/// </summary>
public class UIDaily : UIDialog
{
    public GameObject DatePrefab;

    public Transform dateObjParent;

    public UILabel uiTitle;
    public UILabel uiDayTitle;
    public UILabel uiDayState;

    public UILabel uiMonthWinTimes;
    public UILabel uiAllWinTimes;

    public UIButton uiPageButtonNext;
    public UIButton uiPageButtonPrv;
    public UIButton uiPlayButton;
    public UIButton uiCloseButton;
    public UIButton uiLeaderButton;
    public UIButton uiReplayButton;
    public UIButton uiInfoButton;

    public UIDaily30GetCrown uiGetCrown;

    public UIToggle uiCheckToggle;

    public UIDailyInfo uiDailyInfo;

    /// <summary>
    /// Cell whose day the side panel describes and the play buttons start; ShowMonthData resets it
    /// to null and then picks it again.
    /// </summary>
    protected UIDate selectedDate;

    public List<UIDate> dateList = new List<UIDate>();

    /// <summary>
    /// Stays zero until the first month is drawn; OnShow treats zero as "nothing shown yet".
    /// </summary>
    protected int showingYear;
    protected int showingMonth;
    /// <summary>
    /// Builds the 42 cells once; ShowMonthData later fills them by index, so the order added here
    /// (row by row, Sunday-first columns) must match that indexing.
    /// </summary>
    void Awake()
    {
        // The notify setting is stored as 1 or 0, so any value other than 1 leaves the toggle off.
        uiCheckToggle.value = Singleton<GameSetting>.Instance.notify == 1;

        EventDelegate.Set(uiPageButtonNext.onClick, OnNextBtn);
        EventDelegate.Set(uiPageButtonPrv.onClick, OnPrvBtn);
        EventDelegate.Set(uiPlayButton.onClick, OnPlayBtn);
        // Replay and play share one handler, so both start the selected day.
        EventDelegate.Set(uiReplayButton.onClick, OnPlayBtn);
        EventDelegate.Set(uiCloseButton.onClick, OnCloseBtn);
        EventDelegate.Set(uiLeaderButton.onClick, OnLeaderBoardBtn);
        EventDelegate.Set(uiCheckToggle.onChange, OnNotifyChange);
        EventDelegate.Set(uiInfoButton.onClick, OnInfoBtn);        
        for (int row = 0; row < 6; row++)
        {
            // Rows step down 70 units and columns step right 80 units, so cell index = row * 7 +
            // column.
            int y = -70 * row;
            for (int column = 0; column < 7; column++)
            {
                int x = 80 * column;
                Vector3 position = new Vector3(x, y, 0);

                UIDate date = UIDate.Create(dateObjParent, position);
                // The listener passes the GameObject, and OnDateClick reads the UIDate component
                // from it.
                UIEventListener.Get(date.gameObject).onClick = OnDateClick;
                dateList.Add(date);
            }
        }
    }

    protected override void OnShow()
    {
        // The crown overlay starts hidden; only the win animation coroutine shows it.
        uiGetCrown.Show(false);

        if (showingYear == 0 || showingMonth == 0)
        {
            // The first show opens the current month and sets the page buttons so that only the
            // previous month can be reached.
            OnNextBtn();
        }
        else
        {
            // Later shows redraw the last month seen, so scores earned since then appear.
            ShowMonthData(showingYear, showingMonth);
        }
    }

    public void ShowUIDailyWinCrownAni(System.DateTime dt, bool topScore, Callback callback)
    {       
        gameObject.SetActive(true);
        // The caller's callback becomes the close callback for this dialog.
        closeCallback = callback;
        StartCoroutine(DoShowUIDailyWinCrownAni(dt, topScore));
    }
    
    /// <summary>
    /// Shows the overlay for 3 s, then animates the crown on the won day's cell if that month is on
    /// screen, waits 1 s and redraws the whole month.
    /// </summary>
    System.Collections.IEnumerator DoShowUIDailyWinCrownAni(System.DateTime dt, bool topScore)
    {
        Debug.Log("DoShowUIDailyWinCrownAni DateTime = " + dt.ToString());
        uiGetCrown.Show(true);
        yield return new WaitForSeconds(3f);

        uiGetCrown.Show(false);

        if (showingYear == dt.Year && showingMonth == dt.Month)
        {
            foreach (var item in dateList)
            {
                // Equal skips hidden cells, so leftover padding cells from an earlier month cannot
                // match.
                if (item.Equal(dt))
                {
                    if (topScore)
                    {
                        item.ShowPlatinumCrown(true, true);
                    }
                    else
                    {
                        item.ShowCrown(true, true);
                    }
                    break;
                }
            }
        }

        yield return new WaitForSeconds(1f);
        // A full redraw reapplies every crown and moves the platinum crown if the new score is now
        // the highest.
        ShowMonthData(showingYear, showingMonth);
    }
    
    void OnNotifyChange()
    {
        // Saved at once, so the choice survives a restart.
        Singleton<GameSetting>.Instance.notify = uiCheckToggle.value ? 1 : 0;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnLeaderBoardBtn()
    {
        GameControl.gameControl.ShowLeaderBoard();
    }

    void OnInfoBtn()
    {
        uiDailyInfo.Show(true, null);
    }

    void OnCloseBtn()
    {
        OnClose();
    }

    void OnPlayBtn()
    {
        // The callback reads selectedDate only when it runs, after the close.
        closeCallback = delegate ()
        {
            GameControl.gameControl.ShowTable(true);
            DateTime date = new DateTime(selectedDate.year, selectedDate.month, selectedDate.day);
            GameControl.gameControl.StartDailyGame(date);
        };
        OnClose();
    }

    void OnNextBtn()
    {
        // Next always goes to the current month; no later month exists, so Next hides itself and
        // Previous appears.
        uiPageButtonNext.gameObject.SetActive(false);
        uiPageButtonPrv.gameObject.SetActive(true);

        ShowMonthData(DateTime.Today.Year, DateTime.Today.Month);
    }

    void OnPrvBtn()
    {
        uiPageButtonNext.gameObject.SetActive(true);
        uiPageButtonPrv.gameObject.SetActive(false);

        int year = DateTime.Today.Year;
        int month = DateTime.Today.Month;

        // In January the month becomes 0, so it wraps to 12 of the previous year.
        month--;
        if (month == 0)
        {
            month = 12;
            year--;
        }
        ShowMonthData(year, month);
    }

    void ShowMonthData(int year, int month)
    {
        showingYear = year;
        showingMonth = month;

        DateTime firstDay = new DateTime(year, month, 1);
        // "MMMM" gives the full month name in the current culture.
        uiTitle.text = firstDay.ToString("MMMM");

        int todayDay = DateTime.Today.Day;
        int daysInMonth = DateTime.DaysInMonth(year, month);
        // DayOfWeek counts Sunday as 0, so this equals the number of blank leading cells; a month
        // starting on Wednesday gives 3 and puts day 1 in cell 3.
        int startDayOfWeek = (int)firstDay.DayOfWeek;
        int cellIndex = 0;
        // Cell of today: with a start of 3 and today the 10th, cell 12.
        int todayIndex = (startDayOfWeek + todayDay - 1);

        if (month != DateTime.Today.Month)
        {
            // Any month other than the current one is the previous month here, so its last day
            // acts as "today" and every day stays playable.
            todayIndex = (startDayOfWeek + daysInMonth - 1);
        }
        int topScore = -1;
        DataDaily dataDaily = Singleton<DataDaily>.Instance;
        UIDate topDateItem = null;
        uiMonthWinTimes.text = "This Month: " + dataDaily.GetCompleteCount(year, month);
        uiAllWinTimes.text = "All Time: " + dataDaily.allTimeCrown;
        
        Debug.Log("ShowMonthData year = " + year + ", month = " + month);
        Debug.Log("todayIndex = " + todayIndex + ", days = " + daysInMonth);
        selectedDate = null;

        // Six rows hold every month, even 31 days starting on Saturday (index 6 + 31 = 37 cells).
        for (int row = 0; row < 6; row++)
        {
            for (int column = 0; column < 7; column++)
            {
                cellIndex = row * 7 + column;
                UIDate item = dateList[cellIndex];
                // Cell 12 with a start of 3 gives day 10; padding cells get values outside
                // 1..daysInMonth but are hidden below.
                int dayValue = cellIndex + 1 - startDayOfWeek;

                if (cellIndex >= startDayOfWeek && cellIndex < startDayOfWeek + daysInMonth)
                {

                    item.Show(true);

                    bool selected = false;
                    if (month == DateTime.Today.Month)
                    {
                        // Set clears both crowns and the selection marker, so stale icons from the
                        // last redraw go away before scores are applied.
                        item.Set(year, month, dayValue, false, false, false, cellIndex <= todayIndex);
                        //compare with today, if before, set clickable
                        if (cellIndex > todayIndex)
                        {
                            item.SetClickable(false);
                            // Skipping the rest means future days never get a crown and are never
                            // selected.
                            continue;
                        }
                        else
                        {
                            item.SetClickable(true);
                        }
                    }
                    else
                    {
                        item.Set(year, month, dayValue, false, false, false, true);
                        item.SetClickable(true);
                    }

                    // Any score above zero counts as solved.
                    int score = dataDaily.GetScore(year, month, dayValue);
                    if (score > 0)
                    {
                        item.ShowCrown(true);
                        // Strict comparison keeps the earliest day when two days tie, because
                        // cells are scanned in date order.
                        if (score > topScore)
                        {
                            topDateItem = item;
                            topScore = score;
                        }

                    }
                    else
                    {
                        // Each unsolved playable day becomes the selection in turn, so the last
                        // unsolved day up to today ends up selected; if every day is solved the
                        // last playable day (today, or the month's last day) is selected.
                        selected = true;
                    }

                    

                    if (selected || (selectedDate == null && cellIndex == todayIndex))
                    {
                        // Only one cell may show the selection marker, so the previous one is
                        // cleared first.
                        if (selectedDate != null)
                        {
                            selectedDate.SetSelected(false);
                        }
                        selectedDate = item;
                        selectedDate.SetSelected(true);

                        SetSelectedData(selectedDate.year, selectedDate.month, selectedDate.day);
                    }
                }
                else
                {
                    item.Show(false);
                }
            }

        }
        if (topDateItem != null)
        {
            // ShowPlatinumCrown(true) hides the normal crown on this cell, so the platinum crown
            // replaces it.
            topDateItem.ShowPlatinumCrown(true);
        }
    }

    void OnDateClick(GameObject go)
    {
        UIDate date = go.GetComponent<UIDate>();
        // Future days of the current month are not clickable, so clicks on them change nothing.
        if (date.clickable)
        {
            if (selectedDate != null)
            {
                selectedDate.SetSelected(false);
            }
            selectedDate = date;

            selectedDate.SetSelected(true);

            SetSelectedData(date.year, date.month, date.day);
        }
    }

    /// <summary>
    /// Reads the score again for the chosen day; a solved day swaps the play button for the replay
    /// button, and the title reads like "March 5".
    /// </summary>
    void SetSelectedData(int year, int month, int day)
    {
        int score = Singleton<DataDaily>.Instance.GetScore(year, month, day);

        Debug.Log("SetSelectedData = " + year + "-" + month + "-" + day);

        DateTime d = new DateTime(year, month, day);
        uiDayTitle.text = d.ToString("MMMM") + " " + day;

        if (score > 0)
        {
            uiDayState.text = "Solved";
            uiPlayButton.gameObject.SetActive(false);
            uiReplayButton.gameObject.SetActive(true);
        }
        else
        {
            uiDayState.text = "Unsolved";
            uiPlayButton.gameObject.SetActive(true);
            uiReplayButton.gameObject.SetActive(false);
        }
    }
}
