/*
 * Win screen that stores the finished game's results in the stats singletons, shows them, and
 * chains follow-up crown animations. SetData runs once per win: it reads Stats, checks for new
 * bests before SetGameStats writes this game, saves score, daily and total data, and counts scored
 * 7-day entries before and after saving. It picks at most one confirmCallback, which OnConfirmBtn
 * runs before hiding. While record badges play, playingAni blocks all buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGameWin : MonoBehaviour
{
	public UILabel uiScore;
	public UILabel uiTime;
	public UILabel uiMoves;
	public UILabel uiTodayBest;
	public UILabel uiRecord;

	public UIButton uiNewGameBtn;
	public UIButton uiStatsBtn;
    public UIButton uiConformBtn;

    public GameObject uiGetCrownAniGo;
    public List<GameObject> uiCrownList;

	public Animation ani;
    public Animation cronAni;
    public Animation bestMoveAni;
    public Animation bestScoreAni;
    public Animation bestTimeAni;

    /// <summary>
    /// While true, all three buttons ignore clicks. It is set only when a record animation runs and
    /// is cleared by WaitForAni 1 s after the record badges start at 1.3 s.
    /// </summary>
    private bool playingAni;
    /// <summary>
    /// Set by SetData when a crown animation should follow; OnConfirmBtn runs confirmCallback only
    /// while this is true.
    /// </summary>
    private bool playGetCrownAni;
    /// <summary>
    /// Deferred action chosen in SetData; it is cleared after running, so a second confirm cannot
    /// repeat it.
    /// </summary>
    private Callback confirmCallback;

    void Awake ()
    {
        uiGetCrownAniGo.SetActive(false);
		uiScore.text = "0";
		uiTime.text = "00:00";
		uiMoves.text = "0";

		EventDelegate.Set(uiNewGameBtn.onClick, OnNewGameBtn);
		EventDelegate.Set(uiStatsBtn.onClick, OnStatsBtn);
        EventDelegate.Set(uiConformBtn.onClick, OnConfirmBtn);

        playingAni = false;
	}

	void OnNewGameBtn()
	{
        if (playingAni)
            return;

		Show (false);
		GameControl.gameControl.ShowTable (true);
		GameControl.gameControl.StartNewGame ();
	}

	void OnStatsBtn()
	{
        if (playingAni)
            return;

		GameControl.gameControl.ShowStatistics ();
	}

    void OnConfirmBtn()
    {
        if (playingAni)
            return;

        if (playGetCrownAni && confirmCallback != null)
        {
            confirmCallback();
            confirmCallback = null;
        }

        Show(false);
    }

    IEnumerator PlayGetBestRecords(bool move, bool score, bool time)
    {
        Debug.Log("PlayGetBestRecords move = " + move + ", score = " + score + ", time = " + time);
        // Badges start 1.3 s after SetData; Rewind restarts each one from its first frame if it
        // already played on an earlier win.
        yield return new WaitForSeconds(1.3f);

        if(move)
        {
            bestMoveAni.Rewind();
            bestMoveAni.Play();
        }

        if (score)
        {
            bestScoreAni.Rewind();
            bestScoreAni.Play();
        }

        if (time)
        {
            bestTimeAni.Rewind();
            bestTimeAni.Play();
        }

        if (move || score || time)
        {
            Singleton<SoundManager>.Instance.PlaySound("new_record");
        }
    }

	public void SetData()
	{
        Singleton<TalkingGameStats>.Instance.WinGame();

        GameControl.gameControl.SetEmptyHistory ();

        // game data
        var gameType = GameControl.gameControl.gameType;
        var gameDateTime = GameControl.gameControl.gameDateTime;

        var stats = Singleton<Stats> .Instance;
        stats.Pause ();
        stats.SetWin ();
        int score = stats.score;
        int timeElapse = stats.timeElapse;
        int moves = stats.moves;
        // cardMode holds the draw count (1 or 3, as UIOption writes it) and selects which set of
        // best records is compared.
        int drawNum = Singleton<GameSetting>.Instance.cardMode;
        // Bests are checked here, before SetGameStats below records this game.
        bool isNewMoves = Singleton<TotalStats>.Instance.IsNewBestMoves(drawNum, moves);
        bool isNewScore = Singleton<TotalStats>.Instance.IsNewBestScore(drawNum, score);
        bool isNewTime = Singleton<TotalStats>.Instance.IsNewBestTime(drawNum, timeElapse);
        // Both flags are evaluated before DataDaily.SetTodayScore runs below, so they describe the
        // daily data as it stood before this game is stored.
        bool isTopScore = Singleton<DataDaily>.Instance.TopScoreInMonth(gameDateTime.Year, gameDateTime.Month, score);
        bool solved = Singleton<DataDaily>.Instance.Solved(gameDateTime.Year, gameDateTime.Month, gameDateTime.Day);

        // set ui data
        uiScore.text = score.ToString();
        uiTime.text = Singleton<Stats>.Instance.time;
        uiMoves.text = moves.ToString ();

        // Both counters start at -1 and grow once per entry with a score above 0, so each ends one
        // below the scored-entry count; for example, 3 scored days before saving and 4 after give
        // lastStatus 2 and currentStatus 3.
        int lastStatus = -1;
        int currentStatus = -1;
        List<ScoreData> scoreList = Singleton<ScoreStats>.Instance.Get7DaysTopScore();
        foreach (var scoreData in scoreList)
        {
            if (scoreData.score > 0)
            {
                lastStatus++;
            }
        }

        // total data
        Singleton<ScoreStats>.Instance.SetTodayScore(score, moves, timeElapse);

        // daily data
        if (gameType == GameControl.GameType.daily)
        {
            Singleton<DataDaily>.Instance.SetTodayScore(gameDateTime.Year, gameDateTime.Month, gameDateTime.Day, score);
        }

        Singleton<TotalStats>.Instance.SetGameStats(Singleton<GameSetting>.Instance.cardMode, true, score, moves, timeElapse);

		List<ScoreData> data = Singleton<ScoreStats> .Instance.GetTodayTopScore ();
		TotalStats.Stats dataAll = Singleton<TotalStats>.Instance.GetTotalStats ();

		// Requires GetTodayTopScore to return at least one entry.
		uiTodayBest.text = data[0].score.ToString();
		uiRecord.text = dataAll.bestScore.ToString();

		List<ScoreData> scoreList2 = Singleton<ScoreStats> .Instance.Get7DaysTopScore ();
		foreach (var scoreData in scoreList2)
		{
			if(scoreData.score > 0)
			{
				currentStatus++;
			}
		}
        Debug.Log("currentStatus = " + currentStatus + ", lastStatus = " + lastStatus);


        playGetCrownAni = false;
        confirmCallback = null;
        // The daily-challenge crown takes priority: the 7-day check below runs only if this branch
        // did not set playGetCrownAni.
        if (GameControl.gameControl.gameType == GameControl.GameType.daily && !solved)
        {
            playGetCrownAni = true;
            confirmCallback = delegate() {
                GameControl.gameControl.ShowUIDaily30WinCrownAni(gameDateTime, isTopScore);
            };
        }

        // A rise in currentStatus means saving this game added a scored entry to the 7-day list;
        // currentStatus becomes the crown index, e.g. 3 for the fourth scored day.
        if (!playGetCrownAni && currentStatus > lastStatus)
        {
            playGetCrownAni = true;
            confirmCallback = delegate() {
                GameControl.gameControl.ShowUIDailyWinCrownAni(currentStatus);
            };
        }

        StartCoroutine(PlayGetBestRecords(isNewMoves, isNewScore, isNewTime));
        if (isNewMoves || isNewScore || isNewTime)
        {
            playingAni = true;
        }

        if (playingAni)
        {
            StartCoroutine(WaitForAni());
        }

        GameControl.gameControl.ShowCards(false);
    }

    IEnumerator WaitForAni()
    {
        yield return new WaitForSeconds(2.3f);
        playingAni = false;
    }

    IEnumerator PlayCrownAni(int index)
    {
        yield return new WaitForSeconds(2.0f);
        GameControl.gameControl.ShowDailyBtnTip(true, 0);
        GameControl.gameControl.ShowUIDailyWinCrownAni(index);
    }

    public void Show(bool show)
    {
        // The object is activated before rewinding, so the victory animation plays from its start
        // on each show.
        gameObject.SetActive(show);
        if(show)
        {
            Singleton<SoundManager>.Instance.PlaySound("victory-wav");
            ani.Rewind();
            ani.Play();
        }
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }
}
