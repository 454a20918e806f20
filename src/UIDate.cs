/*
 * One calendar day cell. Create instantiates the cell prefab at a local position under the grid
 * parent. Set writes the date, the number label and the icon visibility. The crown methods swap
 * the number for a crown, either at once or through an animation. Equal matches a date only while
 * the cell is visible.
 */
using System;
using UnityEngine;

public class UIDate : MonoBehaviour
{
    /// <summary>
    /// Read by UIDaily's click handler; only clickable cells change the selection.
    /// </summary>
    public bool clickable;

    public UILabel uiNumber;
    public GameObject uiIconCrown;
    public GameObject uiIconPlatinumCrown;
    public GameObject uiTodayIcon;
    public GameObject uiBefore;
    public int year;
    public int month;
    public int day;

    public Animation ani;

    public static UIDate Create(Transform parent, Vector3 position)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Date"));
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = position;

        return go.GetComponent<UIDate>();
    }

    public void Set(int year, int month, int day, bool isCrown, bool isPlatinumCrown, bool isSelected, bool isBefore)
    {
        uiNumber.gameObject.SetActive(true);
        uiNumber.text = day.ToString();
        uiIconCrown.SetActive(isCrown);
        uiIconPlatinumCrown.SetActive(isPlatinumCrown);
        // uiTodayIcon is the same object SetSelected toggles, so it marks the selection rather
        // than today.
        uiTodayIcon.SetActive(isSelected);
        uiBefore.SetActive(isBefore);

        this.day = day;
        this.year = year;
        this.month = month;
    }

    /// <summary>
    /// Showing a crown hides the day number and the platinum icon, hiding it leaves the platinum icon
    /// as it is; with animation the crown icon is left to the animation rather than set here.
    /// </summary>
    public void ShowCrown(bool isShow, bool playAni = false)
    {
        uiNumber.gameObject.SetActive(!isShow);
        uiIconPlatinumCrown.SetActive(!isShow && uiIconPlatinumCrown.activeSelf);
        if (playAni)
        {              
            ani.Play("AM_DataGetCrown");
        }
        else{
			uiIconCrown.SetActive(isShow);
		}
    }

    /// <summary>
    /// Mirrors ShowCrown: showing hides the number and the normal crown, hiding leaves the normal
    /// crown as it is, and with animation the platinum icon is left to the animation.
    /// </summary>
    public void ShowPlatinumCrown(bool isShow, bool playAni = false)
    {
        uiNumber.gameObject.SetActive(!isShow);
        uiIconCrown.SetActive(!isShow && uiIconCrown.activeSelf);
        if (playAni)
        {
            ani.Play("AM_DataGetCrown2");
        }
        else{
            uiIconPlatinumCrown.SetActive(isShow);
        }
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetClickable(bool clickable)
    {
        this.clickable = clickable;
    }

    public void SetSelected(bool selected)
    {
        uiTodayIcon.SetActive(selected);
    }

    public bool Equal(DateTime dt)
    {
        // Hidden padding cells keep the date from an earlier month, so they are excluded here.
        if (!gameObject.activeSelf)
        {
            return false;
        }

        if (year != dt.Year || month != dt.Month || day != dt.Day)
        {
            return false;
        }

        return true;
    }
}
