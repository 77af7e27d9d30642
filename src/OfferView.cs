/*
 * Displays one purchasable offer (old and new price, currency amount and currency icon) and starts
 * a platform-specific in-app purchase for it. Assigning DataModel fills the text fields and sets
 * IsSynevo, which swaps the symbol sprite. PurchaseProduct reads IapCodes from that same model, so
 * DataModel must be assigned before a purchase is attempted.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfferView : MonoBehaviour {

    public TextMeshProUGUI OldPriceDisplay;
    public TextMeshProUGUI NewPriceDisplay;
    public TextMeshProUGUI CurrencyValueDisplay;
    public Image CurrencySymbol;
    
    private OfferViewModel _dataModel;
    private bool _isSynevo;



    public bool IsSynevo {
        get { return _isSynevo; }
        // Setting this also swaps the symbol sprite between Synevo and chips.
        set {
            _isSynevo = value;
            CurrencySymbol.sprite = _isSynevo ? Overlord.SpriteData.Lobby_SynevoSymbSprite : Overlord.SpriteData.Lobby_ChipsSymbSprite;
        }
    }

    public OfferViewModel DataModel {
        get { return _dataModel; }
        set {
            _dataModel = value;

            // A null model leaves every display showing its previous values and only logs an
            // error.
            if (_dataModel != null) {
                OldPriceDisplay.text = DataValues.DOLLAR_SYMBOL + _dataModel.OldPrice;
                NewPriceDisplay.text = DataValues.DOLLAR_SYMBOL + _dataModel.NewPrice + string.Empty;    //"$5"
                IsSynevo = _dataModel.IsSynevo;
                CurrencyValueDisplay.text = Util.NumeralCommaSplit(_dataModel.CurrencyValue) + string.Empty; //"1,000,000"
            }
            else {
                Util.LogError("Offer Data Model is null!", this);
            }
        }
    }//end DataModel

    void Start() {

    }

    void Update() {

    }

    public virtual void PurchaseProduct() {
        // IapCodes is indexed by platform: 0 for Android, 1 for iOS, 2 for WebGL, so the array
        // needs at least three entries on WebGL.
        switch (Application.platform) {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsEditor:
                {
                    // In the editor nothing is bought; every code is only logged.
                    for (int i = 0; i < DataModel.IapCodes.Length; i++) {
                        Log("DataModel.IapCode: " + i + " - " + DataModel.IapCodes[i]);
                    }
                    break;
                }

            case RuntimePlatform.IPhonePlayer:
                {
                    Log("DataModel.IapCode: ios:" + DataModel.IapCodes[1]);
                    Payments.Instance.Purchase(DataModel.IapCodes[1]);
                    break;
                }

            case RuntimePlatform.Android:
                {
                    Log("DataModel.IapCode: gplay:" + DataModel.IapCodes[0]);
                    Payments.Instance.Purchase(DataModel.IapCodes[0]);
                    break;
                }

            case RuntimePlatform.WebGLPlayer: {
                    Log("DataModel.IapCode: webGlFb" + DataModel.IapCodes[2]);
                    Payments.Instance.Purchase(DataModel.IapCodes[2]);
                    break;

                }

            // Any other platform, including standalone builds, throws instead of purchasing.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public virtual void Log(object message) {
        // Each message is prefixed with this GameObject's name.
        Util.Log(gameObject.name + " " + message);
    }

    /// <summary>
    /// Hiding deactivates the whole GameObject, including its children.
    /// </summary>
    public void Hide() {
        gameObject.SetActive(false);
    }//end Hide

    public void Show() {
        gameObject.SetActive(true);
    }//end Show
}//End of Class
