/*
 * Confirm/cancel dialog that reports the choice through a bool callback, true for confirm. It then
 * plays a named close animation and deactivates after 0.25 s.
 */
using UnityEngine;
using System.Collections;

public class UIMessageBox : MonoBehaviour
{
    public UIButton uiCancel;
	public UIButton uiConfirm;
	public Animation animation;

    public Callback<bool> callback;
    public string aniOpenName;
    public string aniCloseName;

    void Start()
    {
        EventDelegate.Set(uiCancel.onClick, OnCancelBtn);
        EventDelegate.Set(uiConfirm.onClick, OnConfirmBtn);
    }

    void OnCancelBtn()
    {
        if(callback != null)
        {
            callback(false);
        }

		StartCoroutine(Close());
    }

    void OnConfirmBtn()
    {
        if(callback != null)
        {
            callback(true);
        }

		StartCoroutine(Close());
    }

	IEnumerator Close ()
	{
		animation.Play(aniCloseName);

		// The 0.25 s wait lets the close animation play before the object is deactivated.
		yield return new WaitForSeconds(0.25f);
		gameObject.SetActive(false);
	}

    public void Show(bool show, Callback<bool> cb)
    {
        // The callback is replaced even when hiding, so Show(false, null) leaves no callback for
        // later clicks.
        callback = cb;
        if(show)
        {
            gameObject.SetActive(show);
            animation.Play(aniOpenName);
        }
        else
        {
            StartCoroutine(Close());
        }
    }
}
