/*
 * Runs the shop screen. On Awake it maps each active section object in the scene by its Section
 * value, subscribes to payment and session-start events, and parses any stored login response.
 * Parsing splits the payment entries into two lists, stores them on Overlord, rebuilds both
 * sections, and then connects payments. Start fills the sections again from the lists a previous
 * parse left on Overlord. Which section is open comes from the static CurrentSynevoShopSection:
 * ChangeToCurrentSection shows that section, exits the others, and moves the header to the
 * section's button.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SimpleJSON;
using UnityEngine.UI;

/// <summary>
/// Shop screen holding two sections, SYNEVO and CHIPS, filled from the "payments" array of server
/// payment data and switched through the header.
/// </summary>
public class SynevoShopScreenUI : ScreenUI
{

    /// <summary>
    /// Read only by ParseData, which logs an error in red when it is empty.
    /// </summary>
    public string DATA_URL;

    public Button OfferWallButton;
    /// <summary>
    /// Static, so the chosen section is shared by every instance and survives this screen being
    /// rebuilt; it defaults to SYNEVO, the first enum value.
    /// </summary>
    private static SynevoShopSection _currentSynevoShopSection;
    private SectionUI _currentSectionUi;
    public enum SynevoShopSection { SYNEVO, CHIPS};

    /// <summary>
    /// Holds one section per enum value; PopulateSections and Start index it directly, so a value
    /// with no entry throws KeyNotFoundException.
    /// </summary>
    Dictionary<SynevoShopSection, SectionUI> Sections;

    public HeaderUI Header;

    public static SynevoShopSection CurrentSynevoShopSection
    {
        get
        {
            return SynevoShopScreenUI._currentSynevoShopSection;
        }
        set
        {
            SynevoShopScreenUI._currentSynevoShopSection = value;
        }
    }

    /// <summary>
    /// GAMEOBJECT FOR WATCH AD COINS
    /// </summary>
    private GameObject WatchVideoForCoins;

    protected override void Awake()
    {
        base.Awake();

        OfferWallButton.onClick.AddListener(() =>
        {
        });

        Sections = new Dictionary<SynevoShopSection, SectionUI>();

        // Finds only active objects. Two objects with the same Section value make Dictionary.Add
        // throw an ArgumentException here.
        SynevoShopSectionUI[] sections = FindObjectsOfType<SynevoShopSectionUI>();

        for (int i = 0; i < sections.Length; i++)
        {
            switch (sections[i].Section)
            {
                case SynevoShopSection.SYNEVO:
                    Sections.Add(SynevoShopSection.SYNEVO, sections[i]);
                    break;
                case SynevoShopSection.CHIPS:
                    Sections.Add(SynevoShopSection.CHIPS, sections[i]);
                    break;
                default:
                    break;
            }
        }

        EventManager.AddEventListener(EventManager.PAYMENTS, OnPaymentsReceived);
        EventManager.AddEventListener(EventManager.SESSION_START_DATA, OnSessionStart);
   
        // Parses a login response that was stored before this screen existed, so its payments show
        // without waiting for the PAYMENTS event.
        if (!string.IsNullOrEmpty(DataValues.FB_LOGIN_RESPONSE_JSON))
        {
            Parse(JSON.Parse(DataValues.FB_LOGIN_RESPONSE_JSON));
        }

        InstantiateWatchVideoForCoins();
        CheckOfferWallAvailable();
    }

    private void InstantiateWatchVideoForCoins()
    {
    }

    private void CheckVideoRewardAvailable()
    {
    }

    private void OnWatchVideoAdAvailable(object arg0)
    {
        Log("OnWatchVideoAdAvailable...");
        Util.ShowObject(WatchVideoForCoins);
    }

    void OnSessionStart(object arg0 = null)
    {
        if (!LocalUserData.IsGuest) {
        }
    }

    /// <summary>
    /// The argument is cast to JSONNode outside Parse's try block, so any other type throws here.
    /// </summary>
    void OnPaymentsReceived(object arg0)
    {
        Parse((JSONNode)arg0);
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();

        AnimateIn_SoundKey = Overlord.AudioData.SynevoShopScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.SynevoShopScreen_AnimateOut_SoundKey;
    }

    void Start()
    {
        // Refills sections from lists a previous parse stored on Overlord, so a rebuilt screen
        // shows items before a new payments event arrives.
        if (Overlord.SynevoPaymentsInfoArray != null)
        {
            Populate((SynevoShopSectionUI)Sections[SynevoShopSection.CHIPS], Overlord.ChipsPaymentsInfoArray);
        }

        if (Overlord.ChipsPaymentsInfoArray != null)
        {
            Populate((SynevoShopSectionUI)Sections[SynevoShopSection.SYNEVO], Overlord.SynevoPaymentsInfoArray);
        }

        if (LocalUserData.IsNotNull) {
            OnSessionStart();
        }
    }

    void ParseData()
    {
        if (!string.IsNullOrEmpty(DATA_URL))
        {
        }
        else
        {
            Util.Log("Data url is null or empty...", Color.red);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnRequestError()
    {
    }

    /// <summary>
    /// Failures inside ParsePaymentsData are caught and logged with their message, so the sections
    /// keep their previous items.
    /// </summary>
    public void Parse(JSONNode jsonParsed)
    {
        JSONArray arrayData = jsonParsed["payments"].AsArray;

        try
        {
            // A missing section key or a bad entry throws inside ParsePaymentsData. The exception
            // is logged here, and any sections already rebuilt keep their new items.
            ParsePaymentsData(arrayData);
        }
        catch (Exception e)
        {
            Util.LogError(e.ToString());
        }
    }
    /// <summary>
    /// Splits payment entries into the two section lists by "is_synevo", stores both on Overlord,
    /// rebuilds both sections, then connects payments.
    /// </summary>
    void ParsePaymentsData(JSONArray datas)
    {
        List<CreditItemModel> SynevoAmmountsList = new List<CreditItemModel>();
        List<CreditItemModel> ChipAmmountsList = new List<CreditItemModel>();

        // Clears products before the loop registers each entry's iap array again through
        // Util.AddProduct.
        Util.ClearUltimateMobileProducts();

        foreach (JSONNode item in datas)
        {
            CreditItemModel model = new CreditItemModel();

            model.ImgURL = item["img_url"];
            // An entry with no is_synevo reads as false and is listed under CHIPS;
            // {"is_synevo":true,"amount":500} goes to the SYNEVO list.
            model.IsSynevo = item["is_synevo"].AsBool;
            model.Ammount = item["amount"].AsInt;
            model.Currency = item["currency"];
            model.CostValue = item["cost"].AsInt;
            model.AmmountOld = item["amount_old"].AsInt;
            model.PaymentID = item["paymentId"].AsInt;
            model.Tag = item["tag"];

            model.AddIAPs(item["iap"].AsArray);
            Util.AddProduct(item["iap"].AsArray);

            if (model.IsSynevo) SynevoAmmountsList.Add(model);
            else ChipAmmountsList.Add(model);
        }

        Overlord.SynevoPaymentsInfoArray = SynevoAmmountsList;
        Overlord.ChipsPaymentsInfoArray = ChipAmmountsList;

        // Sections are rebuilt and every product is registered before Payments.Connect runs.
        PopulateSections();

        Payments.Instance.Connect();
    }

    void PopulateSections()
    {
        Populate((SynevoShopSectionUI)Sections[SynevoShopSection.CHIPS], Overlord.ChipsPaymentsInfoArray);
        Populate((SynevoShopSectionUI)Sections[SynevoShopSection.SYNEVO], Overlord.SynevoPaymentsInfoArray);
    }

    void Populate(SynevoShopSectionUI section, List<CreditItemModel> array)
    {
        section.Populate(array);
    }

    public override void EnterViewport(Action completeAction = null)
    {
        base.EnterViewport(completeAction);
        // The current section is applied again on every entry, because the static choice may have
        // changed while the screen was away.
        CheckOfferWallAvailable();

        ChangeToCurrentSection();
    }

    void CheckOfferWallAvailable()
    {
    }

    void ChangeToCurrentSection()
    {
        // If Sections has no entry for the current section, _currentSectionUi keeps its old value,
        // which is null on the first call.
        foreach (var item in Sections)
        {
            if (item.Key == CurrentSynevoShopSection)
            {
                _currentSectionUi = item.Value;
                item.Value.EnterViewport();
            }
            else
            {
                item.Value.ExitViewport();
            }
        }

        // Keeps the header's own x and moves it to the y of the selected section's button.
        Header.GoTo(new Vector3(Header.rectTransform.position.x, _currentSectionUi.AssignedButton.transform.position.y));
    }

    public void ChangeBuyCreditSectionStateToSYNEVO()
    {
        // The handler that SynevoShopSectionUI attaches to the SYNEVO button; it also sets the
        // static choice for later entries.
        CurrentSynevoShopSection = SynevoShopSection.SYNEVO;
        ChangeToCurrentSection();
    }

    public void ChangeBuyCreditSectionStateToChips()
    {
        CurrentSynevoShopSection = SynevoShopSection.CHIPS;
        ChangeToCurrentSection();
    }

    public void Log(object s)
    {
        Util.Log("SynevoShop " + s);
    }
}
