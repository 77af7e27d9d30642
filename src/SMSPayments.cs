/*
 * IPayments implementation that sells through SMS. Purchase starts a server request through
 * Util.SendSMSRequest, run as a coroutine on Overlord. On success the JSON reply is parsed into
 * SMSPaymentData, handed to the SMS instructions screen, and the screen is animated in. A request
 * error, or any exception while handling the reply, dispatches the same error message.
 * CallSMSPayment later opens the device's SMS composer with the recipient and code.
 */
using System;
using UnityEngine;
using com.renredex.goxlib.messages;

public class SMSPayments : MonoBehaviour, IPayments
{
    private static SMSPayments _instance;

    private SMSInstructionsScreen _viewController;

    public static SMSPayments Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses an existing component in the scene, otherwise adds one to the Overlord
                // object.
                _instance = FindObjectOfType<SMSPayments>();

                if (_instance == null)
                {
                    _instance = Overlord.Instance.gameObject.AddComponent<SMSPayments>();
                }
            }

            return SMSPayments._instance;
        }

        set
        {
            SMSPayments._instance = value;
        }
    }

    public SMSInstructionsScreen ViewController
    {
        get
        {
            if (_viewController == null)
            {
                // Found once and cached; stays null if no such screen exists.
                _viewController = FindObjectOfType<SMSInstructionsScreen>();
            }

            return _viewController;
        }

        set
        {
            _viewController = value;
        }
    }

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void Init()
    {

    }

    public void Connect()
    {

    }

    public void Disconnect()
    {

    }

    public void Purchase(string iapCode)
    {
        RequestSMSCodeFromServer(iapCode);
    }

    private void RequestSMSCodeFromServer(string iapCode)
    {
        // The coroutine runs on Overlord, not on this component.
        Overlord.Instance.StartCoroutine(Util.SendSMSRequest(iapCode, OnSMSRequestComplete, OnSMSError));
    }

    private void OnSMSError(object o)
    {
        // The error type and behavior codes are passed to the dispatcher unchanged.
        QMessageError errorMessage = new QMessageError();
        errorMessage.type = "E014";
        errorMessage.behavior = "EN";
        LocalEventDispatcher.DispatchEvent_Error(errorMessage);
    }

    private void OnSMSRequestComplete(object json)
    {
        try
        {
            SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(json.ToString());
            Util.Log(node.ToString());

            // callerNumber and cost are read as ints and turned back into strings for the payment
            // data.
            int callerNumber = node["callerNumber"].AsInt;
            int cost = node["cost"].AsInt;
            string synevoTextCode = (string)node["synevoTextCode"];
            string costCurrency = (string)node["costCurrency"];
            SimpleJSON.JSONArray networks = node["networks"].AsArray;
            SimpleJSON.JSONArray networksColors = node["networksColors"].AsArray;

            SMSPaymentData paymentData = new SMSPaymentData();
            paymentData.SMSCallerNumber = callerNumber.ToString();
            paymentData.SMSSynevoTextCode = synevoTextCode;
            paymentData.SMSCostValue = cost.ToString();
            paymentData.SMSCostCurrency = costCurrency;

            // The arrays are sized from the reply's own counts, so an empty list gives an empty
            // array.
            paymentData.Networks = new string[networks.Count];
            paymentData.NetworksColors = new string[networksColors.Count];

            for (int i = 0; i < networks.Count; i++)
            {
                paymentData.Networks[i] = (string)networks[i];
            }

            for (int i = 0; i < networksColors.Count; i++)
            {
                paymentData.NetworksColors[i] = (string)networksColors[i];
            }

            ViewController.SMSInstructionsScreenView.SMSPaymentData = paymentData;
            ViewController.AnimateIn(null);
        }
        catch (Exception)
        {
            OnSMSError(null);
        }
    }

    public void CallSMSPayment(string smsRecipientNumber, string smsCode)
    {
        // Builds an sms: URI, e.g. recipient 123 and code ABC give "sms:123?body=ABC".
        string smsBuilder = string.Format("sms:{0}?body={1}", smsRecipientNumber, smsCode);

        Log(smsBuilder);
        Application.OpenURL(smsBuilder);
    }

    private void Log(object callString)
    {
        Util.Log("SMSPayments " + callString);
    }
}
