using System.Collections.Generic;
using UnityEngine;

using LitJson;

/// <summary>
/// A place on the table that holds a stack of cards, the last one on top. As a source it hands the
/// tapped or dragged card and those above it to MoveRule; as a target it takes them.
/// </summary>
public abstract class CardSlot : MonoBehaviour {
	public List<CardBase> cardStack = new List<CardBase>();
	public string type;
	public int anchorIndex;
	public int baseDepth;
	public bool needRefresh;
	public MoveCardCtrl moveCtrl;

	protected GameControl gameCtrl {
		get { return GameControl.gameControl; }
	}

	void Awake() {
		Init();
	}

	protected virtual void Init() {
		moveCtrl	= new MoveCardCtrl(this);
		baseDepth	= anchorIndex * 20;
	}

	void Update() {
		if( needRefresh ) {
			Refresh();
			needRefresh	= false;
		}
		moveCtrl.OnUpdate();
	}

	public bool IsMoving() {
		return moveCtrl.state != MoveCardCtrl.State.none;
	}

	public void SetRefresh() {
		needRefresh	= true;
	}

	public abstract void Refresh();

	public abstract List<Vector3> GetEmptyPosition(int num);

	public virtual CardBase GetTopCard() {
		return GetLastCard();
	}

	public CardBase GetLastCard() {
		return cardStack.Count > 0 ? cardStack[cardStack.Count - 1] : null;
	}

	// the card and those above it
	public List<CardBase> GetCardsFrom(CardBase card) {
		int index	= cardStack.IndexOf(card);
		return cardStack.GetRange(index, cardStack.Count - index);
	}

	public virtual void AddCards(List<CardBase> cards) {
		foreach( CardBase card in cards ) {
			card.SetSlot(this);
			cardStack.Add(card);
		}
	}

	public List<CardBase> PopCards(int num) {
		var cards	= cardStack.GetRange(cardStack.Count - num, num);
		cardStack.RemoveRange(cardStack.Count - num, num);
		return cards;
	}

	// the cards take their places at once
	public virtual void DropCard(List<CardBase> cardList) {
		AddCards(cardList);
		Refresh();
	}

	// the cards glide to their places
	public virtual void SmartMove(List<CardBase> cards, CardSlot source) {
		moveCtrl.SmartMove(cards, state => {
			SetRefresh();
		});
		AddCards(cards);
	}

	protected virtual void OnPrepareSmartMove(List<CardBase> cards, CardSlot target) {
		foreach( CardBase card in cards ) {
			cardStack.Remove(card);
		}
		SetRefresh();
	}

	// takes the cards off this slot; true when that leaves a face-down card on top, to be turned up
	protected bool TakeCards(List<CardBase> cards, CardSlot target) {
		OnPrepareSmartMove(cards, target);
		var top		= GetTopCard();
		return top != null && !top.flip;
	}

	void Record(List<CardBase> cards, CardSlot target, bool flip) {
		Move move	= Move.CreateMove(anchorIndex, target.anchorIndex, cards.Count, flip, 0);
		Singleton<MoveHistory>.Instance.Add( move );
		gameCtrl.CheckGamePoint();
	}

	public virtual bool OnTapCard(CardBase card) {
		var cards		= GetCardsFrom(card);
		CardSlot target	= null;
		if( !Singleton<MoveRule>.Instance.SmartMove(cards, this, ref target) ) {
			card.ShakeCard();
			return true;
		}
		bool flip	= TakeCards(cards, target);
		target.SmartMove(cards, this);
		Record(cards, target, flip);
		return false;
	}

	public virtual void OnDragCard(CardBase card) {
		var cards	= GetCardsFrom(card);
		moveCtrl.Set(cards);
		moveCtrl.SetState(MoveCardCtrl.State.normal_move);
		foreach( CardBase c in cards ) {
			c.state		= CardBase.State.drag;
		}
	}

	public virtual void OnDragging(CardBase card, Vector2 delta) {
		moveCtrl.Move(delta);
	}

	public virtual bool OnDropCard(CardBase card) {
		var cards		= new List<CardBase>(moveCtrl.cardList);
		CardSlot target	= null;
		foreach( CardBase c in cards ) {
			c.SetIdle();
		}
		if( !Singleton<MoveRule>.Instance.Release(cards, ref target) ) {
			moveCtrl.ReverseMove(state => {
				SetRefresh();
			});
			return false;
		}
		moveCtrl.Clear();
		bool flip	= TakeCards(cards, target);
		target.DropCard(cards);
		Record(cards, target, flip);
		return true;
	}

	public virtual bool CanDropCard(CardBase card) {
		return false;
	}

	// the dragged card's rectangle meets the place of this slot's next card
	public bool IsOverlap(CardBase card) {
		Vector3 place	= GetEmptyPosition(1)[0];
		Vector3 pos		= card.GetPosition();
		return Mathf.Abs(pos.x - place.x) < card.width && Mathf.Abs(pos.y - place.y) < card.height;
	}

	public bool EqualTo(CardSlot slot) {
		return slot == this;
	}

	// undo: this slot holds the cards of the move and gives them back to its source
	public virtual void ReverseMove(Move move) {
		var cards	= PopCards(move.count);
		if( move.reverse ) {
			cards.Reverse();
		}
		gameCtrl.GetSlot(move.from).OnReverseMove(cards, move.flip);
		SetRefresh();
	}

	public virtual void OnReverseMove(List<CardBase> cards, bool flip) {
		moveCtrl.SmartMove(cards, state => {
			SetRefresh();
		});
		AddCards(cards);
		gameCtrl.CheckGamePoint();
	}

	public string ToJsonString() {
		var data	= new List<CardBase.CardData>();
		foreach( CardBase card in cardStack ) {
			data.Add(card.ToCardData());
		}
		return JsonMapper.ToJson(data);
	}

	// takes the card objects from the pool that it is given
	public virtual void FromJsonString(string data, List<CardBase> deck) {
		cardStack.Clear();
		foreach( CardBase.CardData d in JsonMapper.ToObject<List<CardBase.CardData>>(data) ) {
			CardBase card	= deck.Find(c => (int)c.suit == d.suit && c.rank == d.rank);
			card.Flip(d.flip);
			card.SetSlot(this);
			cardStack.Add(card);
		}
		SetRefresh();
	}
}
