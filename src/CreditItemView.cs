using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One Synevo or chips pack in the Synevo shop. A tap buys the pack's store product through
/// Payments; the store's answer and the backend's check follow in MobilePayments.
/// </summary>
[RequireComponent(typeof(Button))]
public class CreditItemView : MonoBehaviour
{
    private const string IMAGE_KEY = "CREDIT_ITEM_";

    public Image ItemImage;
    public TextMeshProUGUI AmmountDisplay;
    /// <summary>
    /// The amount the pack gave before, shown only when it differs.
    /// </summary>
    public TextMeshProUGUI AmmountOldDisplay;
    public TextMeshProUGUI CostDisplay;
    public TextMeshProUGUI TagDisplay;
    public CurrencySymbol AmmountCurrencySymbol;

    private CreditItemModel _data;
    private RectTransform _rectTransform;

    public CreditItemModel Data
    {
        get { return _data; }
        set
        {
            _data = value;
            AmmountDisplay.text = _data.Ammount.NumeralCommaSplit();
            AmmountOldDisplay.text = _data.AmmountOld.NumeralCommaSplit();
            AmmountOldDisplay.gameObject.SetActive(_data.AmmountOld > 0 && _data.AmmountOld != _data.Ammount);
            CostDisplay.text = _data.CostValue + " " + _data.Currency;
            TagDisplay.text = _data.Tag;
            TagDisplay.gameObject.SetActive(!string.IsNullOrEmpty(_data.Tag));
            AmmountCurrencySymbol.IsSynevo = _data.IsSynevo;
            SetItemSprite();
        }
    }

    public RectTransform RectTransform
    {
        get { if (_rectTransform == null) _rectTransform = GetComponent<RectTransform>(); return _rectTransform; }
        set { _rectTransform = value; }
    }

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Purchase);
    }

    /// <summary>
    /// The product code is chosen by platform as in OfferView: 0 Google Play, 1 iOS, 2 Facebook
    /// canvas.
    /// </summary>
    void Purchase()
    {
        int index;
        switch (Application.platform)
        {
            case RuntimePlatform.Android: index = 0; break;
            case RuntimePlatform.IPhonePlayer: index = 1; break;
            case RuntimePlatform.WebGLPlayer: index = 2; break;
            default: Util.Log("CreditItemView: no store on " + Application.platform); return;
        }

        if (_data == null || _data.IapStrings.Length <= index)
        {
            Util.LogError("CreditItemView: no product code for " + Application.platform, this);
            return;
        }

        Util.Log("CreditItemView: purchase " + _data.IapStrings[index] + " paymentId: " + _data.PaymentID);
        Payments.Instance.Purchase(_data.IapStrings[index]);
    }

    /// <summary>
    /// A pack without an image keeps the prefab's; used again as the loader's success callback.
    /// </summary>
    void SetItemSprite()
    {
        if (!this || string.IsNullOrEmpty(_data.ImgURL)) return;
        Sprite sprite = null;
        if (Overlord.AssetDictionary.TryGetValue(IMAGE_KEY + _data.PaymentID, out sprite)) ItemImage.sprite = sprite;
        else AssetLoader.RequestLocalFile(_data.ImgURL, IMAGE_KEY + _data.PaymentID, null, SetItemSprite);
    }
}
