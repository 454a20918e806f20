/*
 * Backdrop picker dialog. It builds one item per texture under Resources Textures/UI/BG, shows a
 * selection marker on the saved backdrop, and saves a new choice to GameSetting on each click. The
 * back and done buttons both ask GameControl to apply the backdrop before closing, so the change
 * is applied only on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBackdrop : UIDialog
{
    public UIScrollView uiScrollView;
    public UITable uiGrid;
    public List<UIBackdropItem> itemList = new List<UIBackdropItem>();
    
    protected UIBackdropItem currentSelected = null;

    public UIButton uiBackBtn;
    public UIButton uiDoneBtn;
    public GameObject uiSelect;
    public GameObject uiSelectParent;

    void Awake()
    {
        uiSelect.SetActive(false);
        // Each loaded asset is cast to Texture below, so the folder is expected to hold only
        // textures.
        Object[] allBackdrops = Resources.LoadAll("Textures/UI/BG");
        Debug.Log("allBackdrops count = " + allBackdrops.Length);
        Transform parent = uiGrid.transform;
        foreach (Object obj in allBackdrops)
        {
            Texture texture = (Texture)obj;
            UIBackdropItem item = UIBackdropItem.Create(parent, texture);
            itemList.Add(item);
            UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        }

        // repositionNow has the table lay out the new items, and ResetPosition scrolls the view
        // back to its start.
        uiGrid.repositionNow = true;
        uiScrollView.ResetPosition();
        EventDelegate.Add(uiBackBtn.onClick, OnCloseBtn);
        EventDelegate.Add(uiDoneBtn.onClick, OnCloseBtn);
    }

    void Start()
    {
        // Moving the marker's parent to the grid's position lets the marker reuse each item's
        // local position directly.
        uiSelectParent.transform.localPosition = uiGrid.transform.localPosition;
        string backdrop = Singleton<GameSetting>.Instance.backdrop;
        foreach (UIBackdropItem item in itemList)
        {
            // The match is made by texture name, and the loop does not stop at the first hit, so
            // with duplicate names the last one is selected.
            if (backdrop == item.textureName)
            {
                SetSelect(item);
            }
        }
    }


    void OnCloseBtn()
    {
        GameControl.gameControl.ChangeBackdrop();
        OnClose();
    }

    void SetSelect(UIBackdropItem item)
    {
        uiSelect.SetActive(true);
        currentSelected = item;
        uiSelect.transform.localPosition = item.transform.localPosition;
    }

    void OnItemClick(GameObject go)
    {
        UIBackdropItem item = go.GetComponent<UIBackdropItem>();
        // Clicking the item that is already selected does nothing, so the setting is saved only
        // when the choice changes.
        if (currentSelected == null || currentSelected.textureName != item.textureName)
        {
            SetSelect(item);
            Singleton<GameSetting>.Instance.backdrop = item.textureName;
            Singleton<GameSetting>.Instance.Save();
        }
    }
}
