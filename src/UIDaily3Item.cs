/*
 * Day marker for the seven-day view. SetState swaps the done and undone objects, and PlayDoneAni
 * does the same and then replays the animation from its start.
 */
using UnityEngine;

public class UIDaily3Item : MonoBehaviour
{
    public Animation ani;
    public GameObject uiUndoneGo;
    public GameObject uiDoneGo;
    public UILabel uiDayLabel;

    public static UIDaily3Item Create(Transform parent, int day)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI_Daily3Item")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        UIDaily3Item item = go.GetComponent<UIDaily3Item>();
        // The label shows the day number passed in, which starts at 1.
        item.uiDayLabel.text = day.ToString();
        return item;
    }

    public void SetState(bool done)
    {
        uiDoneGo.SetActive(done);
        uiUndoneGo.SetActive(!done);
    }

    public void PlayDoneAni()
    {
        uiDoneGo.SetActive(true);
        uiUndoneGo.SetActive(false);
        ani.Rewind();
        ani.Play();  
    }
}
