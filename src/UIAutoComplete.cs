/*
 * Popup with a confirm button. Show either activates it with the show animation, or, when hiding
 * an active popup, plays the hide animation and deactivates it 0.25 s later. Confirming passes
 * true to the stored callback and then closes.
 */
using UnityEngine;
using System.Collections;

public class UIAutoComplete : MonoBehaviour
{
    public UIButton uiConfirm;
    public Animation animation;

    public Callback<bool> callback;

    void Awake()
    {
        EventDelegate.Set(uiConfirm.onClick, OnConfirmBtn);
    }

    void OnConfirmBtn()
    {
        if (callback != null){
            callback(true);
        }
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        animation.Play("AM_AutoComplete_hide");
        // The object is deactivated 0.25 s after the hide animation starts.
        yield return new WaitForSeconds(0.25f);
        this.gameObject.SetActive(false);
    }

    public void Show(bool show, Callback<bool> cb)
    {
        // The callback is replaced even when hiding, so a later confirm uses the newest one.
        callback = cb;
        if (show)
        {
            this.gameObject.SetActive(show);
            animation.Play("AM_AutoComplete_Show");
        }
        else if (IsShowing())
        {
            StartCoroutine(Close());
        }
    }

    public bool IsShowing()
    {
        return this.gameObject.activeSelf;
    }
}
