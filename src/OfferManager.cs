/*
 * Chooses between a normal and a timed "blitz" offer view from JSON offer data, and shows or hides
 * the whole offer container. The data comes from a payments event, the stored login response, or a
 * bundled TextAsset. Parse first resets the state to NORMAL. Each entry in "offers" then becomes a
 * model through GenerateDataModel, which also stores it on Overlord. A timed entry switches to
 * BLITZ, which starts a countdown whose expiry returns to NORMAL. The CurrentOffer setter is the
 * single place that toggles the two views. Awake must run before Show or Hide, because they use
 * the button cached there.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class OfferManager : MonoBehaviour
{
    public enum OffersState
    {
        BLITZ = 0,
        NORMAL = 1,
    }

    /// <summary>
    /// Holds the default BLITZ (0) until first assigned, but the views are only toggled through the
    /// setter, so nothing changes on screen until a state is set.
    /// </summary>
    private OffersState _currentOffer;

    public TextAsset TextAsset;
    public RectTransform ContaineRectTransform;
    
    private TweenedScrollButton _tweenedScrollButton;
    
    public OfferView OfferView;
    public OfferBlitzView OfferBlitzView;

    public OffersState CurrentOffer
    {
        get { return _currentOffer; }
        // Every assignment re-runs the view switching, even when the value is unchanged, so
        // setting BLITZ again restarts the countdown.
        set
        {
            _currentOffer = value;
            
            Util.LogError("CURRENT OFFER " + _currentOffer, null);
            
            switch (_currentOffer)
            {
                case OffersState.BLITZ:
                    OfferView.Hide();
                    OfferBlitzView.Show();
                    // An earlier subscription is removed first, so the handler runs once per
                    // expiry however often BLITZ is set.
                    OfferBlitzView.OnTimerComplete -= OnOfferTimerComplete;
                    OfferBlitzView.OnTimerComplete += OnOfferTimerComplete;
                    OfferBlitzView.StartCountdown();
                    break;
                case OffersState.NORMAL:
                    OfferBlitzView.Hide();
                    OfferView.Show();
                    break;
                default:
                    // Reached only for an integer cast to OffersState that matches neither
                    // declared value.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    private void Awake()
    {
        // Show and Hide depend on this cached component; without it they throw a
        // NullReferenceException.
        _tweenedScrollButton = ContaineRectTransform.GetComponent<TweenedScrollButton>();
        
        EventManager.AddEventListener(EventManager.SESSION_START_DATA, OnSessionStart);
        EventManager.AddEventListener(EventManager.PAYMENTS, OnPaymentsReceived);
    }
    
    private void OnSessionStart(object arg0)
    {
        // Registered users get the offer container shown and guests get it hidden.
        if (!LocalUserData.IsGuest)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void OnPaymentsReceived(object arg0)
    {
        // A direct cast, so a payload that is not a JSONNode throws InvalidCastException.
        Parse((JSONNode) arg0);
    }

    private void Start()
    {
        // Start runs after Awake, so the cached button is ready when InitOffers calls Show or
        // Hide.
        InitOffers();
    }

    public void Hide()
    {
        _tweenedScrollButton.Hide();
    }

    public void Show()
    {
        _tweenedScrollButton.Show();
    }

    private void Update()
    {
    }

    [ContextMenu("LoadData")]
    public void LoadData()
    {
        // The ContextMenu attribute lets this be run from the Inspector to parse the bundled
        // TextAsset.
        Parse(JSON.Parse(TextAsset.text));
    }

    public void Parse(JSONNode jsonContent)
    {
        // Starting from NORMAL means a payload without any timed offer leaves the normal view
        // showing.
        ChangeOfferStateToNormal();

        JSONArray jsonArray = jsonContent["offers"].AsArray;

        // Later entries of the same kind overwrite earlier ones. With two untimed entries,
        // OfferView keeps the second entry's model.
        for (int i = 0; i < jsonArray.Count; i++)
        {
            bool isTimed = jsonArray[i]["is_timed"].AsBool;

            if (isTimed)
            {
                Util.Log("Create Offer Blitz Model data...");
                OfferBlitzView.DataModel = GenerateDataModel(jsonArray[i]);
                // The state switches only after the model is assigned, so the countdown starts
                // with the new blitz data.
                ChangeOfferStateToBlitz();
            }
            else
            {
                Util.Log("Create Offer Model data...");
                OfferView.DataModel = GenerateDataModel(jsonArray[i]);
            }
        }
    }

    private void OnOfferTimerComplete()
    {
        Util.Log("Blitz offer time expired!");
        // The handler is removed here because setting NORMAL below does not touch the
        // subscription.
        OfferBlitzView.OnTimerComplete -= OnOfferTimerComplete;
        OfferBlitzView.StopCountdown();
        ChangeOfferStateToNormal();
    }

    public void ChangeOfferStateToNormal()
    {
        CurrentOffer = OffersState.NORMAL;
    }

    public void ChangeOfferStateToBlitz()
    {
        CurrentOffer = OffersState.BLITZ;
    }
    
    /// <summary>
    /// With a null argument the model keeps its defaults; IsTimed is then false, so it is stored as
    /// Overlord.Offer.
    /// </summary>
    private OfferViewModel GenerateDataModel(JSONNode offers = null)
    {
        OfferViewModel offerDataModel = new OfferViewModel();

        if (offers != null)
        {
            offerDataModel.OldPrice = offers["old_price"].AsFloat;
            offerDataModel.PaymentId = offers["paymentId"].AsInt;
            offerDataModel.NewPrice = offers["new_price"].AsFloat;
            offerDataModel.CurrencyValue = offers["currency_value"].AsFloat;
            offerDataModel.IsSynevo = offers["is_synevo"].AsBool;
            offerDataModel.IsTimed = offers["is_timed"].AsBool;
            offerDataModel.TimeRemaining = offers["time_remaining"];

            // Each code is copied by index, so IapCodes must already have a slot at every index up
            // to tmpArr.Count - 1 or the assignment throws.
            JSONArray tmpArr = offers["iap"].AsArray;
            Util.AddProduct(tmpArr);
            for (int i = 0; i < tmpArr.Count; i++)
            {
                offerDataModel.IapCodes[i] = tmpArr[i];
            }
        }

        // Overlord keeps one model per kind, so each new model replaces the previous one of the
        // same kind.
        if (offerDataModel.IsTimed)
        {
            Overlord.BlitzOffer = offerDataModel;
        }
        else
        {
            Overlord.Offer = offerDataModel;
        }

        Util.Log("_data.OldPrice: " + offerDataModel.OldPrice + " - _data.NewPrice: " + offerDataModel.NewPrice + " - _data.CurrencyValue: " +
                 offerDataModel.CurrencyValue + " - _data.IsSynevo: " + offerDataModel.IsSynevo + " - _data.IsTimed: " + offerDataModel.IsTimed +
                 " - _data.ExpirationDate: " + offerDataModel.TimeRemaining);

        return offerDataModel;
    }

    public void PurchaseProduct()
    {
        // The purchase goes to whichever view the current state shows.
        switch (CurrentOffer)
        {
            case OffersState.BLITZ:
                OfferBlitzView.PurchaseProduct();
                break;
            case OffersState.NORMAL:
                OfferView.PurchaseProduct();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    #region new

    public void InitOffers()
    {
        Util.LogError("INIT OFFERS", null);
        
        // The login response is parsed before visibility is decided, so the offer data is in place
        // first.
        if (!string.IsNullOrEmpty(DataValues.FB_LOGIN_RESPONSE_JSON))
        {
            Parse(JSON.Parse(DataValues.FB_LOGIN_RESPONSE_JSON));
        }

        if (LocalUserData.IsNotNull)
        {
            // Passing null reuses the guest check; the argument is never read.
            OnSessionStart(null);
        }
        else
        {
            Hide();    
        }
    }
    #endregion
}
