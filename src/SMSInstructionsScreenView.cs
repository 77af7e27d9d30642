/*
 * Fills text fields with SMS payment instructions. Assigning SMSPaymentData writes the number,
 * text code, networks and cost into the instruction and cost displays, and Start sets the footer
 * text once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SMSInstructionsScreenView : MonoBehaviour
{
    SMSPaymentData _smsPaymentData;
    public SMSPaymentData SMSPaymentData
    {
        get
        {
            return _smsPaymentData;
        }
        set
        {
            // The value must not be null, because both format calls below read its fields.
            _smsPaymentData = value;

            InstructionsDisplay.text = string.Format("Trimite SMS la numarul {0} cu textul {1} \n {2}", _smsPaymentData.SMSCallerNumber, _smsPaymentData.SMSSynevoTextCode, _smsPaymentData.SMSAvailableNetworks);
            // The cost value and currency are joined with no space between them.
            CostDisplay.text = string.Format("Const total SMS:{0}{1}", _smsPaymentData.SMSCostValue, _smsPaymentData.SMSCostCurrency);
        }
    }

    public TextMeshProUGUI InstructionsDisplay;
    public TextMeshProUGUI FooterDisplay;
    public TextMeshProUGUI CostDisplay;

    void Start()
    {
        FooterDisplay.text = "Dupa confirmare, vei primi automat creditul in aproximativ 1 minut. In caz contrar contacteaza-ne la contact@games.example";
    }

    void Update()
    {
    }
}
