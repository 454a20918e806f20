using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class CardBase : MonoBehaviour {

	public enum State {
		ide,
		click,
		drag,
		shake,
		move,
		flip,
		auto_move,
	}
	public enum Suit {
		Diamonds = 0,
		Hearts = 1,
		Spades = 2,
		Clubs = 3,
	}

	public int style;
	public List<GameObject> styleGo;
	public List<UISprite> cardColorStyle;
	public List<UISprite> cardColorBigStyle;
	public List<UISprite> cardNumberStyle;
	public List<UISprite> cardBackStyle;

	public List<Animation> aniStyle;
	public List<CardShake> shakeStyle;

	public List<GameObject> frontShadowStyle;
	public List<GameObject> backShadowStyle;
	public TweenPosition tweenPosition;
	public List<GameObject> particleList;

	public UIPanel depthPanel;

	public Suit suit;
	public int rank;
	public State state;
	public CardSlot slot;
	public bool flip { get; private set; }
	public bool clickable { get; set; }
	private float scaleDiff;
	private float moveDuration;

	private bool dragEvent;
	private Vector3 myPosition;
	private string suitSprite		= "Card-Color-{0:D2}";
	private string cardBlackNum		= "Card-Black-Num-{0:D2}";
	private string cardRedNum		= "Card-Red-Num-{0:D2}";
	private string cardJack			= "Card-Texture-Jack{0}";
	private string cardQueen		= "Card-Texture-Queen{0}";
	private string cardKing			= "Card-Texture-King{0}";

	private string suitSpriteS2		= "Card-Color-{0:D2}-s2";
	private string cardBlackNumS2	= "Card-Black-Num-{0:D2}-s2";
	private string cardRedNumS2		= "Card-Red-Num-{0:D2}-s2";
	private string cardJackS2		= "Card-Texture-Jack{0}-s2";
	private string cardQueenS2		= "Card-Texture-Queen{0}-s2";
	private string cardKingS2		= "Card-Texture-King{0}-s2";

	public UISprite cardColor {
		get {
			return cardColorStyle[style];
		}
	}

	public UISprite cardColorBig {
		get {
			return cardColorBigStyle[style];
		}
	}
	public UISprite cardNumber {
		get {
			return cardNumberStyle[style];
		}
	}
	public UISprite cardBack {
		get {
			return cardBackStyle[style];
		}
	}
	public Animation ani {
		get {
			return aniStyle[style];
		}
	}

	public CardShake shake {
		get {
			return shakeStyle[style];
		}
	}
	public GameObject frontShadow {
		get {
			return frontShadowStyle[style];
		}
	}
	public GameObject backShadow {
		get {
			return backShadowStyle[style];
		}
	}

	public int width {
		get {
			return cardBack.width;
		}
	}

	public int height {
		get {
			return cardBack.height;
		}
	}

	public static CardBase Create(Transform parent) {
		var obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/CardBase" ) );
		obj.transform.parent		= parent;
		obj.transform.localPosition	= Vector3.zero;
		obj.transform.localScale	= Vector3.one;
		return obj.GetComponent<CardBase>();
	}

	void Awake() {
		myPosition	= transform.localPosition;
		moveDuration	= tweenPosition.duration;
		style		= Singleton<GameSetting>.Instance.style;
	}

	// Use this for initialization
	void Start () {
		clickable = false;
		state = State.ide;

		foreach( CardShake ss in shakeStyle ) {
			ss.cb		= ShakeStop;
			ss.flipCB	= FlipStop;
		}

		var uiRoot		= NGUITools.FindInParents<UIRoot>(gameObject);
		int rootSize	= uiRoot.manualHeight;
		int deviceSize	=  Screen.height;
		scaleDiff		= (float)rootSize / deviceSize;
	}
	
	public void Show( bool show ) {
		gameObject.SetActive( show );
	}

	// for save game progress
	public CardData ToCardData() {
		return new CardData()
		{
			suit	= (int)suit,
			rank	= rank,
			flip	= flip,
		};
	}

	public CardBase Duplicate() {
		var newCard	= CardBase.Create( transform.parent );
		newCard.SetPosition( transform.localPosition );
		newCard.SetCard( suit, rank, flip );
		newCard.SetSlot( slot );
		newCard.SetStyle( style );
		newCard.SetCardBack( Singleton<GameSetting>.Instance.cardback );
		return newCard;
	}

	public void StopShaking() {
		state = State.ide;
		ani.Stop();
		shake.transform.localPosition	= Vector3.zero;
		SetPosition(myPosition);
	}

	public void ShakeCard() {
		Debug.Log("shake card myposition = " + GetPosition());
		state = State.shake;
		ani.Rewind();
		ani.Play("AM_Card_Shake");
	}

	public void SetCardBack(string textureName) {
		foreach( UISprite sp in cardBackStyle ) {
			sp.spriteName = textureName;
		}
	}

	public void SetStyle(int style) {
		foreach( GameObject go in styleGo ) {
			go.SetActive(false);
		}

		styleGo[style].SetActive(true);
		this.style = style;
	}

	private void FlipStop() {
		SetIdle();
	}

	private void ShakeStop() {
		SetIdle();
	}

	public void SetIdle() {
		state = State.ide;
	}

	// animation
	public void PlayOnSiteAnimation() {
		StartCoroutine( DoPlayOnSiteAnimation() );
	}

	protected IEnumerator DoPlayOnSiteAnimation() {
		particleList[(int)suit].SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Singleton<SoundManager>.Instance.PlaySound("cardbacksite-wav");
		yield return new WaitForSeconds(0.6f);
		particleList[(int)suit].SetActive(false);
	}

	public void SetPosition(Vector3 position) {
		myPosition = position;
		tweenPosition.from = position;
		tweenPosition.to = position;
		transform.localPosition = position;
	}

	public Vector3 GetPosition() {
		return transform.localPosition;
	}

	public int GetDepth() {
		return depthPanel.depth;
	}

	public void SetDepth( int depth ) {
		depthPanel.depth	= depth;
	}
	
	public CardSlot GetSourceSlot() {
		return slot;
	}

	public bool IsEqual( CardBase c ) {
		return (this.suit == c.suit && this.rank == c.rank);
	}

	public bool IsSameColor( CardBase peer ) {
		bool red		= (int)this.suit < 2;
		bool peerRed	= (int)peer.suit < 2;
		return (red == peerRed);
	}

	public override string ToString() {
		return "Card suit = " + this.suit
			+ ", rank = " + this.rank
			+ ", flip = " + this.flip
			;
	}

	public void SetCard(Suit suit, int rank, bool f) {
		this.suit	= suit;
		this.rank	= rank;
		Flip( f );

		cardColorStyle[0].spriteName = string.Format(suitSprite, suit.ToString());
		cardColorStyle[1].spriteName = string.Format(suitSpriteS2, suit.ToString());

		if( suit == Suit.Diamonds || suit == Suit.Hearts ) {
			cardNumberStyle[0].spriteName = string.Format(cardRedNum, rank);
			cardNumberStyle[1].spriteName = string.Format(cardRedNumS2, rank);
		}
		else {
			cardNumberStyle[0].spriteName = string.Format(cardBlackNum, rank);
			cardNumberStyle[1].spriteName = string.Format(cardBlackNumS2, rank);
		}

		switch( this.rank ) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			cardColorBigStyle[0].spriteName = string.Format(suitSprite, suit.ToString());
			cardColorBigStyle[1].spriteName = string.Format(suitSpriteS2, suit.ToString());
			break;
		case 11:
			cardColorBigStyle[0].spriteName = string.Format(cardJack, suit.ToString());
			cardColorBigStyle[1].spriteName = string.Format(cardJackS2, suit.ToString());
			break;
		case 12:
			cardColorBigStyle[0].spriteName = string.Format(cardQueen, suit.ToString());
			cardColorBigStyle[1].spriteName = string.Format(cardQueenS2, suit.ToString());
			break;
		case 13:
			cardColorBigStyle[0].spriteName = string.Format(cardKing, suit.ToString());
			cardColorBigStyle[1].spriteName = string.Format(cardKingS2, suit.ToString());
			break;
		}
	}

	public void HideShadows() {
		frontShadow.SetActive( false );
		backShadow.SetActive( false );
	}

	public void MoveTo(Vector3 position, float speed = 1.0f ) {
		tweenPosition.from	= transform.localPosition;
		myPosition			= position;
		tweenPosition.duration = moveDuration / speed;
		tweenPosition.ResetToBeginning();
		tweenPosition.to 	= position;
		Debug.Log("CardBase " + ToString() + ", move from = " + tweenPosition.from + ", to = " + tweenPosition.to);
		tweenPosition.Play();
	}

	// animate or not animate?
	public void Flip(bool f, bool ani = false) {
		flip = f;
		foreach( UISprite cb in cardBackStyle ) {
			cb.gameObject.SetActive(!flip);
		}
		foreach( GameObject go in frontShadowStyle ) {
			go.SetActive(flip);
		}
		foreach( GameObject go in backShadowStyle ) {
			go.SetActive(flip);
		}

		// need animation
		if( f && ani ) {
			state = CardBase.State.flip;
			this.ani.Play("AM_Card_Show");
		}
	}

	public void SetSlot( CardSlot slot ) {
		this.slot = slot;
	}
	
	// input events
	private void OnClick() {
		Debug.Log("==== CardBase OnClick " + ToString()
			+ ", clickable = " + clickable
			+ ", state = " + state
			);
		Debug.Log("==== CardBase Clickable() " + Clickable()
			+ ", GameControl.gameControl.Clickable() = " + GameControl.gameControl.Clickable()
			);

		if( !Clickable() || !GameControl.gameControl.Clickable() ) {
			return;
		}

		state = State.click;
		if( !slot.OnTapCard(this) ) {
			SetIdle();
		}
	}

	private void OnDragStart() {

		Debug.Log("CardBase OnDragCard Clickable() = " + Clickable() + ", GameControl.gameControl.Clickable() = " + GameControl.gameControl.Clickable());

		if( !Clickable() || !GameControl.gameControl.Clickable() ) {
			return;
		}
		slot.OnDragCard(this);
	}

	private void OnDrag(Vector2 delta) {
		if( state != State.drag ) {
			return;
		}
		slot.OnDragging(this, delta * scaleDiff);
	}

	private void OnDragEnd() {
		Debug.Log("CardBase OnDragEnd");

		if( state != State.drag ) {
			return;
		}

		slot.OnDropCard(this);
	}

	public bool Draggable() {
		if( !clickable ) {
			return false;
		}
		if( state == State.ide
		|| state == State.shake ) {
			return true;
		}
		return false;
	}

	public bool Clickable() {
		if( !clickable ) {
			return false;
		}
		if( state != State.ide) {
			return false;
		}
		return true;
	}

	public class CardData {
		public int suit;
		public int rank;
		public bool flip;
	}
}
