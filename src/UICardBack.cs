/*
 * Card back picker dialog. It lists atlas sprites named Card-Back-BG-01, -02 and so on until the
 * first missing number, creating one item each. It marks the saved card back, saves a new choice
 * to GameSetting on click, and asks GameControl to apply it when either button closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICardBack : UIDialog
{
    public UIScrollView uiScrollView;
    public UITable uiGrid;
    public List<UICardBackItem> itemList = new List<UICardBackItem>();
  
    protected UICardBackItem currentSelected = null;

    public UIButton uiBackBtn;
    public UIButton uiDoneBtn;
    public GameObject uiSelect;
    public GameObject uiSelectParent;
    public UIAtlas uiCardBackAtlas;

    void Awake()
    {
        int i = 1;
        uiSelect.SetActive(false);
        Transform parent = uiGrid.transform;
        while(true){
            // D2 pads the index to two digits: i=1 gives "Card-Back-BG-01" and i=12 gives
            // "Card-Back-BG-12". A gap in the numbering ends the list, so later sprites are not
            // shown.
            string textureName = string.Format("Card-Back-BG-{0:D2}", i);
            if(uiCardBackAtlas.GetSprite(textureName) == null)
            {
                break;
            }
            UICardBackItem item = UICardBackItem.Create(parent);
            item.SetTexture(textureName);
            // The click handler is attached before the item is added, and every item shares
            // OnItemClick.
            UIEventListener.Get(item.gameObject).onClick = OnItemClick;
            itemList.Add(item);
            ++i;
        }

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
        string cardback = Singleton<GameSetting>.Instance.cardback;
        foreach (UICardBackItem item in itemList)
        {
            // The match is made by sprite name. With no match the marker stays hidden, as set in
            // Awake.
            if (cardback == item.textureName)
            {
                SetSelect(item);
            }
        }
    }


    void OnCloseBtn()
    {
        // The choice is applied to the game only here, on close.
        GameControl.gameControl.ChangeCardBack();
        OnClose();
    }

    void SetSelect(UICardBackItem item)
    {
        uiSelect.SetActive(true);
        currentSelected = item;
        uiSelect.transform.localPosition = item.transform.localPosition;
    }

    void OnItemClick(GameObject go)
    {
        UICardBackItem item = go.GetComponent<UICardBackItem>();
        // Clicking the item that is already selected does nothing, so the setting is saved only
        // when the choice changes.
        if (currentSelected == null || currentSelected.textureName != item.textureName)
        {
            SetSelect(item);
            Singleton<GameSetting>.Instance.cardback = item.textureName;
            Singleton<GameSetting>.Instance.Save();
        }
    }
}
