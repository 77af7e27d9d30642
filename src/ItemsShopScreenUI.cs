/*
 * Runs the items shop screen. It holds a set of category sections found in the scene, a buy panel
 * for the item picked from them, and buttons that send a purchase request either for one recipient
 * or for every other human player seated at the table. A pick arrives as the SHOP_ITEM_SELECTED
 * event. That event sets SelectedItem and its prices, opens the buy panel and loads the item
 * picture for the profile preview. Opening the screen selects the local player if no recipient was
 * chosen, which also sets the purchase callback, and then shows the section stored in the static
 * CurrentItemsShopSection. Each purchase path checks the balance in the item's currency before
 * sending, and closing resets the panel, recipient and item.
 */
using System.Collections;
using System.Collections.Generic;
using com.renredex.goxlib.model.rummyboard;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemsShopScreenUI : ScreenUI
{
   public ProfilePictureUI ProfilePicture;

   /// <summary>
   /// Set only by the SelectedProfile setter, so it stays null, and the self button does nothing,
   /// until a profile is first chosen. Clearing the profile leaves the old callback in place.
   /// </summary>
   private System.Action PurchaseCallback;
   /// <summary>
   /// Static, so the chosen section is shared by every instance and kept between openings;
   /// EnterViewport returns to the section last shown.
   /// </summary>
   private static ItemsShopSection _currentItemsShopSection;
   public static ItemsShopSection CurrentItemsShopSection { get { return _currentItemsShopSection; } set { _currentItemsShopSection = value; } }
   /// <summary>
   /// The section last entered by ChangeToCurrentSection; its assigned button decides where the
   /// header moves.
   /// </summary>
   private SectionUI _currentSectionUi;
   private Dictionary<ItemsShopSection, SectionUI> Sections;

   private ShopItem _selectedItem;
   /// <summary>
   /// The self price is Cost and the everyone price is Cost times ItemPriceMultiplier, for example
   /// 40 and 120 with three other players. Reading the multiplier also shows or hides the everyone
   /// button. Setting null leaves the displays as they were.
   /// </summary>
   public ShopItem SelectedItem { get { return _selectedItem; } set { _selectedItem = value; if(_selectedItem != null) { if (CurrencySymbol_forSelf != null) CurrencySymbol_forSelf.IsSynevo = _selectedItem.CostsSynevo; if (CurrencySymbol_forEveryone != null) CurrencySymbol_forEveryone.IsSynevo = _selectedItem.CostsSynevo; if (SelectedItemPriceForSelfDisplay != null) SelectedItemPriceForSelfDisplay.text = string.Empty + _selectedItem.Cost; if (SelectedItemPriceEveryoneDisplay != null) SelectedItemPriceEveryoneDisplay.text = string.Empty + _selectedItem.Cost*ItemPriceMultiplier;} } }
   public HeaderUI Header;

   public CurrencySymbol CurrencySymbol_forSelf;
   public CurrencySymbol CurrencySymbol_forEveryone;
   public TextMeshProUGUI SelectedItemPriceForSelfDisplay;
   public TextMeshProUGUI SelectedItemPriceEveryoneDisplay;

   public UnityEngine.UI.Button PurchaseForSelfButton;
   public TextMeshProUGUI PurchaseForSelfButtonTextDisplay;
   public UnityEngine.UI.Button PurchaseEveryoneButton;
   public TextMeshProUGUI PurchaseEveryoneButtonTextDisplay;

   private int _itemPriceMultiplier;
   /// <summary>
   /// Counts seated, playing players other than the local one and the robots, as the purchase for
   /// everyone does. With three such seats and an item costing 50, the everyone price shows 150. In a
   /// game, the everyone button shows while there are such players and the local player is selected,
   /// as SetBuyButtons has it. Returns 1 outside a game without touching the button, and writes to
   /// the backing field are overwritten on every read.
   /// </summary>
   public int ItemPriceMultiplier { get { _itemPriceMultiplier = 0; if (GameGUI.Instance == null) return 1; var _seats = GetSeats (); for (int i = 0; i < _seats.Length; i++) if (_seats [i].IsCurrentlyPlaying && !_seats [i].IsRobot && _seats [i].UserProfile != LocalUserData.UserPublicProfile) _itemPriceMultiplier++; PurchaseEveryoneButton.gameObject.SetActive (_itemPriceMultiplier > 0 && SelectedProfile == LocalUserData.UserPublicProfile); return _itemPriceMultiplier; } set { _itemPriceMultiplier = value; } }
   /// <summary>
   /// Null clears the profile, so the next opening without a chosen recipient buys for the local
   /// player. A non-null value refreshes the picture and buttons and points the self button at a
   /// purchase for this profile.
   /// </summary>
   public CUserProfilePublicS SelectedProfile { get { return selectedProfile; } set { selectedProfile = value; if (value != null) { UpdateProfilePicture ();SetBuyButtons(); PurchaseCallback = (()=>PurchaseForUser(selectedProfile)); } } }
   private CUserProfilePublicS selectedProfile;

   /// <summary>
   /// Outside a game scene, selecting the local player hides the everyone button; selecting anyone
   /// else leaves its visibility as it was. The self button reads Yourself for the local player and
   /// BUY for anyone else.
   /// </summary>
   private void SetBuyButtons()
   {
      if (!Overlord.IsGameScene())
      {
         if (SelectedProfile == LocalUserData.UserPublicProfile)
         {
            PurchaseEveryoneButton.gameObject.HideObject();
            PurchaseForSelfButtonTextDisplay.text = I2.Loc.ScriptLocalization.Yourself;
         }
         else
         {
            PurchaseForSelfButtonTextDisplay.text = I2.Loc.ScriptLocalization.BUY;
         }
      }
      else
      {
         if (SelectedProfile != LocalUserData.UserPublicProfile)
         {
            PurchaseEveryoneButton.gameObject.HideObject();
            PurchaseForSelfButtonTextDisplay.text = I2.Loc.ScriptLocalization.BUY;
         }
         else
         {
            PurchaseEveryoneButton.gameObject.ShowObject();
            PurchaseForSelfButtonTextDisplay.text = I2.Loc.ScriptLocalization.Yourself;
         }
           
      }
   }

   protected override void Awake()
   {
      base.Awake ();

      // One entry per ItemsShopSection; two section objects with the same ShopSection would make
      // Dictionary.Add throw.
      Sections = new Dictionary<ItemsShopSection, SectionUI> ();
      // FindObjectsOfType returns only active objects, so a section must be active when this Awake
      // runs to be registered.
      var _allSections = FindObjectsOfType<ItemsShopSectionUI> ();
      for (int i = 0; i < _allSections.Length; i++)
      {
         switch (_allSections [i].ShopSection)
         {
            case ItemsShopSection.VIP:
               Sections.Add (ItemsShopSection.VIP, _allSections [i]);
               break;
            case ItemsShopSection.ENTERTAINMENT:
               Sections.Add (ItemsShopSection.ENTERTAINMENT, _allSections [i]);
               break;
            case ItemsShopSection.DRINKS:
               Sections.Add (ItemsShopSection.DRINKS, _allSections [i]);
               break;
            case ItemsShopSection.SMOKING:
               Sections.Add (ItemsShopSection.SMOKING, _allSections [i]);
               break;
            case ItemsShopSection.FOOD:
               Sections.Add (ItemsShopSection.FOOD, _allSections [i]);
               break;
            case ItemsShopSection.PROMO:
               Sections.Add (ItemsShopSection.PROMO, _allSections [i]);
               break;
         }
      }
      
      // Item picks from the sections arrive through this event and are handled by
      // OnShopItemSelected.
      EventManager.AddEventListener (EventManager.SHOP_ITEM_SELECTED, OnShopItemSelected);
   }

   protected override void SoundSetup ()
   {
      base.SoundSetup ();
      AnimateIn_SoundKey = Overlord.AudioData.ItemsShopScreen_AnimateIn_SoundKey;
      AnimateOut_SoundKey = Overlord.AudioData.ItemsShopScreen_AnimateOut_SoundKey;
   }

   public void UpdateProfilePicture()
   {
      if(ProfilePicture != null) SetProfileImageSprite();
   }

   /// <summary>
   /// Used again as the loader's success callback. Once the file is cached, the second call finds
   /// the sprite in the dictionary and stops. The checks skip work after the component is
   /// destroyed or, for a callback that comes late, after closing cleared the profile.
   /// </summary>
   private void SetProfileImageSprite()
   {
      if(!this || SelectedProfile == null)return;
      Sprite _asset = null;
      // The cache key is PROFILE_KEY joined with the uid, the same key the loader is asked to
      // store the file under.
      if (Overlord.AssetDictionary.TryGetValue (DataValues.PROFILE_KEY + SelectedProfile.uid, out _asset)) ProfilePicture.ProfilePicture.sprite = _asset;
      else
      {
         AssetLoader.RequestLocalFile (SelectedProfile.avatar, DataValues.PROFILE_KEY + SelectedProfile.uid, OnAvatarError, SetProfileImageSprite);
      }
   }

   private void OnAvatarError()
   {
      // A failed load falls back to the default avatar sprite, unless the component is already
      // destroyed.
      if(this)ProfilePicture.ProfilePicture.sprite = Overlord.SpriteData.Popups_DefaultUserAvatarSprite;
   }

   private void Start()
   {
      // SelectedProfile is still null here and counts as someone other than the local player, so
      // the self button reads BUY until EnterViewport selects a profile.
      SetBuyButtons();
      if (PurchaseForSelfButton != null) PurchaseForSelfButton.onClick.AddListener (CallPurchaseCallback);
      if (PurchaseEveryoneButton != null) PurchaseEveryoneButton.onClick.AddListener (PurchaseForEveryone);
      
      // The buy panel starts closed with the category content shown; OnShopItemSelected swaps the
      // two.
      BuyPanel.gameObject.SetActive (false);
      ShowObjects (StuffToHideOnSelect);
   }

   private void CallPurchaseCallback()
   {
      // Bound to the self button in Start; it buys for whichever profile the SelectedProfile
      // setter last bound.
      if (PurchaseCallback != null) PurchaseCallback.Invoke();
   }

   private void OnShopItemSelected(object arg0)
   {
      // The event argument must be a ShopItem; the cast throws on any other non-null object.
      SelectedItem = (ShopItem)arg0;
      if(!BuyPanel.activeInHierarchy)BuyPanel.gameObject.SetActive (true);
      // Must follow the SelectedItem assignment, because SetImageSprite reads SelectedItem.
      SetImageSprite();
      HideObjects (StuffToHideOnSelect);
   }

   private void SetImageSprite()
   {
      if(!this)return;
      Sprite _sprite = null;
      // Item pictures are cached under ITEM_KEY plus the item ID. On a miss the small icon is
      // loaded from ITEM_URL plus SmallURL, and this method runs again as the success callback,
      // reading whichever item is selected by then.
      if (Overlord.AssetDictionary.TryGetValue (DataValues.ITEM_KEY + SelectedItem.Data.ID, out _sprite)) LocalEventDispatcher.DispatchEvent_ProfilePreviewItemChange ( _sprite);
      else AssetLoader.RequestLocalFile (DataValues.ITEM_URL + SelectedItem.Data.SmallURL, DataValues.ITEM_KEY + SelectedItem.Data.ID, OnImageError, SetImageSprite);
   }

   private void OnImageError()
   {
      // On failure the preview gets the default avatar sprite in place of the item picture.
      if(this)LocalEventDispatcher.DispatchEvent_ProfilePreviewItemChange (Overlord.SpriteData.Popups_DefaultUserAvatarSprite);
   }

   public GameObject BuyPanel;
   public GameObject[] StuffToHideOnSelect;

   public void DoPurchase()
   {
      // Does the same as CallPurchaseCallback and does nothing before a profile has been selected.
      if (PurchaseCallback != null) PurchaseCallback.Invoke();
   }

   public void PurchaseForSelf()
   {
      // Buys the selected item for the local player alone, so the balance check uses the plain
      // Cost.
      var _data = new CReqdataPurchase ();
      _data.item_id = SelectedItem.ID;
      _data.uids = new System.Collections.ArrayList ();
      _data.uids.Add ( LocalUserData.UserPublicProfile.uid );
      SendRequest (_data, 1);
   }

   void SendRequest(CReqdataPurchase classObj, int multiplier)
   {
      // The balance is picked by the item's currency: synevo items are checked against
      // SynevoValue, and the rest against MoneyValue.
      var _valueToUse = SelectedItem.CostsSynevo ? LocalUserData.SynevoValue : LocalUserData.MoneyValue;
      // The required amount is Cost times multiplier. A 50-chip item for three players needs 150
      // chips, so a balance of 120 raises the insufficient-funds event for the chips section
      // instead of sending.
      if (_valueToUse < SelectedItem.Cost * multiplier)
      {
            LocalEventDispatcher.DispatchEvent_InsufficientFunds(SelectedItem.CostsSynevo ? SynevoShopScreenUI.SynevoShopSection.SYNEVO : SynevoShopScreenUI.SynevoShopSection.CHIPS);
      }
      else
      {
         // The request goes out only after the local check; the uids list in classObj names the
         // recipients.
         AdvancedConnector.Instance.SendRequest (CReqdataPurchase.COMMAND_NAME, classObj);
         
      }
   }

   public void PurchaseForUser(CUserProfilePublicS cUserProfilePublicS)
   {
      // Buys for one given profile; the SelectedProfile setter binds this with selectedProfile as
      // the self button's action.
      var _data = new CReqdataPurchase ();
      _data.item_id = SelectedItem.ID;
      _data.uids = new System.Collections.ArrayList ();
      _data.uids.Add (cUserProfilePublicS.uid);
      SendRequest (_data, 1);
   }

   public void PurchaseForEveryone()
   {
      // Outside a game there are no seats, so the call does nothing.
      if (GameGUI.Instance != null)
      {
         var _data = new CReqdataPurchase ();
         _data.item_id = SelectedItem.ID;
         _data.uids = new System.Collections.ArrayList ();
         var _seats = GetSeats ();
         // Uses the same seat filter as ItemPriceMultiplier, so the charged multiplier equals the
         // number of uids added.
         for (int i = 0; i < _seats.Length; i++)
            if (_seats [i].IsCurrentlyPlaying && !_seats [i].IsRobot && _seats [i].UserProfile != LocalUserData.UserPublicProfile) { _data.uids.Add (_seats [i].UserProfile.uid); Util.Log ("Purchase for: " + _seats [i].UserProfile.uid);}
         // Reading ItemPriceMultiplier here also sets the everyone button's visibility again.
         SendRequest (_data, ItemPriceMultiplier);
      }
   }

   UserHolder[] GetSeats()
   {
      // Needs GameGUI.Instance; both callers check it for null first.
      return GameGUI.Instance.SeatsManager.Seats;
   }

   void ShowObjects(IList list)
   {
      // The cast needs every element to be a GameObject, which StuffToHideOnSelect, a GameObject
      // array, satisfies.
      for (int i = 0; i < list.Count; i++) ((GameObject)(list [i])).SetActive (true);
   }

   void HideObjects(IList list)
   {
      for (int i = 0; i < list.Count; i++) ((GameObject)(list [i])).SetActive (false);
   }

   private void EnterViewport_Common()
   {
      // Fills in the local player only when no recipient was chosen before opening, so a recipient
      // set earlier stays.
      if(SelectedProfile == null)SelectedProfile = LocalUserData.UserPublicProfile;
      ChangeToCurrentSection();
   }
   
   public override void EnterViewport (System.Action completeAction = null)
   {
      base.EnterViewport (completeAction);
      EnterViewport_Common();
   }

   public override void ExitViewport (System.Action completeAction = null)
   {
      // Resets before the base exit runs, so the next opening starts with the panel closed and no
      // recipient.
      DefaultState();
      base.ExitViewport (completeAction);
   }

   void DefaultState()
   {
      BuyPanel.gameObject.SetActive (false);
      ShowObjects (StuffToHideOnSelect);
      SelectedProfile = null;
      SelectedItem = null;
   }

   private void ChangeToCurrentSection()
   {
      // Every section is told to enter or exit, so only the current one stays shown.
      foreach (var _section in Sections)
      {
         if (_section.Key == CurrentItemsShopSection) { _currentSectionUi = _section.Value; _section.Value.EnterViewport ();}
         else _section.Value.ExitViewport ();
      }

      // The header slides to the height of the current section's button and keeps its own x
      // position.
      Header.GoTo (new Vector3(Header.rectTransform.position.x, _currentSectionUi.AssignedButton.transform.position.y));
   }

   public void ChangeBuyCreditSectionStateToVIP()
   {
      // Returning early on the current section avoids entering it again, which would reset its
      // scroll position and replay the item animation.
      if (CurrentItemsShopSection == ItemsShopSection.VIP) return;
      CurrentItemsShopSection = ItemsShopSection.VIP;
      ChangeToCurrentSection();
   }

   public void ChangeBuyCreditSectionStateToEntertainment()
   {
      if(CurrentItemsShopSection == ItemsShopSection.ENTERTAINMENT)return;
      CurrentItemsShopSection = ItemsShopSection.ENTERTAINMENT;
      ChangeToCurrentSection ();
   }

   public void ChangeBuyCreditSectionStateToDrinks()
   {
      if(CurrentItemsShopSection == ItemsShopSection.DRINKS)return;
      CurrentItemsShopSection = ItemsShopSection.DRINKS;
      ChangeToCurrentSection ();
   }

   public void ChangeBuyCreditSectionStateToSmoking()
   {
      if(CurrentItemsShopSection == ItemsShopSection.SMOKING)return;
      CurrentItemsShopSection = ItemsShopSection.SMOKING;
      ChangeToCurrentSection ();
   }

   public void ChangeBuyCreditSectionStateToFood()
   {
      if(CurrentItemsShopSection == ItemsShopSection.FOOD)return;
      CurrentItemsShopSection = ItemsShopSection.FOOD;
      ChangeToCurrentSection ();
   }

   public void ChangeBuyCreditSectionStateToPromo()
   {
      if(CurrentItemsShopSection == ItemsShopSection.PROMO)return;
      CurrentItemsShopSection = ItemsShopSection.PROMO;
      ChangeToCurrentSection ();
   }
   
   /// <summary>
   /// The order matches the category numbers 0 to 5 that ItemsShopSectionUI filters on, with 0 as
   /// VIP and 5 as PROMO.
   /// </summary>
   public enum ItemsShopSection
   {
      VIP,
      ENTERTAINMENT,
      DRINKS,
      SMOKING,
      FOOD,
      PROMO
   }
}
