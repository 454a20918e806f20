/*
 * Pop-up menu that wires six buttons and a background click to GameControl actions, then closes
 * itself. Awake binds the handlers. Show(true) activates the object, enables or disables the
 * restart button from GameControl.gameControl.isWin, and plays the open animation and sound. Every
 * action path ends in the Close coroutine, which plays the close animation and sound and
 * deactivates the object half a second later.
 */
using UnityEngine;
using System.Collections;

public class UIGameTipBox : MonoBehaviour
{
    public UIButton uiNewGameBtn;
    public UIButton uiRestartBtn;
    public UIButton uiStatsBtn;
    public UIButton uiScoreBtn;
    public UIButton uiCancelBtn;
    public UIButton uiDaily7Btn;
    public GameObject uiBackground;
    public Animation animation;

    void Awake()
    {
        EventDelegate.Set(uiNewGameBtn.onClick, OnNewGameBtnClick);
        EventDelegate.Set(uiStatsBtn.onClick, OnStatsBtnClick);
        EventDelegate.Set(uiScoreBtn.onClick, OnScoreBtnClick);
        EventDelegate.Set(uiRestartBtn.onClick, OnRestartBtnClick);
        EventDelegate.Set(uiCancelBtn.onClick, OnCancelBtnClick);
        EventDelegate.Set(uiDaily7Btn.onClick, OnDaily7BtnClick);
        // The background is a plain GameObject driven by UIEventListener, so its handler takes the
        // clicked object; clicking it closes the box through Show(false).
        UIEventListener.Get(uiBackground).onClick = OnBackgroundClick;
    }

    void OnDaily7BtnClick()
    {
        GameControl.gameControl.ShowUIDaily7();
        StartCoroutine(Close());
    }

    void OnCancelBtnClick()
    {
        StartCoroutine(Close());
    }

    void OnNewGameBtnClick()
    {
        GameControl.gameControl.StartNewGame();
        StartCoroutine(Close());
    }

    void OnScoreBtnClick()
    {
        GameControl.gameControl.ShowLeaderBoard();
        StartCoroutine(Close());
    }

    void OnStatsBtnClick()
    {
        GameControl.gameControl.ShowStatistics();
        StartCoroutine(Close());
    }

    void OnRestartBtnClick()
    {
        Debug.Log("OnRestartBtnClick iswin = " + GameControl.gameControl.isWin);
        // Restart is refused after a win; Show also disables the button in that case, and this
        // guard covers clicks that still reach the handler.
        if (GameControl.gameControl.isWin)
        {
            return;
        }
        GameControl.gameControl.ShowGameWin(false);
        GameControl.gameControl.RestartGame();
        StartCoroutine(Close());
    }

    void OnBackgroundClick(GameObject go)
    {
        Show(false);
    }

    public void Show(bool show)
    {
        if (show)
        {
            gameObject.SetActive(show);
            if(GameControl.gameControl.isWin)
            {
                uiRestartBtn.enabled = false;
                uiRestartBtn.SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                uiRestartBtn.enabled = true;
                uiRestartBtn.SetState(UIButtonColor.State.Normal, true);
            }

            animation.Play("AM_UI_TipBox_OP");

            Singleton<SoundManager>.Instance.PlaySound("main_menu_slide_in-wav");
        }
        else
        {
            StartCoroutine(Close());
        }
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    IEnumerator Close()
    {
        animation.Play("AM_UI_TipBox_Close");

        Singleton<SoundManager>.Instance.PlaySound("main_menu_slide_out-wav");

        // The 0.5 s wait lets the close animation play before the object is deactivated;
        // deactivating first would cut the animation off.
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }
}
