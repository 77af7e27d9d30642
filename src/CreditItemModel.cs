using SimpleJSON;

/// <summary>
/// One entry of the "payments" array of the backend's login answer: a pack of Synevo or chips,
/// its price and its store product codes.
/// </summary>
public class CreditItemModel
{
    public string ImgURL;
    public string Currency;
    public string Tag;
    public bool IsSynevo;
    public int Ammount;
    public int AmmountOld;
    public int CostValue;
    public int PaymentID;
    /// <summary>
    /// Store product codes by platform: 0 Google Play, 1 iOS, 2 Facebook canvas.
    /// </summary>
    public string[] IapStrings = new string[0];

    public void AddIAPs(JSONArray iaps)
    {
        IapStrings = new string[iaps.Count];
        for (int i = 0; i < iaps.Count; i++)
        {
            IapStrings[i] = iaps[i];
        }
    }
}
