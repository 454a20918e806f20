/*
 * Seven-day challenge dialog with two tabs. Awake creates day markers numbered from 1, plus
 * history rows filled with "--" whose background alternates. OnShow reads Get7DaysStatus to mark
 * the scored days done, write their date and score into the history rows, and put the icon on the
 * best one. ShowUIDailyWinCrownAni switches to the first tab, plays the done animation on one day
 * marker, then runs OnShow again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDaily3 : UIDialog
{
    public UIButton uiTab1SelectedBtn;
    public UIButton uiTab2SelectedBtn;
    public UIButton uiTab1SelectBtn;
    public UIButton uiTab2SelectBtn;
    public UIButton uiConfirmBtn;
    public GameObject uiTab1ContentGo;
    public GameObject uiTab2ContentGo;
    public GameObject uiGetCrownGo;
    public List<Transform> uiDailyItemGoList;
    public List<Transform> uiDailyHistoryItemGoList;
    private List<UIDaily3HistoryItem> dailyHistoryItemList;
    private List<UIDaily3Item> dailyItemList;

    void Awake()
    {
        // Replaces the inherited close animation name and wait for this dialog.
        closeAniName = "AM_UI_TipBox_Close3";
        closeWait = 0.3f;

        EventDelegate.Add(uiTab1SelectedBtn.onClick, OnTab1SelectedBtn);
        EventDelegate.Add(uiTab2SelectedBtn.onClick, OnTab2SelectedBtn);
        EventDelegate.Add(uiTab1SelectBtn.onClick, OnTab1SelectBtn);
        EventDelegate.Add(uiTab2SelectBtn.onClick, OnTab2SelectBtn);
        EventDelegate.Add(uiConfirmBtn.onClick, OnConfirmBtn);

        dailyItemList = new List<UIDaily3Item>();
        for (int i = 0; i < uiDailyItemGoList.Count; i++)
        {
            UIDaily3Item item = UIDaily3Item.Create(uiDailyItemGoList[i], i + 1);
            item.SetState(false);
            dailyItemList.Add(item);
        }

        dailyHistoryItemList = new List<UIDaily3HistoryItem>();
        for (int i = 0; i < uiDailyHistoryItemGoList.Count; i++)
        {
            // Rows at even indexes, shown as 1, 3, 5 and so on, get the background.
            UIDaily3HistoryItem item = UIDaily3HistoryItem.Create(uiDailyHistoryItemGoList[i], i+1, "--", "--", false, i%2 == 0);
            dailyHistoryItemList.Add(item);
        }
    }

    void Start()
    {
        OnTab1SelectBtn();
    }

    protected override void OnShow()
    {
        List<ScoreData> record = Singleton<ScoreStats>.Instance.Get7DaysStatus();

        UIDaily3HistoryItem bestScoreItem = null;
        int bestScore = 0;

        for (int i = 0; i < record.Count && i < dailyItemList.Count; i++)
        {
            UIDaily3Item item = dailyItemList[i];
            UIDaily3HistoryItem historyItem = dailyHistoryItemList[i];
            // Icons are cleared on each pass, so only the final best row keeps one.
            historyItem.ShowIcon(false);

            ScoreData data = record[i];

            // Only days with a score are changed; the others keep their earlier state.
            if (data.score > 0)
            {
                item.SetState(true);
                historyItem.SetData(data.date, data.score.ToString());

                // Strict comparison keeps the earliest day when scores tie.
                if (bestScoreItem == null || data.score > bestScore)
                {
                    bestScoreItem = historyItem;
                    bestScore = data.score;
                }
            }
        }
        if (bestScoreItem != null)
        {
            bestScoreItem.ShowIcon(true);
        }

    }

    public void ShowUIDailyWinCrownAni(int dailyStatus)
    {
        gameObject.SetActive(true);
        OnTab1SelectBtn();
        StartCoroutine(DoShowUIDailyWinCrownAni(dailyStatus));
    }

    System.Collections.IEnumerator DoShowUIDailyWinCrownAni(int dailyStatus)
    {
        yield return new WaitForSeconds(0.5f);
        // dailyStatus is a zero-based index, so 0 animates the marker labelled 1.
        dailyItemList[dailyStatus].PlayDoneAni();
        yield return new WaitForSeconds(1f);
        // Rebuilds all markers and rows from the stored record after the animation, then hides the
        // get-crown object.
        OnShow();
        uiGetCrownGo.SetActive(false);
    }

    void OnTab1SelectedBtn()
    {

    }

    void OnTab2SelectedBtn()
    {

    }

    void OnTab1SelectBtn()
    {
        uiTab1SelectedBtn.gameObject.SetActive(true);
        uiTab2SelectedBtn.gameObject.SetActive(false);

        uiTab1ContentGo.SetActive(true);
        uiTab2ContentGo.SetActive(false);
    }

    void OnTab2SelectBtn()
    {
        uiTab2SelectedBtn.gameObject.SetActive(true);
        uiTab1SelectedBtn.gameObject.SetActive(false);

        uiTab2ContentGo.SetActive(true);
        uiTab1ContentGo.SetActive(false);
    }

    void OnConfirmBtn()
    {
        OnClose();
    }
}
