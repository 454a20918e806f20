/*
 * Bottom toolbar that forwards each button to GameControl and toggles the menu. Each ShowMenu call
 * plays the three tweens forward or in reverse and flips menuShowing. Both the up/down button and
 * the background object trigger that toggle.
 */
using UnityEngine;

public class UIBottom : MonoBehaviour {
    public UIButton uiOptionBtn;
    public UIButton uiRankBtn;
    public UIButton uiGameBtn;
    public UIButton uiHintBtn;
    public UIButton uiUndoBtn;
    public GameObject uiUpDownBtn;
    public TweenRotation uiUpDownAni;
    public GameObject uiBackGroundGo;
    public TweenPosition uiTween;
    public TweenPosition uiTweenUpdownBtn;
    public bool menuShowing;
    void Awake()
    {
        // Starts true, so the first toggle plays the tweens forward and marks the menu as not
        // showing.
        menuShowing = true;
        EventDelegate.Set(uiOptionBtn.onClick, OnOptionBtnClick);
        EventDelegate.Set(uiRankBtn.onClick, OnRankBtnClick);
        EventDelegate.Set(uiGameBtn.onClick, OnGameBtnClick);
        EventDelegate.Set(uiHintBtn.onClick, OnHintBtnClick);
        EventDelegate.Set(uiUndoBtn.onClick, OnUndoBtnClick);
        // UIEventListener handlers receive the clicked GameObject, which ShowMenu ignores.
        UIEventListener.Get(uiUpDownBtn).onClick = ShowMenu;
        UIEventListener.Get(uiBackGroundGo).onClick = ShowMenu;
    }

    public void ShowMenu(GameObject go)
    {
        // The same three tweens always run in the same direction together, so the arrow rotation,
        // panel and button stay in step.
        if(menuShowing)
        {
            uiUpDownAni.PlayForward();
            uiTween.PlayForward();
            uiTweenUpdownBtn.PlayForward();
            menuShowing = false;
        }else{
            uiUpDownAni.PlayReverse();
            uiTween.PlayReverse();
            uiTweenUpdownBtn.PlayReverse();
            menuShowing = true;
        }
    }

    void OnOptionBtnClick()
    {
        GameControl.gameControl.ShowUIOption();
    }


    void OnRankBtnClick()
    {
        GameControl.gameControl.ShowUIDaily();
    }

    void OnGameBtnClick()
    {
        GameControl.gameControl.ShowGameTipBox();
    }

    void OnHintBtnClick()
    {
        GameControl.gameControl.ShowHint();
    }

    void OnUndoBtnClick()
    {
        GameControl.gameControl.UndoMove();
    }

    void OnGooglePlusBtn()
    {
        GameControl.gameControl.SignInGooglePlus();
    }
}
