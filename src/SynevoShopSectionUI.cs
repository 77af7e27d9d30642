/*
 * A scrollable shop section that lists credit items. Awake wires its button to the shop screen's
 * switch method for its Section value. Populate replaces the listed items with one instantiated
 * CreditItemView per model, and ResetList destroys the old ones first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SynevoShopSectionUI : SectionUI {

    public ScrollRect ScrollRect;
    /// <summary>
    /// Set per object; it decides which button handler is wired and the key the shop screen files
    /// this section under.
    /// </summary>
    public SynevoShopScreenUI.SynevoShopSection Section;
    private List<CreditItemView> _itemList;
    public List<CreditItemView> ItemList
    {
        get {
            if (_itemList == null)
            {
                _itemList = new List<CreditItemView>();
            }
            return _itemList;
        }
        set {
            _itemList = value;
        }
    }

    /// <summary>
    /// Looks up the shop screen in the scene to wire this button, so exactly one
    /// SynevoShopScreenUI must be loaded during Awake.
    /// </summary>
    void Awake()
    {
        switch (Section)
        {
            case SynevoShopScreenUI.SynevoShopSection.SYNEVO:
                AssignedButton.ButtonComponent.onClick.AddListener(FindObjectOfType<SynevoShopScreenUI>().ChangeBuyCreditSectionStateToSYNEVO);
                break;
            case SynevoShopScreenUI.SynevoShopSection.CHIPS:
                AssignedButton.ButtonComponent.onClick.AddListener(FindObjectOfType<SynevoShopScreenUI>().ChangeBuyCreditSectionStateToChips);
                break;
            default:
                break;
        }
    }

    void Start()
    {
        // Moves the scrollbar assigned in the vertical slot to the horizontal slot and leaves the
        // vertical slot empty.
        ScrollRect.horizontalScrollbar = ScrollRect.verticalScrollbar;
        ScrollRect.verticalScrollbar = null;
    }

    public virtual void Populate(List<CreditItemModel> list)
    {
        // A null or empty list leaves the current items in place, because ResetList runs only for
        // a non-empty list.
        if (list != null && list.Count > 0)
        {
            ResetList();
            Util.Log(name + " Populate!");

            for (int i = 0; i < list.Count; i++)
            {
                GameObject prefabInstance = Instantiate(Overlord.PrefabData.CreditItemViewPrefab);
                CreditItemView creditItemInstance = prefabInstance.GetComponent<CreditItemView>();

                creditItemInstance.Data = list[i];
                // SetParent keeps world position by default, so the local scale is reset to one on
                // the next line. Three models give three views under the scroll content.
                creditItemInstance.RectTransform.SetParent(ScrollRect.content);
                creditItemInstance.RectTransform.localScale = Vector3.one;

                ItemList.Add(creditItemInstance);
            }
        }
        else
        {
            Util.Log(name + " List null or empty!");
        }
    }

    void ResetList()
    {
        if (ItemList.Count > 0)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Each view's GameObject is destroyed before the list is cleared, so no orphaned
                // item stays in the scroll content.
                Destroy(ItemList[i].gameObject);
            }
            ItemList.Clear();
        }
    }
}
