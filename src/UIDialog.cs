using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the dialogs. Show(true, cb) opens the dialog and keeps cb for its close; closing plays
/// closeAniName, waits closeWait, hides the dialog and then calls closeCallback.
/// </summary>
public class UIDialog : MonoBehaviour
{
    public Animation ani;

    protected Callback closeCallback;
    protected string closeAniName = "AM_UI_TipBox_Close";
    protected float closeWait = 0.25f;

    public void Show(bool show, Callback cb)
    {
        closeCallback = cb;
        if (show)
        {
            gameObject.SetActive(true);
            OnShow();
        }
        else
        {
            OnClose();
        }
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnClose()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        ani.Play(closeAniName);
        yield return new WaitForSeconds(closeWait);
        gameObject.SetActive(false);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }
}
