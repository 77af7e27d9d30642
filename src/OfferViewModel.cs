/// <summary>
/// One entry of the "offers" array of the backend's login answer. A timed (blitz) offer counts
/// down TimeRemaining seconds.
/// </summary>
public class OfferViewModel
{
    public float OldPrice;
    public float NewPrice;
    public float CurrencyValue;
    public bool IsSynevo;
    public bool IsTimed;
    public int PaymentId;
    public string TimeRemaining;
    /// <summary>
    /// Store product codes by platform: 0 Google Play, 1 iOS, 2 Facebook canvas.
    /// </summary>
    public string[] IapCodes = new string[3];
}
