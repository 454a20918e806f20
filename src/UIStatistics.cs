/*
 * Statistics dialog that fills three matching label groups (total, draw-1 and draw-3) from
 * TotalStats. SetStats re-reads every value. It runs on Start, on each OnShow, and after the reset
 * button clears the data, so the labels are refreshed after each of those events.
 */
using UnityEngine;

public class UIStatistics : UIDialog
{
	public UIButton uiResetBtn;
	public UIButton uiConfirmBtn;

    // total
    public UILabel uiTotalGamesPlayed;
    public UILabel uiTotalGamesWon;
    public UILabel uiTotalWiningStreak;
    public UILabel uiTotalWinPercentage;
    public UILabel uiTotalBestMoves;
    public UILabel uiTotalBestTime;
    public UILabel uiTotalBestScore;
    public UILabel uiTotalCumulativeScore;

    // Draw 1
    public UILabel uiDraw1GamesPlayed;
    public UILabel uiDraw1GamesWon;
    public UILabel uiDraw1WiningStreak;
    public UILabel uiDraw1WinPercentage;
    public UILabel uiDraw1BestMoves;
    public UILabel uiDraw1BestTime;
    public UILabel uiDraw1BestScore;
    public UILabel uiDraw1CumulativeScore;

    public UILabel uiDraw3GamesPlayed;
    public UILabel uiDraw3GamesWon;
    public UILabel uiDraw3WiningStreak;
    public UILabel uiDraw3WinPercentage;
    public UILabel uiDraw3BestMoves;
    public UILabel uiDraw3BestTime;
    public UILabel uiDraw3BestScore;
    public UILabel uiDraw3CumulativeScore;
    
	void Awake()
	{
        // Confirm closes through the UIDialog OnClose path; reset acts at once, with no
        // confirmation step.
        EventDelegate.Add(uiConfirmBtn.onClick, OnConfirmBtn);
		EventDelegate.Add(uiResetBtn.onClick, OnResetBtn);
	}

	// Use this for initialization
	void Start () {
		SetStats ();
	}

	void SetStats()
	{
        // total
        TotalStats totalData = Singleton<TotalStats> .Instance;
        // Win percentage and best time come from Stats methods that return text, while the other
        // fields are numbers converted here.
        TotalStats.Stats totalStats = totalData.GetTotalStats();
        uiTotalGamesPlayed.text = totalStats.gamePlayed.ToString();
        uiTotalGamesWon.text = totalStats.gameWon.ToString();
        uiTotalWiningStreak.text = totalStats.winningStreak.ToString();
        uiTotalWinPercentage.text = totalStats.WinPercentage();
        uiTotalBestMoves.text = totalStats.bestMoves.ToString();
        uiTotalBestTime.text = totalStats.BestTime();
        uiTotalCumulativeScore.text = totalStats.cumulativeScore.ToString();
        uiTotalBestScore.text = totalStats.bestScore.ToString();

        // draw 1
        TotalStats.Stats stats1 = totalData.GetDraw1Stats();
        uiDraw1GamesPlayed.text = stats1.gamePlayed.ToString();
        uiDraw1GamesWon.text = stats1.gameWon.ToString();
        uiDraw1WiningStreak.text = stats1.winningStreak.ToString();
        uiDraw1WinPercentage.text = stats1.WinPercentage();
        uiDraw1BestMoves.text = stats1.bestMoves.ToString();
        uiDraw1BestTime.text = stats1.BestTime();
        uiDraw1CumulativeScore.text = stats1.cumulativeScore.ToString();
        uiDraw1BestScore.text = stats1.bestScore.ToString();

        // draw 3
        TotalStats.Stats stats3 = totalData.GetDraw3Stats();
        uiDraw3GamesPlayed.text = stats3.gamePlayed.ToString();
        uiDraw3GamesWon.text = stats3.gameWon.ToString();
        uiDraw3WiningStreak.text = stats3.winningStreak.ToString();
        uiDraw3WinPercentage.text = stats3.WinPercentage();
        uiDraw3BestMoves.text = stats3.bestMoves.ToString();
        uiDraw3BestTime.text = stats3.BestTime();
        uiDraw3CumulativeScore.text = stats3.cumulativeScore.ToString();
        uiDraw3BestScore.text = stats3.bestScore.ToString();
	}

	void OnConfirmBtn()
    {
        OnClose();
    }
	
	void OnResetBtn()
	{
		// Clears the stored data, then SetStats redraws the labels; without that call they would
		// keep the old figures.
		Singleton<TotalStats>.Instance.ResetData ();
		SetStats ();
	}

    protected override void OnShow()
    {
        // Refreshes on every opening, since a game may have changed the stats after Start ran.
        SetStats();
    }
}
