/*
 * One history row, created from its prefab under a placeholder and fully set up in Create: number,
 * date, score, icon and background. SetData and ShowIcon later update it in place.
 */
using UnityEngine;

public class UIDaily3HistoryItem : MonoBehaviour
{
    public UILabel uiDate;
    public UILabel uiScore;
    public UILabel uiNo;
    public GameObject uiIconGo;
    public GameObject uiBGGo;

    public static UIDaily3HistoryItem Create(Transform parent, int no, string date, string score, bool showIcon, bool showBG)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI_Daily3HistoryItem")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        UIDaily3HistoryItem item = go.GetComponent<UIDaily3HistoryItem>();
        item.uiNo.text = no.ToString();
        item.uiDate.text = date;
        item.uiScore.text = score;
        item.uiIconGo.SetActive(showIcon);
        // The background flag is fixed at creation; nothing later in this class changes it.
        item.uiBGGo.SetActive(showBG);
        return item;
    }

    public void SetData(string date, string score)
    {
        uiDate.text = date;
        uiScore.text = score;
    }

    public void ShowIcon(bool show)
    {
        uiIconGo.SetActive(show);
    }
}
