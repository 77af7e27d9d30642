/*
 * Shows the user's owned shop items as a horizontally scrolling grid of two items per column. Item
 * data sits in a static list that all instances share, while each instance keeps its own list of
 * spawned item views. A profile update rebuilds the data and the views from the profile inventory.
 * A purchase event appends one data entry and one view unless that ID is already present. Entering
 * the viewport marks the view that matches the profile icon and staggers each view's entry
 * animation, while exiting hides the section and starts every exit animation at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RektTransform;

public class Items_ProfileSectionUI : ProfileSectionUI
{
    public ScrollRect ItemsScrollRect;
    public GridLayoutGroup GridGroup;
    /// <summary>
    /// Static, so a new instance's Awake builds views from data gathered by earlier instances.
    /// </summary>
    static List<ShopItemData> _items;
    List<ShopItem> _itemsViews;
    /// <summary>
    /// Created on first read, so readers never get null through the property; assigning null just
    /// makes the next read create an empty list.
    /// </summary>
    public static List<ShopItemData> ItemsData { get { if(_items == null) _items = new List<ShopItemData>(); return _items; } set {_items = value;} }
    public List<ShopItem> ItemsViews { get { if(_itemsViews == null) _itemsViews = new List<ShopItem>(); return _itemsViews; } set {_itemsViews = value;} }

    // Prefab
    public GameObject ItemPrefab;

    public override void Awake()
    {
        base.Awake();
        EventManager.AddEventListener(EventManager.PROFILE_UPDATE, OnProfileUpdate);
        // Builds views for whatever data is already in the shared list before any profile update
        // arrives.
        Populate(ItemsData);
        EventManager.AddEventListener(EventManager.ITEM_PURCHASED,  OnItemPurchased);
    }

    void OnProfileUpdate(object arg0)
    {
        // Clears both the data and the existing views before refilling, so the Populate call after
        // it starts from an empty grid.
        ExtractUserData(LocalUserData.UserPublicProfile.shop_inventory);
        Populate(ItemsData);
    }

    void OnItemPurchased(object arg0)
    {
        // The event payload must be a CItemS for this cast to succeed.
        var item = (com.renredex.goxlib.model.rummyboard.CItemS)arg0;
        AddItem(item);
    }

    void ExtractUserData(System.Collections.ArrayList list)
    {
        ClearList();
        ClearGrid();

        for (int i = 0; i < list.Count; i++)
        {
            ShopItemData data = new ShopItemData();
            // A non-int entry becomes ID 0 instead of throwing, and every entry is marked owned
            // and permanent whatever the source says.
            data.ID = list[i] is int ? (int)list[i] : 0;
            data.UserOwned = true;
            data.IsPermanent = true;
            ItemsData.Add(data);
        }
    }

    void ClearList()
    {
        ItemsData.Clear();
    }

    void ExtractUserData(List<ShopItem> list)
    {

    }

    void Start()
    {
        // The items scroll sideways: a scrollbar in the vertical slot is moved into the horizontal
        // one and the vertical slot is cleared, so the scrollbar drives the horizontal axis.
        if (ItemsScrollRect.horizontalScrollbar == null) ItemsScrollRect.horizontalScrollbar = ItemsScrollRect.verticalScrollbar;
        ItemsScrollRect.verticalScrollbar = null;
        ItemsScrollRect.movementType = ScrollRect.MovementType.Elastic;
    }

    void OnCMessageSessionStart(object arg0)
    {
    }

    public override void EnterViewport(System.Action completeAction = null)
    {
        Show();
        SetSelectedItem();
        StartCoroutine(Items_AnimateIn(DataValues.COROUTINE_PARSE_INTERVAL));
    }

    // Visually assign the selected item and de-assign other items
    void SetSelectedItem()
    {
        // Selection flags change only while the local user's own profile is shown; otherwise they
        // keep their previous values.
        if (LocalUserData.UserPublicProfile != SelectedProfile) return;
        
        for(int i = 0; i < ItemsViews.Count; i++)
        {
            // Each view whose SmallURL equals the profile icon string is selected, so duplicate
            // URLs would select more than one view.
            if(LocalUserData.UserPublicProfile.shop_icon == ItemsViews[i].Data.SmallURL)
            {
                ItemsViews[i].IsSelected = true;
            }
            else {ItemsViews[i].IsSelected = false;}
        }
    }

    void Items_AnimateIn()
    {
        if(ItemsViews != null && ItemsViews.Any())
        {
            for (int i = 0; i < ItemsViews.Count; i++)
            {
                ItemsViews[i].EnterViewport();
            }
        }
    }

    public IEnumerator Items_AnimateIn(float delay)
    {
        if(ItemsViews != null && ItemsViews.Any())
        {
            for (int i = 0; i < ItemsViews.Count; i++)
            {
                ItemsViews[i].EnterViewport();
                // With n views the last one starts after (n-1) delays, and the loop still waits
                // once more after it.
                yield return new WaitForSeconds(delay);
            }
        }
    }

    public void Items_AnimateOut()
    {
        if(ItemsViews != null && ItemsViews.Any())
        {
            for (int i = 0; i < ItemsViews.Count; i++)
            {
                ItemsViews[i].ExitViewport();
            }
        }
    }

    IEnumerator Items_AnimateOut(float delay)
    {
        if(ItemsViews != null && ItemsViews.Any())
        {
            for (int i = 0; i < ItemsViews.Count; i++)
            {
                ItemsViews[i].ExitViewport();
                yield return new WaitForSeconds(delay);
            }
        }
    }

    IEnumerator Populate(System.Collections.ArrayList list, float delay)
    {
        // Two items per column, so 3 items size the content for 2 columns. The size is set before
        // waiting a frame so the layout can apply it before the scroll position is reset.
        ItemsScrollRect.content.sizeDelta = new Vector2((GridGroup.cellSize.x + GridGroup.spacing.x) * Mathf.Ceil(list.Count / 2f), ItemsScrollRect.content.sizeDelta.y);
        yield return new WaitForEndOfFrame();
        ItemsScrollRect.horizontalNormalizedPosition = 0f;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = Instantiate(ItemPrefab);
            go.transform.SetParent(ItemsScrollRect.content);
            go.transform.localScale = Vector2.one;
            ShopItem _item = go.GetComponent<ShopItem>();
            // Same fallback as the data path: a non-int entry gets ID 0.
            _item.ID = list[i] is int ? (int)list[i] : 0;
            _item.UserOwned = true;
            _item.IsPermanent = true;
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Appends views without removing existing ones, so callers clear the grid first. A null or
    /// empty list leaves the content width unchanged.
    /// </summary>
    void Populate(List<ShopItemData> list)
    {
        if(list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = Instantiate(ItemPrefab);
                go.transform.SetParent(ItemsScrollRect.content);
                go.transform.localScale = Vector2.one;
                ShopItem _item = go.GetComponent<ShopItem>();
                _item.Data = list[i];
                ItemsViews.Add(_item);
            }
            ResizeContainer(ItemsViews);
        }
    }

    void ResizeContainer(System.Collections.IList list)
    {
        // Integer division gives count/2 + 1 columns, so Ceil has no effect. For example, 3 views
        // give 1 + 1 = 2 columns, and with cellSize.x 100 and spacing.x 10 the width is 220. 4
        // views give 3 columns.
        ItemsScrollRect.content.SetWidth((GridGroup.cellSize.x + GridGroup.spacing.x) * Mathf.Ceil((list.Count / 2) + 1));
        // Every resize scrolls back to the left edge.
        ItemsScrollRect.horizontalNormalizedPosition = 0f;
    }

    void AddItem(com.renredex.goxlib.model.rummyboard.CItemS item)
    {
        // Avoid chance of double-adding item.
        for(int i = 0; i < ItemsData.Count; i++)
        {
            // Checks against the shared data by ID, so an ID that any instance already holds is
            // not added again.
            if(ItemsData[i].ID == item.id)
            {
                Util.Log("Items Profile Section: New Bought Item Allready Exists! " + item.id, Color.red);
                return;
            }
        }

        Util.Log("Items Profile Section: Add New Bought Item! " + item.id + " item.permanent: " + item.permanent, Color.red);

        ShopItemData data = new ShopItemData();
        data.ID = item.id;
        data.UserOwned = true;
        // Only a value of exactly 1 counts as permanent.
        data.IsPermanent = item.permanent == 1;
        ItemsData.Add(data);

        GameObject go = Instantiate(ItemPrefab);
        go.transform.SetParent(ItemsScrollRect.content);
        go.transform.localScale = Vector2.one;
        ShopItem _item = go.GetComponent<ShopItem>();
        _item.Data = data;
        ItemsViews.Add(_item);

        ResizeContainer(ItemsViews);
    }

    public override void ExitViewport(System.Action completeAction = null)
    {
        Hide();
        // Uses the immediate version, so all views exit in the same frame instead of one after
        // another.
        Items_AnimateOut();
    }

    void ClearGrid()
    {
        if(ItemsViews != null && ItemsViews.Any())
        {
            for (int i = 0; i < ItemsViews.Count; i++)
            {
                // Each view destroys itself, and the list is then cleared so that destroyed views
                // are not referenced again.
                ItemsViews[i].DestroyItself();
            }
            ItemsViews.Clear();
        }
    }
}
