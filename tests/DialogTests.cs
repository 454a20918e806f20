/*
 * Drives the game's dialogs end to end through the Table base. Start or ResumeNearWin sets up a
 * table, Run plays scripted clicks and waits by object name, and the assertions then read the
 * dialogs, GameControl, PlayerPrefs and the singletons. The waits let the show and hide animations
 * finish before the next click or check. Output collects what a step prints, so sounds, alarms and
 * score submissions are checked by their printed lines.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game menu and bottom bar, options, statistics, the daily calendar,
/// seven days, the leaderboard, reminders, sound and Google Play.
/// </summary>
public class DialogTests : Table
{
	[Fact]
	public void GameMenuOpensAndCancelsAndTheBottomBarHidesAndShows()
	{
		Start();
		// The menu button opens the game tip box; after cancel, the 0.6 s wait covers its closing.
		Run("click uiGameBtn");
		Assert.True(gc.uiGameTipBox.IsShowing());
		Run("click uiCancelBtn", "wait 0.6");
		Assert.False(gc.uiGameTipBox.IsShowing());

		UIBottom bottom = Player.Find("UIBottom").GetComponent<UIBottom>();
		// The up-down button moves the bottom bar 100 units down, from -280 to -380, and hides its
		// menu; a click on the backdrop brings it back.
		Run("click uiUpDownBtn", "wait 1.1");
		Assert.False(bottom.menuShowing);
		// Vector3 == allows small float error, so the animated position can be compared to the
		// exact target.
		Assert.True(bottom.transform.localPosition == new Vector3(0, -380, 0));
		Run("click uiBackGroundGo", "wait 1.1");
		Assert.True(bottom.menuShowing);
		Assert.True(bottom.transform.localPosition == new Vector3(0, -280, 0));
	}

	[Fact]
	public void OptionTogglesAreSavedAtOnce()
	{
		Start();
		// Each toggle is written to PlayerPrefs at once, before the dialog is confirmed.
		Run("click uiOptionBtn", "click uiSound", "click uiDraw3", "click uiOption/uiHint");
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		Assert.Equal(3, PlayerPrefs.GetInt("cardMode", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("hint", 1));
		Run("click uiOption/uiConfirm", "wait 0.3");
		Assert.False(gc.uiOption.gameObject.activeSelf);
		// Draw-three mode takes effect on the next deck tap.
		Tap(gc.cardDeck.GetTopCard());
		Assert.Equal(3, gc.cardDraw.cardStack.Count);
	}

	[Fact]
	public void PickersApplyBackdropCardBackAndCardFrontToTheTable()
	{
		Start();
		Run("click uiOptionBtn", "click uiBackdropBtn");
		// The backdrop picker lists three textures; item 1 is BG02, which the done button applies
		// to both the table and the option preview.
		Assert.Equal(new[] { "BG01", "BG02", "BG03" }, gc.uiOption.uiBackdrop.itemList.Select(i => i.textureName));
		Click(gc.uiOption.uiBackdrop.itemList[1]);
		Run("click uiBackdrop/uiDoneBtn", "wait 0.3");
		Assert.Equal("BG02", gc.uiBackdrop.mainTexture.name);
		Assert.Equal("BG02", gc.uiOption.uiBackdropTexture.mainTexture.name);

		Run("click uiCardBackBtn");
		// Item 2 of the card back picker puts Card-Back-BG-03 on the cards and the preview.
		Click(gc.uiOption.uiCardBack.itemList[2]);
		Run("click uiCardBack/uiDoneBtn", "wait 0.3");
		Assert.Equal("Card-Back-BG-03", gc.cardDeck.GetTopCard().cardBack.spriteName);
		Assert.Equal("Card-Back-BG-03", gc.uiOption.uiCardBackSprite.spriteName);

		Run("click uiCardFrontBtn", "click uiCardFront1", "click uiCardFront/uiDoneBtn", "wait 0.3");
		CardBase card = gc.cardAnchorList[0].GetTopCard();
		// Card front 1 switches each card to its second style object.
		Assert.True(card.styleGo[1].activeSelf && !card.styleGo[0].activeSelf);
		Assert.Equal("Card-Style-02", gc.uiOption.uiCardFrontSprite.spriteName);
	}

	[Fact]
	public void StatisticsShowTheLostGameAndResetClearsThem()
	{
		Start();
		// One draw makes a move, so the new game books a loss: 1 game played and 0% won in
		// draw-one mode.
		Tap(gc.cardDeck.GetTopCard());
		Run("click uiGameBtn", "click uiNewGameBtn", "wait 0.6", "click uiGameBtn", "click uiStatsBtn");
		Assert.Equal("1", gc.uiStatistics.uiTotalGamesPlayed.text);
		Assert.Equal("0%", gc.uiStatistics.uiDraw1WinPercentage.text);
		Run("click uiResetBtn");
		// Reset clears both the shown text and the stored TotalStats.
		Assert.Equal("0", gc.uiStatistics.uiTotalGamesPlayed.text);
		Assert.Equal(0, Singleton<TotalStats>.Instance.GetDraw1Stats().gamePlayed);
	}

	[Fact]
	public void CalendarPlaysTheLineOfTheSelectedDay()
	{
		Start();
		Run("click uiRankBtn");
		// The calendar hides the table and selects today, which is not yet solved.
		Assert.False(gc.uiTable.activeSelf);
		Assert.Equal(DateTime.Today.ToString("MMMM") + " " + DateTime.Today.Day, gc.uiDaily.uiDayTitle.text);
		Assert.Equal("Unsolved", gc.uiDaily.uiDayState.text);
		Run("click uiPlayButton", "wait 0.4");
		Assert.True(gc.uiTable.activeSelf);
		Assert.Equal(GameControl.GameType.daily, gc.gameType);
		Assert.Equal(DateTime.Today, gc.gameDateTime);
		string[] dealt = gc.cardAnchorList.Select(a => a.GetTopCard().ToString()).ToArray();
		// The same date deals the same line. Only the column tops are compared, because the deck's
		// unnamed cards are shuffled again.
		gc.StartDailyGame(DateTime.Today);
		Assert.Equal(dealt, gc.cardAnchorList.Select(a => a.GetTopCard().ToString()));

		Run("click uiRankBtn", "click uiInfoButton");
		// The info dialog shows one of its three pages at a time.
		Assert.Equal(new[] { true, false, false }, gc.uiDaily.uiDailyInfo.uiPageList.Select(p => p.activeSelf));
		Run("click uiPageNextBtn");
		Assert.Equal(new[] { false, true, false }, gc.uiDaily.uiDailyInfo.uiPageList.Select(p => p.activeSelf));
		Run("click uiCheckToggle");
		// The check toggle turns reminders off in GameSetting.
		Assert.Equal(0, Singleton<GameSetting>.Instance.notify);
	}

	[Fact]
	public void DailyWinPlaysTheCrownOnTheCalendarAfterTheWinScreen()
	{
		// The resumed daily game is one tap from the win.
		ResumeNearWin("daily", 0);
		Tap(gc.cardAnchorList[0].GetTopCard());
		Assert.True(gc.isWin);
		Assert.True(Singleton<DataDaily>.Instance.Solved(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day));
		// The waits let the win screen close and the calendar's crown animation play.
		Run("wait 2.4", "click uiConformBtn", "wait 4.5");
		Assert.True(gc.uiDaily.gameObject.activeSelf);
		UIDate today = gc.uiDaily.dateList.Single(d => d.Equal(DateTime.Today));
		Assert.True(today.uiIconPlatinumCrown.activeSelf);
		Assert.Equal("This Month: 1", gc.uiDaily.uiMonthWinTimes.text);

		// every day up to today solved, and the month before: the last playable day is selected
		DateTime last = DateTime.Today.AddDays(-DateTime.Today.Day);
		// On the 15th, last is the final day of the month before, and the loop scores every day
		// from the first of that month through the 14th.
		for (DateTime day = last.AddDays(1 - last.Day); day < DateTime.Today; day = day.AddDays(1))
			Singleton<DataDaily>.Instance.SetTodayScore(day.Year, day.Month, day.Day, 100);
		Run("click uiDaily/uiCloseButton", "wait 0.3", "click uiRankBtn");
		Assert.Equal(DateTime.Today.ToString("MMMM") + " " + DateTime.Today.Day, gc.uiDaily.uiDayTitle.text);
		// With the month before all solved, stepping back selects its last day.
		Run("click uiPageButtonPrv");
		Assert.Equal(last.ToString("MMMM") + " " + last.Day, gc.uiDaily.uiDayTitle.text);
		Assert.Equal("Solved", gc.uiDaily.uiDayState.text);
		// Replay starts that day's game, so gameDateTime becomes that date.
		Run("click uiReplayButton", "wait 0.4");
		Assert.Equal(last, gc.gameDateTime);
	}

	[Fact]
	public void AWinOnANewDayPlaysItsCellOfTheSevenDays()
	{
		ResumeNearWin("normal", 0);
		Run("click uiGameBtn", "click uiDaily7Btn");
		// The first cell of the seven-days dialog is not marked done before the win.
		UIDaily3Item first = gc.uiDaily3.uiDailyItemGoList[0].GetChild(0).GetComponent<UIDaily3Item>();
		Assert.False(first.uiDoneGo.activeSelf);
		Run("click uiDaily3/uiConfirmBtn", "wait 0.6");
		Tap(gc.cardAnchorList[0].GetTopCard());
		Run("wait 2.4", "click uiConformBtn", "wait 0.6");
		Assert.True(gc.uiDaily3.gameObject.activeSelf);
		// After the win screen closes, the dialog reopens with the first cell marked done.
		Assert.True(first.uiDoneGo.activeSelf);
	}

	[Fact]
	public void LeaderboardListsTodaysScoresAndStartsANewGame()
	{
		ResumeNearWin("normal", 0);
		// A score for yesterday makes the bar count two days after today's win: 2 / 7.
		Singleton<ScoreStats>.Instance.Get7DaysStatus().Insert(0, new ScoreData { date = DateTime.Today.AddDays(-1).ToString("yyyy-M-d"), score = 1 });
		Run("click uiGameBtn", "click uiScoreBtn", "wait 0.1", "click uiDaily2/uiConfirmBtn", "wait 0.3");
		Assert.False(gc.uiDaily2.uiDay7Toggle[0].gameObject.activeSelf);
		Tap(gc.cardAnchorList[0].GetTopCard());
		string score = Singleton<Stats>.Instance.score.ToString();
		Run("wait 2.4", "click uiConformBtn", "click uiGameBtn", "click uiScoreBtn", "wait 0.1");
		// Today's best row holds the new score, and the second row stays at "--".
		Assert.Equal(score, gc.uiDaily2.todayItemList[0].uiScore.text);
		Assert.True(gc.uiDaily2.todayItemList[0].uiBestGo.activeSelf);
		Assert.Equal("--", gc.uiDaily2.todayItemList[1].uiScore.text);
		Assert.Equal(score, gc.uiDaily2.day7ItemList[0].uiScore.text);
		Assert.Equal(2f / 7, gc.uiDaily2.uiDay7Bar.value);
		Assert.True(gc.uiDaily2.uiDay7Toggle[0].gameObject.activeSelf && gc.uiDaily2.uiDay7Toggle[0].value);
		Run("click uiDaily2/uiNewGameBtn", "wait 0.4");
		Assert.False(gc.isWin);
		// A new game from the leaderboard deals a fresh table with 24 cards in the deck.
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
	}

	[Fact]
	public void GoingToTheBackgroundSetsRemindersAndComingBackClearsThem()
	{
		Start();
		string paused = Output(() => Run("pause"));
		// With reminders on, pausing schedules three alarms and resuming cancels them; with notify
		// at 0, OnApplicationPause sets none.
		Assert.Equal(3, Regex.Matches(paused, "AlarmReceiver.startAlarm\\(SolitairePushLocalNotification, Solitaire, ").Count);
		Assert.Contains("AlarmReceiver.cancelAlarm(SolitairePushLocalNotification)", Output(() => Run("resume")));
		Singleton<GameSetting>.Instance.notify = 0;
		Assert.DoesNotContain("startAlarm", Output(() => Run("pause")));
	}

	[Fact]
	public void SoundsPlayUntilTheSoundOptionIsOff()
	{
		Start();
		// The menu's slide sound is printed; once the sound option is off, nothing is printed.
		Assert.Contains("Sound: main_menu_slide_in-wav", Output(() => Run("click uiGameBtn")));
		Run("click uiCancelBtn", "wait 0.6", "click uiOptionBtn", "click uiSound", "click uiOption/uiConfirm", "wait 0.3");
		Assert.DoesNotContain("Sound:", Output(() => Run("click uiGameBtn")));
	}

	[Fact]
	public void SignedInToGooglePlayAWinSubmitsScoreMovesAndTime()
	{
		ResumeNearWin("normal", 0);
		// A click on a site before signing in submits nothing.
		Assert.DoesNotContain("submitScore", Output(() => Run("click CardSite_0")));
		Run("click uiGooglePlusBtn");
		Assert.Equal(1, Singleton<MelroRexAndroid>.Instance.socialSignedIn());
		Assert.Equal(1, PlayerPrefs.GetInt("googleSigned"));
		string won = Output(() => Tap(gc.cardAnchorList[0].GetTopCard()));
		// The winning tap submits the score, the moves and the time.
		Assert.Contains("submitScore score = " + Singleton<Stats>.Instance.score, won);
		Assert.Contains("submitScore moves = 61", won);
		Assert.Contains("submitScore time = 100000", won);
	}
}
