/*
 * Shows one category of the items shop as a horizontally scrolling row of ShopItem objects. In
 * Awake it wires its assigned button to the matching section switch on the ItemsShopScreenUI found
 * in the scene, then hides itself. The row is rebuilt from LocalUserData.GameShop whenever
 * SESSION_START_DATA arrives, and at Start if shop data is already there. Rebuilding filters the
 * shop list by category, destroys the previous items and instantiates a prefab for each item with
 * its price. The screen calls EnterViewport to show the row with items animating in one by one,
 * and ExitViewport to hide it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;
using UnityEngine.UI;

public class ItemsShopSectionUI : SectionUI
{
   /// <summary>
   /// Chooses both the button handler bound in Awake and the shop category kept by ExtractGameData.
   /// </summary>
   public ItemsShopScreenUI.ItemsShopSection ShopSection;

   public ScrollRect ScrollView;
   public HorizontalLayoutGroup LayoutGroup;
   public GameObject ItemPrefab;

   /// <summary>
   /// The raw shop entries of this section's category, refilled by ExtractGameData.
   /// </summary>
   private List<CItemS> _itemsList;
   /// <summary>
   /// The spawned items, owned by this section; ResetList destroys them before each rebuild.
   /// </summary>
   private List<ShopItem> _itemsGameObjectsList;

   /// <summary>
   /// Read from the prefab's LayoutElement and used by ResizeContainer to size the content.
   /// </summary>
   private float _itemPrefabWidth;

   void Awake()
   {
      _itemsList = new List<CItemS> ();
      _itemsGameObjectsList = new List<ShopItem> ();
      switch (ShopSection)
      {
         case ItemsShopScreenUI.ItemsShopSection.VIP:
            // FindObjectOfType returns an active ItemsShopScreenUI, so the screen must exist and
            // be active when this Awake runs.
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToVIP);
            break;
         case ItemsShopScreenUI.ItemsShopSection.ENTERTAINMENT:
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToEntertainment);
            break;
         case ItemsShopScreenUI.ItemsShopSection.DRINKS:
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToDrinks);
            break;
         case ItemsShopScreenUI.ItemsShopSection.SMOKING:
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToSmoking);
            break;
         case ItemsShopScreenUI.ItemsShopSection.FOOD:
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToFood);
            break;
         case ItemsShopScreenUI.ItemsShopSection.PROMO:
            AssignedButton.ButtonComponent.onClick.AddListener (FindObjectOfType<ItemsShopScreenUI> ().ChangeBuyCreditSectionStateToPromo);
            break;
      }

      _itemPrefabWidth = ItemPrefab.GetComponent<LayoutElement>().preferredWidth;

      // Shop data from a new session rebuilds this section.
      EventManager.AddEventListener (EventManager.SESSION_START_DATA, OnGameShopUpdate);

      Hide();
   }

   void Start()
   {
      // The items scroll sideways: moves a scrollbar from the vertical slot into the horizontal one
      // and clears the vertical one.
      if (ScrollView.horizontalScrollbar == null) ScrollView.horizontalScrollbar = ScrollView.verticalScrollbar;
      ScrollView.verticalScrollbar = null;
      ScrollView.movementType = ScrollRect.MovementType.Elastic;
      // Covers shop data that arrived before the listener was added; a missing or empty list is
      // left for the event.
      if (LocalUserData.GameShop != null && LocalUserData.GameShop.Count > 0) OnGameShopUpdate (null);
   }

   private void OnGameShopUpdate(object arg0)
   {
      // The event argument is ignored; the list is read from LocalUserData.GameShop.
      ExtractGameData(LocalUserData.GameShop);
      Populate();
   }

   void ExtractGameData(System.Collections.ArrayList items)
   {
      // Cleared first, so a repeated update replaces the list instead of adding to it.
      _itemsList.Clear();

      for(int i = 0; i < items.Count; i++) 
      {
         
         // An item has a single category number, so at most one of these six tests passes and each
         // item is added at most once. Items with a category outside 0 to 5 appear in no section.
         if ( ((CItemS)(items[i])).category == 0 && ShopSection == ItemsShopScreenUI.ItemsShopSection.VIP )
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
         if (((CItemS)(items [i])).category == 1 && ShopSection == ItemsShopScreenUI.ItemsShopSection.ENTERTAINMENT)
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
         
         if (((CItemS)(items [i])).category == 2 && ShopSection == ItemsShopScreenUI.ItemsShopSection.DRINKS)
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
         if (((CItemS)(items [i])).category == 3 && ShopSection == ItemsShopScreenUI.ItemsShopSection.SMOKING)
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
         
         if (((CItemS)(items [i])).category == 4 && ShopSection == ItemsShopScreenUI.ItemsShopSection.FOOD)
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
         if (((CItemS)(items [i])).category == 5 && ShopSection == ItemsShopScreenUI.ItemsShopSection.PROMO)
         {
            _itemsList.Add (((CItemS)(items [i])));
         }
      }
   }
   IEnumerator Populate(float delay)
   {
      // Builds the row like Populate but without prices, after waiting for the end of the frame
      // and then one item per delay.
      ResetList();
      ResizeContainer();
      yield return new WaitForEndOfFrame();

      for (int i = 0; i <_itemsList.Count; i++)
      {
         ShopItemData _itemData = new ShopItemData();
         _itemData.ID = _itemsList[i].id;
         _itemData.SmallURL = _itemsList[i].icon_small;
         _itemData.BigURL = _itemsList[i].icon_big;

         GameObject go = Instantiate(ItemPrefab);
         go.transform.SetParent(ScrollView.content);
         go.transform.localScale = Vector2.one;
         var _item = go.GetComponent<ShopItem>();
         _item.Data = _itemData;
         _itemsGameObjectsList.Add(_item);

         yield return new WaitForSeconds(delay);
      }
   }

   private void ResizeContainer()
   {
      // Content width is the item count times prefab width plus spacing: 5 items 200 wide with 10
      // spacing give 1050.
      ScrollView.content.sizeDelta = new Vector2(_itemsList.Count * (_itemPrefabWidth + LayoutGroup.spacing), ScrollView.content.sizeDelta.y);
      // Scrolls back to the first item.
      ScrollView.horizontalNormalizedPosition = 0;
   }

   void Populate()
   {
      // Old items go first, so a rebuild replaces the row rather than adding to it.
      ResetList();
      for (int i = 0; i < _itemsList.Count; i++)
      {
         ShopItemData _itemData = new ShopItemData();
         _itemData.ID = _itemsList[i].id;
         _itemData.SmallURL = _itemsList[i].icon_small;
         _itemData.BigURL = _itemsList[i].icon_big;
         GameObject go = Instantiate(ItemPrefab);
         go.transform.SetParent(ScrollView.content);
         // SetParent keeps world scale by default, which can leave a non-unit local scale under
         // the content, so the scale is reset here.
         go.transform.localScale = Vector2.one;
         var _item = go.GetComponent<ShopItem>();
         _item.Data = _itemData;
         if (_itemsList[i].cash != 0)
         {
            _item.Cost = _itemsList[i].cash;
            _item.CostsSynevo = false;
         }
         // If an item has both prices, synevo wins because it is assigned last. If both are zero,
         // Cost and CostsSynevo keep the prefab's defaults.
         if (_itemsList[i].synevo != 0)
         {
            _item.Cost = _itemsList[i].synevo;
            _item.CostsSynevo = true;
         }
         // Only a permanent value of exactly 1 marks the item permanent.
         _item.IsPermanent = _itemsList [i].permanent == 1;
         _itemsGameObjectsList.Add(_item);
      }
   }

   private void ResetList()
   {
      if (_itemsGameObjectsList.Count > 0)
      {
         for (int i = 0; i < _itemsGameObjectsList.Count; i++)
         {
            // Destroy removes the objects at the end of the frame, while the list is cleared at
            // once so new items are tracked separately.
            Destroy(_itemsGameObjectsList[i].gameObject);
         }
         _itemsGameObjectsList.Clear();
      }
   }

   public override void EnterViewport (System.Action completeAction = null)
   {
      Show();
      ResizeContainer();
      // Items appear one at a time, COROUTINE_PARSE_INTERVAL seconds apart.
      StartCoroutine (Items_AnimateIn (DataValues.COROUTINE_PARSE_INTERVAL));
   }

   void Items_AnimateIn()
   {
      if (_itemsGameObjectsList != null && _itemsGameObjectsList.Any ())
         for (int i = 0; i < _itemsGameObjectsList.Count; i++)
         {
            _itemsGameObjectsList [i].EnterViewport ();
         }
   }

   IEnumerator Items_AnimateIn(float delay)
   {
      if (_itemsGameObjectsList != null && _itemsGameObjectsList.Any())
      for (int i = 0; i < _itemsGameObjectsList.Count; i++)
      {
            _itemsGameObjectsList [i].EnterViewport ();
            // Each item is deselected as it enters, so a highlight from an earlier visit does not
            // carry over.
            _itemsGameObjectsList [i].IsSelected = false;
         yield return new WaitForSeconds (delay);
      }
   }

   void Items_AnimateOut()
   {
      if (_itemsGameObjectsList != null && _itemsGameObjectsList.Any ())
         for (int i = 0; i < _itemsGameObjectsList.Count; i++)
         {
            _itemsGameObjectsList [i].ExitViewport ();
         }
   }

   IEnumerator Items_AnimateOut(float delay)
   {
      if (_itemsGameObjectsList != null && _itemsGameObjectsList.Any())
      for (int i = 0; i < _itemsGameObjectsList.Count; i++)
      {
            _itemsGameObjectsList [i].ExitViewport ();
         yield return new WaitForSeconds (delay);
      }
   }

   public override void ExitViewport (System.Action completeAction = null)
   {
      Hide();
     // Items exit all at once through the overload without a delay.
     Items_AnimateOut ();
   }
}
