/*
 * Dialog with two tabs, one for today's top scores and one for the last seven days. Awake creates
 * numbered row items under placeholder objects and wires the tab toggles and buttons. Start and
 * every OnShow refresh all four views from ScoreStats. The seven-day bar marks the days that have
 * a score, lights the crowns for record entries 0, 2 and 6, and shows the fraction of the seven
 * days won. Holding a press on the tip background shows today's summary while the press lasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDaily2 : UIDialog
{

    public UIButton uiScoreBtn;
    public UIButton uiNewGameBtn;
    public UIButton uiConfirmBtn;

    /// <summary>
    /// Index 0 is the today tab and index 1 is the seven-day tab; OnToggleChange reads only these
    /// two.
    /// </summary>
    public List<UIToggle> uiTabToggle;

    /// <summary>
    /// Placeholder objects; Awake puts one row item under each.
    /// </summary>
    public List<GameObject> todayList;
    public List<GameObject> day7List;
    public List<GameObject> day30List;

    /// <summary>
    /// Rebuilt in Awake from the placeholder lists, so any values set in the Inspector are
    /// replaced.
    /// </summary>
    public List<UIDaily2Item> todayItemList;
    public List<UIDaily2Item> day7ItemList;
    public List<UIDaily2Item> day30ItemList;

    public GameObject todayGo;
    public GameObject day7Go;
    public GameObject day30Go;

    /// <summary>
    /// Turned on when the record entry at index 0, 2 or 6 has a score above zero.
    /// </summary>
    public UIToggle uiCrown01;
    public UIToggle uiCrown03;
    public UIToggle uiCrown07;

    /// <summary>
    /// Parallel to the seven-day records by index; the record marker takes the place of the toggle
    /// on the best day.
    /// </summary>
    public List<UIToggle> uiDay7Toggle;
    public List<GameObject> uiDay7Record;

    public UIProgressBar uiDay7Bar;

    public GameObject uiTodayTipGo;
    
    public GameObject uiTipBGGo;

    public UILabel uiTodayTipScore;
    public UILabel uiTodayTipTime;
    public UILabel uiTodayTipMoves;
    public UILabel uiTodayTipDate;


    // Use this for initialization
    void Awake()
    {
        foreach (var item in uiTabToggle)
        {
            // Each tab toggle's change triggers OnToggleChange, which reshows the panels.
            EventDelegate.Add(item.onChange, OnToggleChange);
        }

        todayItemList = new List<UIDaily2Item>();
        for (int i = 0; i < todayList.Count; i++)
        {
            UIDaily2Item item = UIDaily2Item.Create(todayList[i].transform);
            todayItemList.Add(item);
            item.SetEmpty();
            // Numbers start at 1 for display.
            item.SetNum(i + 1);
        }

        day7ItemList = new List<UIDaily2Item>();
        for (int i = 0; i < day7List.Count; i++)
        {
            UIDaily2Item item = UIDaily2Item.Create(day7List[i].transform);
            day7ItemList.Add(item);
            item.SetEmpty();

            item.SetNum(i + 1);

        }

        // Crown toggles start off here; each refresh sets them again from the seven days.
        uiCrown01.value = false;
        uiCrown03.value = false;
        uiCrown07.value = false;

        EventDelegate.Add(uiConfirmBtn.onClick, OnConfirmBtn);
        EventDelegate.Add(uiNewGameBtn.onClick, OnNewGameBtn);
        
        // Added with += so any handlers already on the listener are kept.
        UIEventListener.Get(uiTipBGGo).onPress += OnTipBGPress;
        
    }

    void Start()
    {
        RefreshTopList();
        Refresh7DaysBar();
        RefreshTodayTip();
        RefreshDay7TopList();

        // Selecting the first tab makes today's panel the one shown first.
        uiTabToggle[0].value = true;
    }

    protected override void OnShow()
    {
        RefreshTopList();
        Refresh7DaysBar();
        RefreshTodayTip();
        RefreshDay7TopList();
        // The tip stays hidden until the background is pressed.
        uiTodayTipGo.SetActive(false);
    }

    void RefreshTodayTip()
    {
        // Every field starts as "--" and stays that way when today has no scores.
        uiTodayTipDate.text = System.DateTime.Now.ToString("yyyy-M-d");
        uiTodayTipScore.text = "--";
        uiTodayTipTime.text = "--";
        uiTodayTipMoves.text = "--";

        var ret = Singleton<ScoreStats>.Instance.GetTodayTopScore();
        if (ret.Count > 0)
        {
            // -1 means "not set yet", so the first entry always sets each value.
            int maxScore = -1;
            int minTime = -1;
            int minMoves = -1;

            // The three values are taken independently and may come from different games: entries
            // (500, 120 s, 80 moves) and (700, 150 s, 60 moves) give 700, 120 s and 60.
            foreach (var item in ret)
            {
                if (maxScore == -1 || item.score > maxScore)
                {
                    maxScore = item.score;
                }

                if (minTime == -1 || item.time < minTime)
                {
                    minTime = item.time;
                }

                if (minMoves == -1 || item.moves < minMoves)
                {
                    minMoves = item.moves;
                }
            }
            uiTodayTipScore.text = "" + maxScore;
            uiTodayTipTime.text = "" + Utils.FormatTime(minTime);
            uiTodayTipMoves.text = "" + minMoves;
        }

    }

    void RefreshTopList()
    {
        List<ScoreData> todayTopList = Singleton<ScoreStats>.Instance.GetTodayTopScore();
        Debug.Log("todayTopList.Count = " + todayTopList.Count + ", todayList.Count = " + todayList.Count);

        // Stops at the shorter of the two lists; rows past the end are left as they were.
        for (int i = 0; i < todayTopList.Count && i < todayList.Count; i++)
        {
            UIDaily2Item item = todayItemList[i];

            Debug.Log("UIDaily2Item item == null ? " + (item == null));
            // Only the first entry gets the best marker.
            bool best = i == 0;
            item.SetData(todayTopList[i].date, todayTopList[i].score, best);
        }
    }

    void RefreshDay7TopList()
    {
        List<ScoreData> day7TopList = Singleton<ScoreStats>.Instance.Get7DaysTopScore();
        for (int i = 0; i < day7ItemList.Count; i++)
        {
            // The first zero score ends the fill, and later rows keep their earlier contents.
            if (day7TopList[i].score == 0)
            {
                break;
            }
            UIDaily2Item item = day7ItemList[i];

            Debug.Log("UIDaily2Item item == null ? " + (item == null));
            bool best = i == 0;
            item.SetData(day7TopList[i].date, day7TopList[i].score, best);
        }
    }

	void Refresh7DaysBar()
	{
        // Every marker is reset first, so days that lost their score since the last refresh are
        // cleared.
        foreach (var item in uiDay7Toggle)
		{
			item.value = false;
			item.gameObject.SetActive(true);
		}
        uiCrown01.value = false;
        uiCrown03.value = false;
        uiCrown07.value = false;

        foreach (var item in uiDay7Record)
		{
			item.SetActive(false);
		}

        List<ScoreData> record = Singleton<ScoreStats>.Instance.Get7DaysStatus();

        int maxScore = -1;
        int maxScoreIndex = -1;
        int winCount = 0;

        for (int i = 0; i < record.Count && i < day7List.Count; i++)
        {
            ScoreData data = record[i];

            if (i == 0 && data.score > 0)
			{
				uiCrown01.value = true;
			}
			
			if (i == 2 && data.score > 0)
			{
				uiCrown03.value = true;
			}
			
			if (i == 6 && data.score > 0)
			{
				uiCrown07.value = true;
			}

            uiDay7Toggle[i].value = data.score > 0;

            if (data.score > 0)
			{
                // Strict comparison keeps the earliest day on ties.
                if (data.score > maxScore)
				{
                    maxScoreIndex = i;
                    maxScore = data.score;
				}
                winCount++;
			}
        }

        // The best day's toggle is swapped for its record marker until the next refresh.
        if (maxScoreIndex != -1)
		{
            uiDay7Toggle[maxScoreIndex].gameObject.SetActive(false);
			uiDay7Record[maxScoreIndex].SetActive(true);
		}

        // Always divided by 7: three won days give about 0.43.
        uiDay7Bar.value = (winCount * 1f) / 7;


	}

    void OnToggleChange()
    {
        todayGo.SetActive(uiTabToggle[0].value);
        day7Go.SetActive(uiTabToggle[1].value);
        // The 30-day panel is always hidden here.
        day30Go.SetActive(false);
    }

    void OnConfirmBtn()
    {
        OnClose();
    }

    void OnNewGameBtn()
    {
        // The new game starts only after the dialog has closed.
        closeCallback = delegate ()
        {
            GameControl.gameControl.ShowTable(true);
            GameControl.gameControl.StartNewGame();
        };

        OnClose();
    }

    void OnTipBGPress(GameObject go, bool state)
    {
        // The tip is visible only while the press is held.
        if (state)
        {
            uiTodayTipGo.SetActive(true);
        }
        else
        {
            uiTodayTipGo.SetActive(false);
        }
    }
}
