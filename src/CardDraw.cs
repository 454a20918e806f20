/*
 * Runs the face-up draw pile, fanning its top cards over left, center and right slots 35 units
 * apart. Before cards arrive it slides the visible cards left with CollapseCards; after cards
 * leave it slides the remaining top two back to right and center with ExpandCards. Update runs the
 * deferred refresh once per frame and advances two controllers, moveCtrl for cards coming in and
 * stackMove for these sideways shifts. RecycleCards returns the whole pile to the deck.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class CardDraw : CardSlot {
	/// <summary>
	/// Separate controller, so the pile's own sideways shifts run alongside moves made by moveCtrl.
	/// </summary>
	private MoveCardCtrl stackMove;
	private Vector3 leftSlot;
	private Vector3 centerSlot;
	private Vector3 rightSlot;

	protected override void Init () {
		base.Init();
		type		= "CardDraw";
		stackMove	= new MoveCardCtrl(this);
		// Depths in this pile start at 100 and grow with stack index in Refresh.
		baseDepth	= 100;

		Vector3 position = transform.localPosition;
		// Right is the slot position and center and left are 35 and 70 to its left: x 200 gives
		// 200, 165 and 130.
		rightSlot		= position;
		centerSlot		= new Vector3(position.x - 35, position.y, position.z);
		leftSlot		= new Vector3(position.x - 70, position.y, position.z);
	}

	void Update() {
		if( needRefresh ) {
			Refresh();
			needRefresh	= false;
		}

		// for move controller
		if( moveCtrl != null ) {
			moveCtrl.OnUpdate();
		}
		if( stackMove != null ) {
			stackMove.OnUpdate();
		}
	}

	/// <summary>
	/// Unlike CardDeck.AddCards this requests no refresh; callers such as OnReverseMove do.
	/// </summary>
	public override void AddCards(List<CardBase> cards) {
		Debug.Log("Print CardDraw AddCards count = " + cards.Count);

		for( int i = 0; i < cards.Count; i++ ) {
			var card	= cards[i];
			card.Flip( true );
			card.SetSlot(this);
			card.clickable	= false;
			cardStack.Add(card);
		}
	}

	public override void FromJsonString(string data, List<CardBase> deck) {
		base.FromJsonString(data, deck);

		// Every card first goes to the left slot, then the last card moves to right and the one
		// before it to center.
		foreach( CardBase card in cardStack ) {
			card.SetPosition( leftSlot );
		}
		if( cardStack.Count > 0 ) {
			cardStack[cardStack.Count-1].SetPosition( rightSlot );
		}
		if( cardStack.Count > 1 ) {
			cardStack[cardStack.Count-2].SetPosition( centerSlot );
		}
	}

	public override void OnReverseMove(List<CardBase> cards, bool flip) {
		// The visible cards are pushed left to make room before the returning cards are added.
		CollapseCards( cards.Count );
		moveCtrl.SmartMove(cards, state => {
			SetRefresh();
		});

		AddCards(cards);
		gameCtrl.CheckGamePoint();
	}

	public override void ReverseMove( Move move ) {
		base.ReverseMove( move );

		// put 2 cards back
		ExpandCards(move.count);
	}

	public override void SmartMove(List<CardBase> cards, CardSlot source) {
		CollapseCards(cards.Count);
		base.SmartMove(cards, source);
		foreach( CardBase card in cards ) {
			card.Flip( true );
		}
	}

	/// <summary>
	/// num is not read: the top card always goes to right and the one under it to center.
	/// </summary>
	public void ExpandCards(int num)
	{
		var cards		= new List<CardBase>();
		var positions	= new List<Vector3>();

		if( cardStack.Count > 0 ) {
			cards.Add( cardStack[cardStack.Count-1] );
			positions.Add( rightSlot);
		}
		if( cardStack.Count > 1 ) {
			cards.Add( cardStack[cardStack.Count-2] );
			positions.Add( centerSlot );
		}

		if( cards.Count > 0 && positions.Count > 0 ) {
			stackMove.HorizontalMove(cards, positions, null);
		}
		SetRefresh();
	}

	public void CollapseCards(int num)
	{
		var cards		= new List<CardBase>();
		var positions	= new List<Vector3>();

		if( cardStack.Count > 0 ) {
			// The top card shifts 70 when two or more cards arrive, else 35, and the card under it
			// shifts 35: with top at 200 and next at 165, one arrival gives 165 and 130, three
			// give 130 and 130.
			int offset	= num > 1 ? 70 : 35;
			var card1		= cardStack[cardStack.Count-1];
			cards.Add( card1 );
			var pos1		= card1.GetPosition();
			pos1.x			-= offset;
			positions.Add( pos1 );
		}
		if( cardStack.Count > 1 ) {
			int offset	= 35;
			var card2	= cardStack[cardStack.Count-2];
			cards.Add( card2 );
			var pos2		= card2.GetPosition();
			pos2.x			-= offset;
			positions.Add( pos2 );
		}

		if( cards.Count > 0 && positions.Count > 0 ) {
			stackMove.HorizontalMove(cards, positions, null);
		}
	}
	
	public override void Refresh() {
		for( int i = 0; i < cardStack.Count; i++ ) {
			var card			= cardStack[i];
			card.SetDepth( baseDepth + i );

			// Only the top three cards keep shadows: with five cards, indices 0 and 1 lose theirs.
			if( cardStack.Count > 3 && i < cardStack.Count - 3 ) {
				card.HideShadows();
			}

			Debug.Log("CardDraw Refresh() card = " + card);
		}
		var top		= GetTopCard();
		if( top != null ) {
			// Only the top card is made clickable here; the others are not changed.
			top.clickable		= true;
		}

		var last	= GetLastCard();
		if( last != null ) {
			last.Flip( true );
		}
	}

	/// <summary>
	/// Built as right, center, then lefts and reversed, so num 4 gives [left, left, center, right]
	/// and the last card lands on the right.
	/// </summary>
	public override List<Vector3> GetEmptyPosition(int num) {
		var posi	= new List<Vector3>();
		if( num > 0 ) {
			posi.Add( rightSlot );
		}
		if( num > 1 ) {
			posi.Add( centerSlot );
		}
		for( int i = 0; i < num - 2; i++ ) {
			posi.Add( leftSlot );
		}
		posi.Reverse();
		return posi;
	}

	protected override void OnPrepareSmartMove( List<CardBase> cards, CardSlot target ) {
		base.OnPrepareSmartMove(cards, target);
		// Once cards are about to leave, the remaining two are spread back out.
		ExpandCards(2);
	}

	public override bool OnTapCard(CardBase card) {
		var topCard		= GetTopCard();
		// Only the top card reacts to a tap; the result is always false.
		if( topCard == card  ) {
			base.OnTapCard( card );
		}
		return false;
	}

	public override bool OnDropCard(CardBase card) {
		if( base.OnDropCard(card) ) {
			ExpandCards(2);
			return true;
		}
		else {
			// A failed drop only requests a refresh.
			SetRefresh();
		}
		return false;
	}

	public void RecycleCards() {
		// Nothing is recycled with one card or none.
		if( cardStack.Count <= 1 ) {
			return;
		}

		gameCtrl.cardDeck.AddCards( cardStack ); // flip
		
		// The move is recorded with cardStack.Count before Clear empties the list.
		Move move			= Move.CreateMove(anchorIndex, gameCtrl.cardDeck.anchorIndex, cardStack.Count, false, 0, false);
		Singleton<MoveHistory>.Instance.Add( move );
		
		cardStack.Clear();
		SetRefresh();
	}
}
