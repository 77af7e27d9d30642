using System.Text;

/// <summary>
/// The SMS code answer of the backend, as the SMS instructions view prints it.
/// </summary>
public class SMSPaymentData
{
    public string SMSCallerNumber;
    public string SMSSynevoTextCode;
    public string SMSCostValue;
    public string SMSCostCurrency;
    public string[] Networks;
    /// <summary>
    /// Hex colours paired with Networks by index; a network without one is printed plain.
    /// </summary>
    public string[] NetworksColors;

    /// <summary>
    /// The networks the SMS works on, comma separated, each in its colour, e.g.
    /// "&lt;color=#E30613&gt;Network A&lt;/color&gt;, Network B".
    /// </summary>
    public string SMSAvailableNetworks
    {
        get
        {
            if (Networks == null) return string.Empty;

            StringBuilder networks = new StringBuilder();
            for (int i = 0; i < Networks.Length; i++)
            {
                if (i > 0) networks.Append(", ");
                if (NetworksColors != null && i < NetworksColors.Length && !string.IsNullOrEmpty(NetworksColors[i])) networks.Append("<color=" + NetworksColors[i] + ">" + Networks[i] + "</color>");
                else networks.Append(Networks[i]);
            }
            return networks.ToString();
        }
    }
}
