using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tableau column: cards fanned downward, face-down ones closer together than face-up ones.
/// </summary>
public class CardAnchor : CardSlot {
	public int faceDownOffset	= 10;
	public int faceUpOffset		= 30;

	protected override void Init() {
		base.Init();
		type	= "CardAnchor_" + anchorIndex;
	}

	// below its last card
	public override List<Vector3> GetEmptyPosition(int num) {
		var posi	= new List<Vector3>();
		var pos		= transform.localPosition;
		foreach( CardBase card in cardStack ) {
			pos.y	-= card.flip ? faceUpOffset : faceDownOffset;
		}
		for( int i = 0; i < num; i++ ) {
			posi.Add(pos);
			pos.y	-= faceUpOffset;
		}
		return posi;
	}

	public override void Refresh() {
		var pos		= transform.localPosition;
		for( int i = 0; i < cardStack.Count; i++ ) {
			var card		= cardStack[i];
			card.SetPosition(pos);
			card.SetDepth(baseDepth + i);
			card.clickable	= card.flip;
			pos.y			-= card.flip ? faceUpOffset : faceDownOffset;
		}
		var top		= GetTopCard();
		if( top != null && !top.flip ) {
			top.Flip(true, true);
			top.clickable	= true;
		}
	}

	// a King on an empty column, else one rank lower and of the other colour on a face-up top
	public override bool CanDropCard(CardBase card) {
		var top		= GetTopCard();
		if( top == null ) {
			return card.rank == 13;
		}
		return top.flip && top.rank - card.rank == 1 && !top.IsSameColor(card);
	}

	public override void OnReverseMove(List<CardBase> cards, bool flip) {
		var top		= GetTopCard();
		if( flip && top != null ) {
			top.Flip(false);
		}
		base.OnReverseMove(cards, flip);
	}
}
