using com.renredex.goxlib.model.rummyboard;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item tile of the items shop and of the profile's items grid. A tap selects it: a shop item
/// raises SHOP_ITEM_SELECTED for the items shop screen, an item the user owns is asked of the
/// server as the one to wear (REQ_ITEM_SELECT).
/// </summary>
[RequireComponent(typeof(Button))]
public class ShopItem : MonoBehaviour
{
    public Image ItemImage;
    public TextMeshProUGUI CostDisplay;
    public CurrencySymbol CostCurrencySymbol;
    public GameObject SelectedFrame;
    public GameObject PermanentBadge;

    private ShopItemData _data;
    private int _cost;
    private bool _costsSynevo;
    private bool _isSelected;

    /// <summary>
    /// Setting the data shows it; an item given by id alone takes its icons from the session's
    /// shop list.
    /// </summary>
    public ShopItemData Data
    {
        get { if (_data == null) _data = new ShopItemData(); return _data; }
        set { _data = value; UpdateView(); }
    }

    public int ID
    {
        get { return Data.ID; }
        set { Data.ID = value; UpdateView(); }
    }

    /// <summary>
    /// Owned items show no price.
    /// </summary>
    public bool UserOwned
    {
        get { return Data.UserOwned; }
        set { Data.UserOwned = value; CostDisplay.gameObject.SetActive(!value); CostCurrencySymbol.gameObject.SetActive(!value); }
    }

    public bool IsPermanent
    {
        get { return Data.IsPermanent; }
        set { Data.IsPermanent = value; PermanentBadge.SetActive(value); }
    }

    public int Cost
    {
        get { return _cost; }
        set { _cost = value; CostDisplay.text = _cost.NumeralCommaSplit(); }
    }

    public bool CostsSynevo
    {
        get { return _costsSynevo; }
        set { _costsSynevo = value; CostCurrencySymbol.IsSynevo = value; }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set { _isSelected = value; SelectedFrame.SetActive(value); }
    }

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        SelectedFrame.SetActive(_isSelected);
    }

    void OnClick()
    {
        // The other tiles of the same list lose their selection.
        if (transform.parent != null)
        {
            ShopItem[] items = transform.parent.GetComponentsInChildren<ShopItem>();
            for (int i = 0; i < items.Length; i++) items[i].IsSelected = false;
        }
        IsSelected = true;

        if (UserOwned)
        {
            CReqdataItemSelect request = new CReqdataItemSelect();
            request.item_index = ID;
            AdvancedConnector.Instance.SendRequest(CReqdataItemSelect.COMMAND_NAME, request);
        }
        else
        {
            LocalEventDispatcher.DispatchEvent(EventManager.SHOP_ITEM_SELECTED, this);
        }
    }

    void UpdateView()
    {
        if (string.IsNullOrEmpty(Data.SmallURL) && LocalUserData.GameShop != null)
        {
            for (int i = 0; i < LocalUserData.GameShop.Count; i++)
            {
                CItemS item = LocalUserData.GameShop[i] as CItemS;
                if (item != null && item.id == Data.ID)
                {
                    Data.SmallURL = item.icon_small;
                    Data.BigURL = item.icon_big;
                    break;
                }
            }
        }
        UserOwned = Data.UserOwned;
        IsPermanent = Data.IsPermanent;
        SetItemSprite();
    }

    /// <summary>
    /// Cached under ITEM_KEY plus the id, where the shop preview and the item select read it; used
    /// again as the loader's success callback.
    /// </summary>
    void SetItemSprite()
    {
        if (!this) return;
        Sprite sprite = null;
        if (Overlord.AssetDictionary.TryGetValue(DataValues.ITEM_KEY + ID, out sprite)) ItemImage.sprite = sprite;
        else if (string.IsNullOrEmpty(Data.SmallURL)) OnItemImageError();
        else AssetLoader.RequestLocalFile(DataValues.ITEM_URL + Data.SmallURL, DataValues.ITEM_KEY + ID, OnItemImageError, SetItemSprite);
    }

    void OnItemImageError()
    {
        if (this) ItemImage.sprite = Overlord.SpriteData.DefaultItemSprite;
    }

    /// <summary>
    /// Pops the tile in from nothing.
    /// </summary>
    public void EnterViewport()
    {
        TweenedScrollButton.PopIn(transform);
    }

    /// <summary>
    /// Leaves the tile at nothing, ready for the next pop.
    /// </summary>
    public void ExitViewport()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
    }

    public void DestroyItself()
    {
        Destroy(gameObject);
    }
}
