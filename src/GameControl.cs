/*
 * Holds the whole solitaire table. At Start it builds the 52 cards once, applies the backdrop and
 * card looks from GameSetting, then either resumes the saved game or deals a new one. Every deal
 * goes through NewGame, which books an unfinished game that has moves as a loss, resets Stats and
 * MoveHistory, and lays out a line of card groups. CheckGamePoint detects the win or offers
 * auto-complete. Clickable blocks undo, hints and play while cards move, after a win and during
 * auto-complete. SaveGame writes the line, slots, history and stats to GameSaveData on pause or
 * quit, and LoadGame reads them back at the next Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the table: the deal, the check after each move, undo, hint, saving the game and the dialogs.
/// </summary>
public class GameControl : MonoBehaviour {
	/// <summary>
	/// Both types are saved by name with ToString and parsed back with Enum.Parse, so renaming a
	/// member makes a saved name fail to parse.
	/// </summary>
	public enum GameType {
		normal,
		daily,
	}

	/// <summary>
	/// Set in Awake, so it holds the last instance woken; the tests reach the table through it.
	/// </summary>
	public static GameControl gameControl;

	public string GameName	= "Solitaire";
	/// <summary>
	/// gameType, gameDateTime and the private gameLine together identify the deal; RestartGame
	/// replays them and SaveGame writes them.
	/// </summary>
	public GameType gameType;
	public DateTime gameDateTime;
	/// <summary>
	/// Set only by CheckGamePoint once every card is on a site, and cleared only by NewGame; while
	/// it is true, Clickable is false and RestartGame does nothing.
	/// </summary>
	public bool isWin;

	public CardDeck cardDeck;
	public CardDraw cardDraw;
	/// <summary>
	/// The win is counted over cardSiteList; cardAnchorList holds the dealt columns, filled in
	/// order by the line's groups.
	/// </summary>
	public List<CardSite> cardSiteList		= new List<CardSite>();
	public List<CardAnchor> cardAnchorList	= new List<CardAnchor>();

	public GameObject uiTable;
	public UITexture uiBackdrop;
	public GameObject uiDailyBtnTip;
	public UIHint uiHint;
	public UIOption uiOption;
	public UIStatistics uiStatistics;
	public UIGameTipBox uiGameTipBox;
	public UIGameWin uiGameWin;
	public UIAutoComplete uiAutoComplete;
	public UIMessageBox uiMessageBox;
	public UIDaily uiDaily;
	public UIDaily2 uiDaily2;
	public UIDaily3 uiDaily3;

	/// <summary>
	/// The 52 cards are created once in Start and reused by every deal and every load.
	/// </summary>
	private List<CardBase> cardList		= new List<CardBase>();
	private HintMoveCtrl hintMoveCtrl	= new HintMoveCtrl();
	/// <summary>
	/// The deal string of the current game, kept for RestartGame and saved unless the game is won.
	/// </summary>
	private string gameLine;
	/// <summary>
	/// True from the player's confirmation until the win; it blocks play through Clickable and
	/// stops CheckGamePoint from offering again.
	/// </summary>
	private bool autoCompleting;

	void Awake() {
		gameControl	= this;
	}

	void Start() {
		// Cards are made in suit-major order: i / 13 gives suit index 0 to 3 and i % 13 + 1 gives
		// rank 1 to 13, so i = 14 is suit 1, rank 2.
		for( int i = 0; i < 52; i++ ) {
			var card	= CardBase.Create(uiTable.transform);
			card.SetCard((CardBase.Suit)(i / 13), i % 13 + 1, false);
			cardList.Add(card);
		}
		ChangeBackdrop();
		ChangeCardBack();
		ChangeCardFront();
		// LoadGame fails when no line was saved, which also happens after a won game because
		// SaveGame then stores an empty line.
		if( !LoadGame() ) {
			StartNewGame();
		}
	}

	void Update() {
		hintMoveCtrl.OnUpdate();
	}

	/// <summary>
	/// Builds a fresh list on each call, in this order: sites, deck, draw pile, columns. Deal, save
	/// and load all walk it.
	/// </summary>
	List<CardSlot> AllSlots() {
		var slots	= new List<CardSlot>(cardSiteList);
		slots.Add(cardDeck);
		slots.Add(cardDraw);
		slots.AddRange(cardAnchorList);
		return slots;
	}

	public CardSlot GetSlot(int anchorIndex) {
		// UndoMove finds a move's destination this way; when no slot has that index the result is
		// null.
		return AllSlots().Find(s => s.anchorIndex == anchorIndex);
	}

	// no play while cards move, after a win, or during auto-complete
	public bool Clickable() {
		return !isWin && !autoCompleting && !AllSlots().Exists(s => s.IsMoving());
	}

	public void StartNewGame() {
		var debug	= Singleton<CardDebug>.Instance;
		var lines	= SolvableData.Instance.lines;
		// With debugging on, every new game deals the fixed debug line instead of a random one.
		NewGame(GameType.normal, DateTime.Today, debug.isDebugOn ? debug.debugData : lines[Utils.GetRandomInt(lines.Count)]);
	}

	// the same date always gets the same line
	public void StartDailyGame(DateTime date) {
		var lines	= SolvableData.Instance.lines;
		// Ticks / TicksPerDay counts whole days, so any time on the same day gives the same index.
		// For example, day 739000 with 400 lines picks 739000 % 400 = 200. The modulo runs on long
		// before the int cast, so the index always fits.
		NewGame(GameType.daily, date, lines[(int)(date.Ticks / TimeSpan.TicksPerDay % lines.Count)]);
	}

	public void RestartGame() {
		if( isWin ) {
			return;
		}
		NewGame(gameType, gameDateTime, gameLine);
	}

	void NewGame(GameType type, DateTime date, string line) {
		var stats	= Singleton<Stats>.Instance;
		// a game left unfinished with moves counts as lost
		if( !isWin && stats.moves > 0 ) {
			// Pausing first stops the clock so the elapsed time booked below is final; stats that
			// are already paused are left as they are.
			if( !stats.pause ) {
				stats.Pause();
			}
			// The loss is booked under the current card mode before stats.Reset clears score,
			// moves and time.
			Singleton<TotalStats>.Instance.SetGameStats(Singleton<GameSetting>.Instance.cardMode, false, stats.score, stats.moves, stats.timeElapse);
			Singleton<TalkingGameStats>.Instance.FailGame();
		}
		isWin			= false;
		autoCompleting	= false;
		gameType		= type;
		gameDateTime	= date;
		stats.Reset();
		Singleton<MoveHistory>.Instance.Clear();
		Singleton<TalkingGameStats>.Instance.NewGame();
		ShowCards(true);
		Deal(line);
	}

	// groups 1-7 are the columns from the bottom card up, an 8th the deck from its top down; the
	// cards that no group names are shuffled into the deck
	void Deal(string line) {
		// The line is stored first so that a restart or a save replays exactly this deal.
		gameLine	= line;
		var round	= new CardSolvableRound(line);
		var rest	= new List<CardBase>(cardList);
		// Every slot and its move controller is emptied, so no card or running move survives from
		// the last game.
		foreach( CardSlot slot in AllSlots() ) {
			slot.cardStack.Clear();
			slot.moveCtrl.Clear();
		}
		uiAutoComplete.Show(false, null);
		foreach( CardBase card in cardList ) {
			card.Flip(false);
			card.SetIdle();
		}
		// Needs one non-empty group per column. The last card picked is the column's top and the
		// only one turned face up, so a column of 4 shows 1 card and hides 3.
		for( int i = 0; i < cardAnchorList.Count; i++ ) {
			var cards	= PickCards(rest, round.cardList[i]);
			cards[cards.Count - 1].Flip(true);
			cardAnchorList[i].AddCards(cards);
			cardAnchorList[i].SetRefresh();
		}
		// An optional eighth group goes to the top of the deck in its given order. For example, 28
		// column cards and no eighth group leave 24 cards to shuffle in behind.
		var deck	= round.cardList.Count > cardAnchorList.Count ? PickCards(rest, round.cardList[cardAnchorList.Count]) : new List<CardBase>();
		Utils.Shuffle(ref rest);
		deck.AddRange(rest);
		cardDeck.InitAnchor(deck);
	}

	/// <summary>
	/// Each named card is taken out of rest, so it can't be dealt twice or shuffled into the deck;
	/// a suit and rank that is already taken finds nothing and adds null.
	/// </summary>
	List<CardBase> PickCards(List<CardBase> rest, List<CardSolvableItem> items) {
		var cards	= new List<CardBase>();
		foreach( CardSolvableItem item in items ) {
			var card	= rest.Find(c => c.suit == item.suit && c.rank == item.rank);
			rest.Remove(card);
			cards.Add(card);
		}
		return cards;
	}

	public void CheckGamePoint() {
		int onSites	= 0;
		foreach( CardSite site in cardSiteList ) {
			onSites	+= site.cardStack.Count;
		}
		if( onSites == cardList.Count ) {
			// The win is handled only once; a later call on a full table just returns.
			if( !isWin ) {
				isWin			= true;
				autoCompleting	= false;
				uiAutoComplete.Show(false, null);
				ShowGameWin(true);
			}
			return;
		}
		// No offer while auto-complete runs or is already on screen, or while the deck or draw
		// pile holds cards, which the auto-complete loop never plays.
		if( autoCompleting || uiAutoComplete.IsShowing() || cardDeck.cardStack.Count > 0 || cardDraw.cardStack.Count > 0 ) {
			return;
		}
		// a face-down card on top of its column is about to be turned up
		foreach( CardAnchor anchor in cardAnchorList ) {
			foreach( CardBase card in anchor.cardStack ) {
				if( !card.flip && card != anchor.GetTopCard() ) {
					return;
				}
			}
		}
		// OnAutoComplete starts the loop only if the player confirms.
		uiAutoComplete.Show(true, OnAutoComplete);
	}

	void OnAutoComplete(bool confirm) {
		if( confirm ) {
			autoCompleting	= true;
			StartCoroutine(AutoComplete());
		}
	}

	// plays the column tops to the sites one by one
	IEnumerator AutoComplete() {
		// The loop ends only when CheckGamePoint sets isWin. Each pass waits 0.2 s and plays at
		// most one card, then starts again from the first column.
		while( !isWin ) {
			yield return new WaitForSeconds(0.2f);
			foreach( CardAnchor anchor in cardAnchorList ) {
				var top		= anchor.GetTopCard();
				CardSlot site	= null;
				// SmartMoveSite only decides whether the top card can go to a site; the tap then
				// makes the move as a player's tap would.
				if( top != null && Singleton<MoveRule>.Instance.SmartMoveSite(top, anchor, ref site) ) {
					anchor.OnTapCard(top);
					break;
				}
			}
		}
	}

	public void UndoMove() {
		if( !Clickable() ) {
			return;
		}
		// Undo follows the same Clickable gate as play; an empty history ends the call.
		Move move	= Singleton<MoveHistory>.Instance.Pop();
		if( move == null ) {
			return;
		}
		// The slot the cards went to reverses the move, and the points the move earned are taken
		// back.
		GetSlot(move.to).ReverseMove(move);
		Singleton<Stats>.Instance.MinusScore(move.score);
	}

	public void ShowHint() {
		// hint == 1 means hints are on; a hint animation that is already playing blocks a second
		// one.
		if( Singleton<GameSetting>.Instance.hint != 1 || !Clickable() || hintMoveCtrl.state != HintMoveCtrl.State.none ) {
			return;
		}
		var cards		= new List<CardBase>();
		CardSlot target	= FindHint(cards);
		if( target != null ) {
			// The animation moves duplicates, so the real cards never leave their slots; the
			// copies are destroyed when it finishes.
			var copies	= cards.ConvertAll(c => c.Duplicate());
			uiHint.SetSize(copies[0].width, copies[0].height);
			uiHint.SetPosition(copies[0].GetPosition());
			uiHint.Show(true);
			hintMoveCtrl.sourceSlot	= target;
			hintMoveCtrl.HintMove(copies, uiHint.gameObject, state => {
				foreach( CardBase copy in copies ) {
					Destroy(copy.gameObject);
				}
				uiHint.Show(false);
			});
		}
		else if( cardDeck.cardStack.Count > 0 || cardDraw.cardStack.Count > 0 ) {
			// No useful move but cards left to draw, so the deck shines instead.
			uiHint.SetSize(cardList[0].width, cardList[0].height);
			uiHint.SetPosition(cardDeck.transform.localPosition);
			uiHint.Show(true);
			uiHint.PlayShiningAni(true);
		}
		else {
			// Nothing left to move or draw, so the player is offered a new game.
			uiMessageBox.Show(true, confirm => {
				if( confirm ) {
					StartNewGame();
				}
			});
		}
	}

	// a column's face-up cards, or the draw pile's top card, that MoveRule lets go somewhere useful
	CardSlot FindHint(List<CardBase> cards) {
		var sources	= new List<CardSlot>(cardAnchorList);
		sources.Add(cardDraw);
		foreach( CardSlot slot in sources ) {
			foreach( CardBase card in slot.cardStack ) {
				// Face-down cards are skipped, and the draw pile offers only its top card.
				if( !card.flip || (slot == cardDraw && card != slot.GetTopCard()) ) {
					continue;
				}
				var from		= slot.GetCardsFrom(card);
				CardSlot target	= null;
				// The card moves with everything on top of it. Moving a column's bottom card to an
				// empty column would only shift the whole column, so that move is not hinted.
				if( Singleton<MoveRule>.Instance.SmartMove(from, slot, ref target)
					&& !(target is CardAnchor && target.cardStack.Count == 0 && card == slot.cardStack[0]) ) {
					// The moving cards are returned through the caller's list, and the target as
					// the result.
					cards.AddRange(from);
					return target;
				}
			}
		}
		return null;
	}

	public void SetEmptyHistory() {
		Singleton<MoveHistory>.Instance.Clear();
	}

	public void ShowUIOption() {
		uiOption.Show(true, null);
	}

	public void ShowStatistics() {
		uiStatistics.Show(true, null);
	}

	public void ShowGameTipBox() {
		uiGameTipBox.Show(true);
	}

	// the table is hidden while the calendar is open
	public void ShowUIDaily() {
		ShowTable(false);
		// The callback shows the table again when the calendar closes.
		uiDaily.Show(true, delegate() {
			ShowTable(true);
		});
	}

	public void ShowUIDaily7() {
		uiDaily3.Show(true, null);
	}

	public void ShowLeaderBoard() {
		uiDaily2.Show(true, null);
	}

	public void ShowGameWin(bool show) {
		uiGameWin.Show(show);
		if( show ) {
			uiGameWin.SetData();
		}
	}

	public void ShowTable(bool show) {
		uiTable.SetActive(show);
	}

	public void ShowCards(bool show) {
		foreach( CardBase card in cardList ) {
			card.Show(show);
		}
	}

	public void ShowDailyBtnTip(bool show, int index) {
		uiDailyBtnTip.SetActive(show);
	}

	public void ShowUIDailyWinCrownAni(int index) {
		uiDaily3.ShowUIDailyWinCrownAni(index);
	}

	public void ShowUIDaily30WinCrownAni(DateTime date, bool topScore) {
		// The table is hidden during the crown animation on the calendar and shown again by its
		// callback.
		ShowTable(false);
		uiDaily.Show(true, null);
		uiDaily.ShowUIDailyWinCrownAni(date, topScore, delegate() {
			ShowTable(true);
		});
	}

	public void ChangeBackdrop() {
		uiBackdrop.mainTexture	= Resources.Load("Textures/UI/BG/" + Singleton<GameSetting>.Instance.backdrop) as Texture;
	}

	public void ChangeCardBack() {
		foreach( CardBase card in cardList ) {
			card.SetCardBack(Singleton<GameSetting>.Instance.cardback);
		}
	}

	public void ChangeCardFront() {
		foreach( CardBase card in cardList ) {
			card.SetStyle(Singleton<GameSetting>.Instance.style);
		}
	}

	public void SignInGooglePlus() {
		Singleton<MelroRexAndroid>.Instance.signIn();
		Singleton<GameSetting>.Instance.googleSigned	= 1;
		Singleton<GameSetting>.Instance.Save();
	}

	void OnApplicationPause(bool pause) {
		// Going to the background saves the game and, with reminders on, schedules notifications;
		// coming back clears them.
		if( pause ) {
			SaveGame();
			if( Singleton<GameSetting>.Instance.notify == 1 ) {
				PushLocalNotification.SetNotification();
			}
		}
		else {
			PushLocalNotification.ClearNotification();
		}
	}

	void OnApplicationQuit() {
		SaveGame();
	}

	// a won game is saved without its line, so it is not resumed
	void SaveGame() {
		var stats	= Singleton<Stats>.Instance;
		var save	= Singleton<GameSaveData>.Instance;
		// Pausing before the stats are written freezes the elapsed time that is saved.
		if( !stats.pause ) {
			stats.Pause();
		}
		save.Save("gameLine", isWin ? "" : gameLine);
		save.Save("gameType", gameType.ToString());
		save.Save("gameDateTime", gameDateTime.Ticks.ToString());
		// Each slot is stored under its own type key as JSON.
		foreach( CardSlot slot in AllSlots() ) {
			save.Save(slot.type, slot.ToJsonString());
		}
		save.Save(Singleton<MoveHistory>.Instance.saveDataName, Singleton<MoveHistory>.Instance.ToJsonString());
		save.Save(stats.saveDataName, stats.ToJsonString());
	}

	bool LoadGame() {
		var save	= Singleton<GameSaveData>.Instance;
		gameLine	= save.Load("gameLine");
		if( string.IsNullOrEmpty(gameLine) ) {
			return false;
		}
		gameType		= (GameType)Enum.Parse(typeof(GameType), save.Load("gameType"));
		gameDateTime	= new DateTime(long.Parse(save.Load("gameDateTime")));
		// Slots rebuild their stacks from the existing cardList, so no card is created here;
		// history and stats are restored after them.
		foreach( CardSlot slot in AllSlots() ) {
			slot.FromJsonString(save.Load(slot.type), cardList);
		}
		Singleton<MoveHistory>.Instance.FromJsonString(save.Load(Singleton<MoveHistory>.Instance.saveDataName));
		Singleton<Stats>.Instance.FromJsonString(save.Load(Singleton<Stats>.Instance.saveDataName));
		return true;
	}
}
