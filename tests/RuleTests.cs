/*
 * Tests what columns accept and how daily scores are kept, on the Table fixture. The first test
 * resumes a near-won layout and asks columns whether they take given cards. The second records
 * daily scores, then starts again to check they were kept.
 */
using System;
using Xunit;

/// <summary>
/// The rules that play rests on: what a column takes, and the daily scores.
/// </summary>
public class RuleTests : Table
{
	[Fact]
	public void ColumnsTakeAKingWhenEmptyElseOneRankLowerOfTheOtherColour()
	{
		ResumeNearWin("normal", 0, 2);
		CardBase queen = gc.cardSiteList[0].GetTopCard();
		CardBase king = gc.cardAnchorList[0].GetTopCard();
		Assert.True(gc.cardAnchorList[1].CanDropCard(queen));
		Assert.False(gc.cardAnchorList[0].CanDropCard(queen));
		Assert.True(gc.cardAnchorList[2].CanDropCard(king));
		Assert.False(gc.cardAnchorList[2].CanDropCard(queen));
		// A card from deeper in the first site's stack is refused by the column that accepts the
		// queen.
		Assert.False(gc.cardAnchorList[1].CanDropCard(gc.cardSiteList[0].cardStack[10]));
	}

	[Fact]
	public void DailyScoresKeepTheBestOfADayAndAreCountedByMonth()
	{
		Start();
		DataDaily daily = Singleton<DataDaily>.Instance;
		daily.SetTodayScore(2026, 11, 3, 500);
		// A lower second score on the same day leaves 500 in place. Two days with scores give
		// November a count of 2.
		daily.SetTodayScore(2026, 11, 3, 400);
		daily.SetTodayScore(2026, 11, 9, 300);
		Assert.Equal(500, daily.GetScore(2026, 11, 3));
		Assert.Equal(0, daily.GetScore(2026, 11, 4));
		Assert.Equal(2, daily.GetCompleteCount(2026, 11));
		Assert.Equal(0, daily.GetCompleteCount(2026, 10));
		Assert.Equal(2, daily.allTimeCrown);
		// A score equal to the month's best is not a new top; only one above it is.
		Assert.False(daily.TopScoreInMonth(2026, 11, 500));
		Assert.True(daily.TopScoreInMonth(2026, 11, 501));

		// A second Start must still read 500, so daily scores outlast a restart.
		Start();
		Assert.Equal(500, Singleton<DataDaily>.Instance.GetScore(2026, 11, 3));
	}
}
