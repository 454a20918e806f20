/*
 * Keeps one foundation pile per anchorIndex: an ace starts it, and each later card must be the
 * same suit and one rank higher. Cards stack at the slot position with only the top card face up
 * and clickable, and arriving cards play their suit's particle effect.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class CardSite : CardSlot
{
	protected override void Init()
	{
		base.Init();
		type	= "CardSite_" + anchorIndex;
	}

	public override void DropCard(List<CardBase> cardList)
	{
		base.DropCard(cardList);
		// Reads cardList[0], so an empty list would throw here.
		cardList[0].PlayOnSiteAnimation();
	}

	public override void SmartMove(List<CardBase> cards, CardSlot source)
	{
		// The particle effect waits for the move's completion callback, while AddCards takes the
		// cards at once.
		moveCtrl.SmartMove(cards, state => {
			SetRefresh();
			cards[0].PlayOnSiteAnimation();
		});

		AddCards(cards);
	}

	// for record
	public override List<Vector3> GetEmptyPosition(int num) {
		var posi	= new List<Vector3>();
		var pos         = transform.localPosition;
		for( int i = 0; i < num; i++ ) {
			posi.Add(pos);
		}
		return posi;
	}
	
	public override void Refresh() {
		Vector3 position		= transform.localPosition;
		for( int i = 0; i < cardStack.Count; i++ ) {
			var card			= cardStack[i];
			card.SetPosition( position );
			// SetIdle clears any leftover click, drag or move state.
			card.SetIdle();
			
			card.SetDepth( baseDepth + i );
			card.HideShadows();
		}
		var top		= GetTopCard();
		if( top != null ) {
			top.Flip( true );
			top.clickable		= true;
		}
	}
	
	/// <summary>
	/// A top 5 of Hearts accepts a 6 of Hearts but not a 6 of Spades or a 7 of Hearts; an empty
	/// site takes only rank 1.
	/// </summary>
	public override bool CanDropCard(CardBase card) {
		if( cardStack.Count == 0 && card.rank == 1 ) {
			// Ace on empty site
			return true;
		}
		else if( cardStack.Count > 0 ) {
			CardBase last	= cardStack[cardStack.Count - 1];
			if( card.rank - last.rank == 1 && card.suit == last.suit ) {
				return true;
			}
		}
		return false;
	}
}
