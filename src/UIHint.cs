/*
 * Highlight frame that is placed and sized around a target. While it is shown with its shining
 * animation on, Update hides it after 8 seconds.
 */
using UnityEngine;

public class UIHint : MonoBehaviour
{
    public TweenAlpha uiTweenAlpha;
    public UISprite uiHintSprite;

    public bool show{ get; private set;}

    public bool playAni;
    int shiningTime;

    void Awake()
    {
        playAni = false;
        show = false;
    }

    void Update()
    {
        if(show && playAni)
        {
            if (Utils.GetUnixTime() - shiningTime >= 8)
            {
                Show(false);
            }
        }
    }

    public void SetSize(int width, int height)
    {
        // Adds 20 to each side, e.g. a 100×140 target gives a 120×160 frame.
        uiHintSprite.width = width + 20;
        uiHintSprite.height = height + 20;
    }

    public void SetPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void Show(bool s)
    {
        gameObject.SetActive(s);
        show = s;

        // Each Show call stops the shining tween, so PlayShiningAni(true) must come after
        // Show(true).
        PlayShiningAni(false);
    }

    public void PlayShiningAni(bool playAni)
    {
        this.playAni = playAni;
        uiTweenAlpha.enabled = playAni;

        if(playAni)
        {
            shiningTime = Utils.GetUnixTime();
        }
        else
        {
            // Zero is harmless because Update checks the timer only while playAni is true.
            shiningTime = 0;
        }
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }
}
