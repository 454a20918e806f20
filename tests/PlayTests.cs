/*
 * Plays games on the real table through the Table base: Start deals a table, Start(true) deals the
 * debug line, and Tap, Click and Run's drag, click and wait commands act as the player. The
 * assertions read the slots' stacks, Stats, MoveHistory and TotalStats to check the deal, draws,
 * moves, scores, the win, auto-complete and restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, the deal, draws, taps, drags, the win, auto-complete, restart.
/// The debug deal's columns, from the first: 2♦ | J♠ 7♣ | 6♣ Q♣ 4♦ | 10♠ Q♦ 9♠ K♥ | 4♥ A♠ 10♦ 2♣ 9♦ |
/// 8♠ 4♣ 10♥ 8♥ 2♥ 3♦ | Q♥ 5♣ 3♣ 7♥ 5♠ K♦ 4♠.
/// </summary>
public class PlayTests : Table
{
	[Fact]
	public void StartShowsTheLoginSceneThenDealsTheTable()
	{
		// The start shows the login scene first: no GameControl exists after 1 s, and after 2.5 s
		// in all the table is dealt.
		Player.Start(false);
		Run("wait 1");
		Assert.True(GameControl.gameControl == null);
		Run("wait 1.5");
		gc = GameControl.gameControl;
		// Columns of 1 to 7 cards use 28, leaving 52 - 28 = 24 in the deck.
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, gc.cardAnchorList.Select(a => a.cardStack.Count));
		Assert.All(gc.cardAnchorList, a => Assert.True(a.GetTopCard().flip && a.GetTopCard().clickable));
		// The bottom card of every column but the first lies face down; the first column's only
		// card is its top.
		Assert.DoesNotContain(gc.cardAnchorList.Skip(1), a => a.cardStack[0].flip);
	}

	[Fact]
	public void NewGameFromTheMenuCountsTheUnfinishedGameAsLost()
	{
		Start();
		// One draw makes a move, so the new game books a loss: played 1, won 0.
		Tap(gc.cardDeck.GetTopCard());
		Run("click uiGameBtn", "click uiNewGameBtn");
		Assert.Equal(1, Singleton<TotalStats>.Instance.GetDraw1Stats().gamePlayed);
		Assert.Equal(0, Singleton<TotalStats>.Instance.GetDraw1Stats().gameWon);
		Assert.Equal(0, Singleton<Stats>.Instance.moves);
		Assert.Equal(0, Singleton<MoveHistory>.Instance.Count());
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
		Assert.Empty(gc.cardDraw.cardStack);
	}

	[Fact]
	public void DebugDealLaysTheDebugLineAndShufflesTheRestIntoTheDeck()
	{
		Start(true);
		Assert.Equal("Card suit = Diamonds, rank = 2, flip = True", gc.cardAnchorList[0].GetTopCard().ToString());
		Assert.Equal("Card suit = Spades, rank = 4, flip = True", gc.cardAnchorList[6].GetTopCard().ToString());
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
		// Distinct over the columns and the deck gives 52, so no card is dealt twice.
		Assert.Equal(52, gc.cardAnchorList.Concat<CardSlot>(new[] { gc.cardDeck }).SelectMany(s => s.cardStack).Distinct().Count());
	}

	[Fact]
	public void TapOnTheDeckDrawsAndAPressOnTheEmptyDeckRecycles()
	{
		Start();
		CardBase first = gc.cardDeck.GetTopCard();
		for (int i = 0; i < 24; i++)
			Tap(gc.cardDeck.GetTopCard());
		Assert.Empty(gc.cardDeck.cardStack);
		Assert.Equal(24, gc.cardDraw.cardStack.Count);
		Assert.True(gc.cardDraw.GetTopCard().flip);
		// Pressing the empty deck turns the draw pile back over, so the first card drawn is on top
		// again, face down.
		Run("click CardDeck");
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
		Assert.Same(first, gc.cardDeck.GetTopCard());
		Assert.False(first.flip);

		// In mode 3, one tap draws three cards.
		Singleton<GameSetting>.Instance.cardMode = 3;
		Tap(gc.cardDeck.GetTopCard());
		Assert.Equal(3, gc.cardDraw.cardStack.Count);
	}

	[Fact]
	public void TapMovesTheCardAndTurnsUpTheOneUnderItForFivePoints()
	{
		Start(true);
		// The 3♦ goes onto the last column's 4♠, and the 2♥ under it is turned up.
		CardBase three = gc.cardAnchorList[5].GetTopCard();
		CardBase two = Card(gc.cardAnchorList[5], 1);
		Tap(three);
		Assert.Same(three, gc.cardAnchorList[6].GetTopCard());
		Assert.True(two.flip && two.clickable);
		Assert.Equal(5, Singleton<Stats>.Instance.score);
		Assert.Equal(1, Singleton<Stats>.Instance.moves);
		Assert.True(Singleton<MoveHistory>.Instance.Get()[0].flip);
	}

	[Fact]
	public void TapSendsADrawnAceToASiteForFifteenPoints()
	{
		Start();
		// The first card drawn in this deal is an ace, and a tap sends it to the first site; moves
		// counts both the draw and the ace.
		Tap(gc.cardDeck.GetTopCard());
		CardBase ace = gc.cardDraw.GetTopCard();
		Tap(ace);
		Assert.Same(ace, gc.cardSiteList[0].GetTopCard());
		Assert.Equal(15, Singleton<Stats>.Instance.score);
		Assert.Equal(2, Singleton<Stats>.Instance.moves);
	}

	[Fact]
	public void TapOnACardWithNowhereToGoShakesItUntilItsClipEnds()
	{
		Start(true);
		// The K♥ on the fourth column has no empty column or site to go to.
		CardBase king = gc.cardAnchorList[3].GetTopCard();
		Click(king);
		Assert.Equal(CardBase.State.shake, king.state);
		Run("wait 0.4");
		Assert.Equal(CardBase.State.ide, king.state);
		Assert.Same(king, gc.cardAnchorList[3].GetTopCard());
		Assert.Equal(0, Singleton<Stats>.Instance.moves);
	}

	[Fact]
	public void DragDropsOnALegalColumnAndSlidesBackFromAnIllegalDrop()
	{
		Start(true);
		CardBase king = gc.cardAnchorList[3].GetTopCard();
		Vector3 home = king.GetPosition();
		// A drag of 300 units down ends on no legal slot, so the king slides back home.
		Run("drag " + king.gameObject.GetInstanceID() + " 0 -300", "wait 0.4");
		Assert.True(king.GetPosition() == home);
		Assert.Same(king, gc.cardAnchorList[3].GetTopCard());

		CardBase three = gc.cardAnchorList[5].GetTopCard();
		// delta is the offset from the 3♦ to the last column's next free place, so the drag lands
		// there exactly.
		Vector3 delta = gc.cardAnchorList[6].GetEmptyPosition(1)[0] - three.GetPosition();
		Run("drag " + three.gameObject.GetInstanceID() + " " + delta.x + " " + delta.y, "wait 0.1");
		Assert.Same(three, gc.cardAnchorList[6].GetTopCard());
		Assert.Equal(1, Singleton<MoveHistory>.Instance.Count());
		Assert.Equal(5, Singleton<Stats>.Instance.score);
	}

	[Fact]
	public void PlayingEveryCardToTheSitesWinsAndAWonGameCannotRestart()
	{
		Start();
		PlayUntil(() => gc.uiAutoComplete.IsShowing());
		PlayUntil(() => gc.isWin);
		Run("wait 0.3");
		Assert.False(gc.uiAutoComplete.IsShowing());
		Assert.Equal(52, OnSites());
		Assert.True(gc.uiGameWin.IsShowing());
		Assert.Empty(gc.cardDeck.cardStack);
		Assert.Equal(1, Singleton<TotalStats>.Instance.GetDraw1Stats().gameWon);
		Assert.Equal(1, Singleton<TotalStats>.Instance.GetDraw1Stats().winningStreak);
		Assert.Equal(Singleton<Stats>.Instance.score.ToString(), gc.uiGameWin.uiScore.text);
		Assert.Equal(0, Singleton<MoveHistory>.Instance.Count());
		// The site cards are inactive once the game is won.
		Assert.False(gc.cardSiteList[0].GetTopCard().gameObject.activeSelf);

		// RestartGame ignores a won game, so the table stays complete.
		Run("click uiGameBtn", "click uiRestartBtn");
		Assert.True(gc.isWin);
		Assert.Equal(52, OnSites());

		Run("wait 2.3", "click uiGameWin/uiNewGameBtn");
		Tap(gc.cardDeck.GetTopCard());
		Assert.Single(gc.cardDraw.cardStack);
		// A new game with one move made is a loss, which resets the winning streak to 0.
		Run("click uiGameBtn", "click uiNewGameBtn", "wait 0.6");
		Assert.Equal(0, Singleton<TotalStats>.Instance.GetDraw1Stats().winningStreak);
	}

	[Fact]
	public void AutoCompleteAsksOnceNothingIsHiddenAndPlaysToTheWin()
	{
		ResumeNearWin("normal", 0, 1, 2, 3);
		Assert.False(gc.uiAutoComplete.IsShowing());
		Tap(gc.cardAnchorList[0].GetTopCard());
		// After the tap, CheckGamePoint finds no hidden card below any column's top and an empty
		// deck and draw pile, so it offers auto-complete.
		Assert.True(gc.uiAutoComplete.IsShowing());
		Click(gc.uiAutoComplete.uiConfirm);
		// Clickable stays false while auto-complete runs.
		Assert.False(gc.Clickable());
		Run("wait 2");
		Assert.True(gc.isWin);
		Assert.Equal(52, OnSites());
		Assert.False(gc.uiAutoComplete.IsShowing());

		Run("wait 2.3", "click uiGameWin/uiNewGameBtn");
		// After a new game from the win screen, play works again: one tap puts one card on the
		// draw pile.
		Tap(gc.cardDeck.GetTopCard());
		Assert.Single(gc.cardDraw.cardStack);
	}

	[Fact]
	public void RestartDealsTheSameLineAgain()
	{
		Start();
		string[] before = gc.cardAnchorList.Select(a => a.GetTopCard().ToString()).ToArray();
		Tap(gc.cardDeck.GetTopCard());
		Run("click uiGameBtn", "click uiRestartBtn");
		// Restart deals the same line, so the column tops match.
		Assert.Equal(before, gc.cardAnchorList.Select(a => a.GetTopCard().ToString()));
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
		Assert.Equal(0, Singleton<Stats>.Instance.moves);
		// The restarted game had a move, so it is booked as played.
		Assert.Equal(1, Singleton<TotalStats>.Instance.GetDraw1Stats().gamePlayed);
	}
}
