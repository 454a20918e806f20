/*
 * One row of a score list. Create instantiates the row prefab under a placeholder, at its origin
 * and at unit scale. SetNum writes the rank, SetEmpty writes "--" placeholders, and SetData writes
 * the date and score.
 */
using UnityEngine;

public class UIDaily2Item : MonoBehaviour {

    public UILabel uiDate;
    public UILabel uiScore;
    public UILabel uiIndex;

    public GameObject uiBestGo;

    public static UIDaily2Item Create(Transform parent)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI_Daily2Item")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        return go.GetComponent<UIDaily2Item>();
    }

    public void SetNum(int index)
    {
        uiIndex.text = index.ToString();
    }

    public void SetEmpty()
    {
        uiDate.text = "--";
        uiScore.text = "--";

        uiBestGo.SetActive(false);
    }

    public void SetData(string date, int score, bool best)
    {
        uiDate.text = date;
        uiScore.text = score.ToString();

        // Set on every call, so a reused row loses an earlier best marker.
        uiBestGo.SetActive(best);

    }
}
