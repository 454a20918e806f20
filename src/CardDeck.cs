/*
 * Acts as the face-down stock pile: every card sits on the slot's own position, index 0 is the
 * top, and tapping deals up to cardMode cards to the draw pile and records the deal in
 * MoveHistory. Releasing a press on an empty deck makes the draw pile recycle its cards back here.
 * Layout work is deferred through SetRefresh rather than done straight away.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class CardDeck : CardSlot {
	
	protected override void Init() {
		base.Init();
		type = "CardDeck";
	}
	
	/// <summary>
	/// Replaces the whole stack with the given cards; AddCards turns each one face down and
	/// unclickable.
	/// </summary>
	public void InitAnchor( List<CardBase> cards ) {
		cardStack.Clear();
		AddCards(cards);
		SetRefresh();
	}

	/// <summary>
	/// Stacks every card at the deck position at one depth, then raises only the top card (index 0)
	/// a level and makes it the only clickable one.
	/// </summary>
	public override void Refresh() {
		Vector3 position		= transform.localPosition;
		for( int i = 0; i < cardStack.Count; i++ ) {
			var card			= cardStack[i];
			card.SetPosition( position );
			card.SetDepth( baseDepth );
			card.clickable		= false;
			card.HideShadows();
		}
		var top		= GetTopCard();
		if( top != null ) {
			top.SetDepth( baseDepth + 1 );
			top.clickable		= true;
			top.Flip( false );
		}
	}

	public override CardBase GetTopCard() {
		if( cardStack.Count == 0 )
			return null;
		return cardStack[0]; // it's opposite for deck, and draw
	}

	/// <summary>
	/// All positions are the deck's own position, since deck cards are stacked, not fanned.
	/// </summary>
	public override List<Vector3> GetEmptyPosition(int num) {
		var posi	= new List<Vector3>();
		var pos		= transform.localPosition;
		Debug.Log("Card Deck GetEmptyPosition = " + pos);
		for( int i = 0; i < num; i++ ) {
			posi.Add( pos );
		}
		return posi;
	}

	public override void OnReverseMove(List<CardBase> cards, bool flip) {
		Debug.Log("Card Deck OnReverseMove cards.Count = " + cards.Count + ", flip = " + flip);

		// Each card is inserted at index 0 in turn, so the last card of the list ends on top:
		// returning [A, B] gives [B, A, ...].
		moveCtrl.SmartMove(cards, state => {
			SetRefresh();
		});

		foreach( CardBase card in cards ) {
			card.SetSlot(this);
			cardStack.Insert(0, card);
		}
		gameCtrl.CheckGamePoint();
	}

	public override void AddCards(List<CardBase> cards) {
		for( int i = 0; i < cards.Count; i++ ) {
			var card	= cards[i];
			card.SetSlot(this);
			card.Flip( false );
			card.clickable	= false;
			cardStack.Add(card);

			Debug.Log("CardDeck AddCards card = " + card + ", depth = " + card.GetDepth());
		}

		SetRefresh();
	}

	public override bool OnTapCard(CardBase card) {
		// limit to the amount of cards in the deck
		if( cardStack.Count > 0 ) {
			// The count is cardMode capped by what is left: cardMode 3 with 2 cards left draws 2.
			int num		= cardStack.Count >= Singleton<GameSetting>.Instance.cardMode ? Singleton<GameSetting>.Instance.cardMode : cardStack.Count;
			if( num == 1 ) {
				Singleton<SoundManager>.Instance.PlaySound("draw_card1-wav");
			}
			else {
				Singleton<SoundManager>.Instance.PlaySound("draw_card3-wav");
			}

			List<CardBase> cards	= new List<CardBase>();
			for( int i = 0; i < num; i++ ) {
				cards.Add( cardStack[i] );
			}
			// The drawn cards leave the deck before the draw pile takes them.
			cardStack.RemoveRange( 0, num );
			gameCtrl.cardDraw.SmartMove(cards, this);

			Move move			= Move.CreateMove(anchorIndex, gameCtrl.cardDraw.anchorIndex, cards.Count, false, 0, true);
			Singleton<MoveHistory>.Instance.Add( move );

			gameCtrl.CheckGamePoint();
			SetRefresh();
		}
		// Always false, so CardBase.OnClick returns the tapped card to idle.
		return false;
	}

	void OnPress( bool state ) {
		Debug.Log("CardDeck OnPress state = " + state);
		// Only a release (state false) on an empty deck triggers recycling.
		if( cardStack.Count == 0 && state == false ) {
			gameCtrl.cardDraw.RecycleCards();
			SetRefresh();
		}
	}

	/// <summary>
	/// Deck cards can't be dragged, so the drag handlers do nothing.
	/// </summary>
	public override void OnDragCard(CardBase card) {
	}

	public override void OnDragging(CardBase card, Vector2 delta) {
	}

	public override bool OnDropCard(CardBase card) {
		return false;
	}
}
