/*
 * Paged help dialog in which the previous and next buttons step through uiPageList and wrap around
 * at both ends. ShowPage activates only the current page.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDailyInfo : UIDialog
{

    public List<GameObject> uiPageList;
    public UIButton uiPagePrevBtn;
    public UIButton uiPageNextBtn;
    public UIButton uiConfirmBtn;

    protected int pageIndex;
    void Awake()
    {
        closeAniName = "AM_UI_TipBox_Close2";
        EventDelegate.Add(uiPagePrevBtn.onClick, OnPagePrevBtn);
        EventDelegate.Add(uiPageNextBtn.onClick, OnPageNextBtn);
        EventDelegate.Add(uiConfirmBtn.onClick, OnConfirmBtn);

        pageIndex = 0;
    }

    void OnPagePrevBtn()
    {
        pageIndex--;
        // With 3 pages, going back from page 0 wraps to page 2, and going forward from page 2
        // wraps to page 0.
        if (pageIndex < 0)
        {
            pageIndex = uiPageList.Count - 1;
        }

        ShowPage();
    }

    void OnPageNextBtn()
    {
        pageIndex++;
        if (pageIndex == uiPageList.Count)
        {
            pageIndex = 0;
        }
        ShowPage();
    }

    void OnConfirmBtn()
    {
        OnClose();
    }

    void ShowPage()
    {
        // Every page other than pageIndex is deactivated, so exactly one page shows when the list
        // is not empty.
        for (int i = 0; i < uiPageList.Count; i++)
        {
            if (i == pageIndex)
            {
                uiPageList[i].SetActive(true);
            }
            else
            {
                uiPageList[i].SetActive(false);
            }

        }
    }
}
