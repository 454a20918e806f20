/*
 * Options dialog that mirrors GameSetting in its toggles and previews, saving each change at once.
 * Awake loads the toggle values before adding change handlers, and Start fills the card back, card
 * front and backdrop previews. Picking a card back, card front or backdrop opens a chooser whose
 * callback refreshes the matching preview from GameSetting.
 */
using UnityEngine;

public class UIOption : UIDialog
{
    public UIButton uiClose;
	public UIButton uiConfirm;
	public UIToggle[] uiScoring;
	public UIToggle uiSound;
	public UIToggle uiDraw3;
	public UIToggle uiHint;

	public GameObject uiBackdropBtn;
	public GameObject uiCardBackBtn;
    public GameObject uiCardFrontBtn;

	public UIBackdrop uiBackdrop;
	public UICardBack uiCardBack;
	public UICardFront uiCardFront;

	public UISprite uiCardBackSprite;
	public UISprite uiCardFrontSprite;

    public UITexture uiBackdropTexture;
	public UIScrollView uiScrollview;
	public UIGrid uiGrid;

	void Awake()
	{
		// Values are set before the handlers are added below, so loading them cannot trigger a
		// save.
		uiHint.value = Singleton<GameSetting>.Instance.hint == 1;
		uiSound.value = Singleton<GameSetting>.Instance.sound == 1;
		uiDraw3.value = (Singleton<GameSetting>.Instance.cardMode == 3);

        EventDelegate.Add(uiClose.onClick, OnCloseBtn);
        EventDelegate.Add(uiConfirm.onClick, OnCloseBtn);

        EventDelegate.Add(uiSound.onChange, OnSoundChange);
		EventDelegate.Add(uiDraw3.onChange, OnDraw3Change);
		EventDelegate.Add(uiHint.onChange, OnHintChange);


        UIEventListener.Get(uiBackdropBtn).onClick = OnBackdropBtn;
		UIEventListener.Get(uiCardBackBtn).onClick = OnCardBackBtn;
		UIEventListener.Get(uiCardFrontBtn).onClick = OnCardFrontBtn;
	}

    void Start()
    {
        SetCardBack();
        SetCardFront();
        SetBackdrop();

        uiScrollview.ResetPosition();
        // ResetPosition scrolls back to the start, and repositionNow asks the grid to lay out its
        // children again on its next update.
        uiGrid.repositionNow = true;
    }

	void SetCardBack()
	{
		uiCardBackSprite.spriteName = Singleton<GameSetting>.Instance.cardback;
	}

	void SetCardFront()
	{
		// style is zero-based while sprite names use one-based two-digit numbers, e.g. style 0
		// gives Card-Style-01.
		uiCardFrontSprite.spriteName = string.Format ("Card-Style-{0:D2}", Singleton<GameSetting>.Instance.style+1);
	}

    void OnCardBackBtn(GameObject go)
    {
        uiCardBack.Show (true, delegate() {
            SetCardBack ();
        });
    }

    void OnCardFrontBtn(GameObject go)
    {
        uiCardFront.Show (true, delegate() {
            SetCardFront ();
        });
    }

    void SetBackdrop()
    {
        // Loads by backdrop name from Resources; a missing asset yields null, which leaves no
        // texture.
        uiBackdropTexture.mainTexture = Resources.Load("Textures/UI/BG/" + Singleton<GameSetting>.Instance.backdrop) as Texture;
    }

    void OnBackdropBtn(GameObject go)
    {
        uiBackdrop.Show(true, delegate() {
            SetBackdrop();
        });
    }

    void OnSoundChange()
    {
        Singleton<GameSetting>.Instance.sound = uiSound.value ? 1 : 0;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnDraw3Change()
    {
        // Stores the draw count: 3 when checked, otherwise 1.
        Singleton<GameSetting>.Instance.cardMode = uiDraw3.value ? 3 : 1;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnHintChange()
    {
        Singleton<GameSetting>.Instance.hint = uiHint.value ? 1 : 0;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnTimeMovesChange()
    {
    }

    void OnLeftHandedChange()
    {
    }

	void OnCloseBtn()
    {
        OnClose();
    }
}
