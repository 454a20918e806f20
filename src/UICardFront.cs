/*
 * Two-option card front picker. Index 0 is the left choice and index 1 the right. Start places the
 * marker using the saved style as an index into uiCardFrontList, so the list needs an entry for
 * every stored style value. Each click moves the marker and saves the style immediately, and Done
 * asks GameControl to apply it before closing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICardFront : UIDialog
{
    public List<GameObject> uiCardFrontList;
    public GameObject uiSelect;
    public UIButton uiDoneBtn;

    void Awake()
    {
        UIEventListener.Get(uiCardFrontList[0]).onClick = OnLeftCardFrontClick;
        UIEventListener.Get(uiCardFrontList[1]).onClick = OnRightCardFrontClick;
        EventDelegate.Add(uiDoneBtn.onClick, OnCloseBtn);
    }

    void Start()
    {
        int curType = Singleton<GameSetting>.Instance.style;
        // For example, a style of 1 puts the marker on the right card.
        uiSelect.transform.localPosition = uiCardFrontList[curType].transform.localPosition; 
    }

    void OnLeftCardFrontClick(GameObject go)
    {
        uiSelect.transform.localPosition = uiCardFrontList[0].transform.localPosition;
        // Saved on every click, even when the style is unchanged.
        Singleton<GameSetting>.Instance.style = 0;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnRightCardFrontClick(GameObject go)
    {
        uiSelect.transform.localPosition = uiCardFrontList[1].transform.localPosition;
        Singleton<GameSetting>.Instance.style = 1;
        Singleton<GameSetting>.Instance.Save();
    }

    void OnCloseBtn()
    {
        GameControl.gameControl.ChangeCardFront();
        OnClose();
    }
}
