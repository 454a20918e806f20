/*
 * Drives undo, hint and save-and-resume through the Table fixture with taps, drags and scripted
 * Run commands (clicks on named objects, waits, quit). It then checks piles, score, move history
 * and hint visibility. Waits after undo or hint give the animation time to end before the
 * assertions. The save tests quit and call Start again to inspect the restored game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Undo from the bottom bar, hint, and saving the game for the next start.
/// </summary>
public class UndoHintSaveTests : Table
{
	[Fact]
	public void UndoPutsATappedCardBackAndTurnsDownTheCardItHadTurnedUp()
	{
		Start(true);
		CardBase three = gc.cardAnchorList[5].GetTopCard();
		CardBase two = Card(gc.cardAnchorList[5], 1);
		// Tapping the top card of column 5 moves it and turns up the card beneath. Undo must
		// reverse both and clear the score and history.
		Tap(three);
		Run("click uiUndoBtn", "wait 0.4");
		Assert.Same(three, gc.cardAnchorList[5].GetTopCard());
		Assert.False(two.flip);
		Assert.Equal(6, gc.cardAnchorList[5].cardStack.Count);
		Assert.Equal(0, Singleton<Stats>.Instance.score);
		Assert.Equal(0, Singleton<MoveHistory>.Instance.Count());

		// With the history empty, a second undo leaves the column as it is.
		Run("click uiUndoBtn");
		Assert.Same(three, gc.cardAnchorList[5].GetTopCard());
	}

	[Fact]
	public void UndoHandsDrawnAndRecycledCardsBackInTheirOrder()
	{
		Start();
		Singleton<GameSetting>.Instance.cardMode = 3;
		var deck = gc.cardDeck.cardStack.ToList();
		Tap(gc.cardDeck.GetTopCard());
		Run("click uiUndoBtn", "wait 0.4");
		Assert.Equal(deck, gc.cardDeck.cardStack);
		Assert.Empty(gc.cardDraw.cardStack);

		// With three cards drawn per tap, eight taps empty the 24-card deck into the draw pile.
		for (int i = 0; i < 8; i++)
			Tap(gc.cardDeck.GetTopCard());
		var drawn = gc.cardDraw.cardStack.ToList();
		// Clicking the empty deck recycles the draw pile. Undoing that must return the same order
		// and leave the deck empty.
		Run("click CardDeck", "click uiUndoBtn", "wait 0.4");
		Assert.Equal(drawn, gc.cardDraw.cardStack);
		Assert.Empty(gc.cardDeck.cardStack);
	}

	[Fact]
	public void UndoOfAMoveOffASiteGivesTheTenPointsBack()
	{
		ResumeNearWin("normal", 0, 2);
		CardBase queen = gc.cardSiteList[0].GetTopCard();
		// The offset from the queen to column 1's next free position, applied as a drag on its
		// instance id.
		Vector3 delta = gc.cardAnchorList[1].GetEmptyPosition(1)[0] - queen.GetPosition();
		Run("drag " + queen.gameObject.GetInstanceID() + " " + delta.x + " " + delta.y, "wait 0.1");
		Assert.Same(queen, gc.cardAnchorList[1].GetTopCard());
		// Moving a card off a site takes 10 from 300, and undo adds them back.
		Assert.Equal(290, Singleton<Stats>.Instance.score);
		Run("click uiUndoBtn", "wait 0.4");
		Assert.Same(queen, gc.cardSiteList[0].GetTopCard());
		Assert.Equal(300, Singleton<Stats>.Instance.score);
	}

	[Fact]
	public void HintGlidesCopiesToTheTargetThenRemovesThem()
	{
		Start(true);
		Run("click uiHintBtn", "wait 0.1");
		Assert.True(gc.uiHint.IsShowing());
		// While the hint shows, the table holds one extra child, its gliding copy. It is gone
		// after 1.6 seconds, and no move is recorded.
		Assert.Equal(66, gc.uiTable.transform.childCount);
		Run("wait 1.6");
		Assert.False(gc.uiHint.IsShowing());
		Assert.Equal(65, gc.uiTable.transform.childCount);
		Assert.Equal(0, Singleton<MoveHistory>.Instance.Count());

		// With hint set to 0, the button shows nothing.
		Singleton<GameSetting>.Instance.hint = 0;
		Run("click uiHintBtn");
		Assert.False(gc.uiHint.IsShowing());
	}

	[Fact]
	public void HintWithNoMoveShinesOnTheDeckOrOffersANewGame()
	{
		// Tops are face-up (suit, rank) pairs. The remaining cards go face down into column 6 and
		// the deck, so no column-to-column move exists.
		var tops = new[] { (2, 13), (3, 13), (2, 12), (3, 12), (2, 11), (3, 11), (2, 10) };
		var hidden = (from s in Enumerable.Range(0, 4) from r in Enumerable.Range(1, 13) select (s, r)).Except(tops).ToList();
		var slots = new System.Collections.Generic.Dictionary<string, string>();
		for (int i = 1; i < 7; i++)
			slots["CardAnchor_" + (6 + i)] = "[" + Items(tops.Skip(i).Take(1), true) + "]";
		slots["CardAnchor_6"] = "[" + Items(hidden.Skip(1), false) + "," + Items(tops.Take(1), true) + "]";
		slots["CardDeck"] = "[" + Items(hidden.Take(1), false) + "]";
		Resume("normal", slots);
		Run("click uiHintBtn");
		Assert.True(gc.uiHint.IsShowing() && gc.uiHint.playAni);
		// With one card left in the deck, the hint sits on the deck.
		Assert.True(gc.uiHint.transform.localPosition == gc.cardDeck.transform.localPosition);

		// With every hidden card in column 6 and an empty deck, no move remains. Confirming the
		// message box deals a new game with 24 cards in the deck.
		slots["CardAnchor_6"] = "[" + Items(hidden, false) + "," + Items(tops.Take(1), true) + "]";
		slots["CardDeck"] = "[]";
		Resume("normal", slots);
		Run("click uiHintBtn");
		Assert.False(gc.uiHint.IsShowing());
		Assert.True(gc.uiMessageBox.gameObject.activeSelf);
		Run("click uiMessageBox/uiConfirm");
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
	}

	[Fact]
	public void QuitSavesTheGameAndTheNextStartResumesIt()
	{
		Start(true);
		Tap(gc.cardAnchorList[5].GetTopCard());
		Tap(gc.cardDeck.GetTopCard());
		string[] slots = gc.cardAnchorList.Select(a => string.Join(",", a.cardStack)).ToArray();
		string draw = gc.cardDraw.GetTopCard().ToString();
		Run("quit");

		Start();
		Assert.Equal(slots, gc.cardAnchorList.Select(a => string.Join(",", a.cardStack)));
		Assert.Equal(draw, gc.cardDraw.GetTopCard().ToString());
		// One card drawn leaves 23 in the deck. Two moves are kept, the score is 5, and the
		// resumed game starts paused.
		Assert.Equal(23, gc.cardDeck.cardStack.Count);
		Assert.Equal(2, Singleton<MoveHistory>.Instance.Count());
		Assert.Equal(5, Singleton<Stats>.Instance.score);
		Assert.True(Singleton<Stats>.Instance.pause);
		Run("click uiUndoBtn", "wait 0.4");
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
	}

	[Fact]
	public void AWonGameIsNotResumed()
	{
		// A won game is not restored; Start deals a fresh game with a full 24-card deck.
		ResumeNearWin("normal", 0);
		Tap(gc.cardAnchorList[0].GetTopCard());
		Assert.True(gc.isWin);
		Run("quit");
		Start();
		Assert.False(gc.isWin);
		Assert.Equal(24, gc.cardDeck.cardStack.Count);
	}
}
