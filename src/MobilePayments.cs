/*
 * Routes in-app purchases through the UM_InAppPurchaseManager client and hands successful ones to
 * a server request. A purchase only starts once the billing client is connected, which
 * MobilePayments_Connect sets up. Each purchase and connect call subscribes a handler that removes
 * itself when it runs. On success the store product id is mapped to a payment id by searching
 * offer and payment tables held on Overlord, and Util.SendPurchaseRequest then runs as a coroutine
 * on this component. Game-service player connect and disconnect events are only logged.
 */
using UnityEngine;

public class MobilePayments : MonoBehaviour, IPayments
{
    private static MobilePayments _instance;
    /// <summary>
    /// The first read searches the scene for an existing component and, if none exists, adds one to
    /// Overlord's GameObject. The setter lets another object replace the cached instance.
    /// </summary>
    public static MobilePayments Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MobilePayments>();
                if (_instance == null) _instance = Overlord.Instance.gameObject.AddComponent<MobilePayments>();
            }
            return _instance;
        }
        set { _instance = value; }
    }

    void Awake()
    {
        // These handlers are static and OnPlayerDisconnected removes both, so after one disconnect
        // nothing is logged until another Awake subscribes again.
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
    }

    public void Init()
    {

    }

    public void Connect()
    {

    }

    public void Purchase(string iapCode)
    {
        Log("Purchase... " + iapCode);
        // When the client is not connected, the purchase is dropped with only a log line and the
        // caller gets no callback.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            // The handler is added once per started purchase and removed once in
            // OnPurchaseFlowFinishedAction, so subscriptions do not pile up across purchases.
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(iapCode);
        }
        else
        {
            Log("Client.IsConnected " + UM_InAppPurchaseManager.Client.IsConnected);
        }
    }

    public void MobilePayments_Connect()
    {
        Log("Billing Connect...");
        Log("Billing Connect...");
        Log("Billing Connect...");
        Log("Billing Connect...");
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult obj)
    {
        if (obj.IsSuccess) Log("GooglePlayConnection Connected!");
        else Log("GooglePlayConnection Connection failed with code: " + obj.code.ToString());
    }

    public void Disconnect()
    {
        return;
    }

    static void OnPlayerConnected()
    {
        Log("Player Connected");
    }

    static void OnPlayerDisconnected()
    {
        Log("Player Disconnected");
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }
    
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Unsubscribing first makes this handler run once per Connect call, so repeated connects
        // do not stack callbacks.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            Log("Connected");
        }
        else
        {
            Log("Failed to connect " + result.message);
        }
    }

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

        if (result.isSuccess)
        {
            Log("Product " + result.product.id + " purchase Success" +
                 "\n" +
                 result.Google_PurchaseInfo.OriginalJson);

            // The loading state is raised before the server request starts.
            LocalEventDispatcher.DispatchEvent(EventManager.PAYMENTS_LOADING_TOGGLE, true);
            // The payment id can be -1 when the product code is in no table, and it is passed on
            // unchanged.
            StartCoroutine(Util.SendPurchaseRequest(GetProductPaymentID(result.product.id), result, OnRequestComplete, OnRequestError));
        }
        else
        {
            Log("Product " + result.product.id + " purchase Failed ");
        }
    }

    /// <summary>
    /// Maps a store product code to a server payment id by linear search. It returns the first
    /// match in the order shown, or -1 if no table holds the code.
    /// </summary>
    int GetProductPaymentID(string id)
    {
        if (Overlord.BlitzOffer != null)
        {
            for (int i = 0; i < Overlord.BlitzOffer.IapCodes.Length; i++)
            {
                if (Overlord.BlitzOffer.IapCodes[i] == id)
                {
                    return Overlord.BlitzOffer.PaymentId;
                }
            }
        }

        if (Overlord.Offer != null)
        {
            for (int i = 0; i < Overlord.Offer.IapCodes.Length; i++)
            {
                if (Overlord.Offer.IapCodes[i] == id)
                {
                    return Overlord.Offer.PaymentId;
                }
            }
        }

        // Lookup order decides ownership. A code found in the blitz offer wins over the regular
        // offer, and both win over the synevo and chips tables. If a code appears in several places,
        // the first match is used.
        for (int i = 0; i < Overlord.SynevoPaymentsInfoArray.Count; i++)
        {
            for (int j = 0; j < Overlord.SynevoPaymentsInfoArray[i].IapStrings.Length; j++)
            {
                if (Overlord.SynevoPaymentsInfoArray[i].IapStrings[j] == id)
                {
                    return Overlord.SynevoPaymentsInfoArray[i].PaymentID;
                }
            }
        }

        for (int i = 0; i < Overlord.ChipsPaymentsInfoArray.Count; i++)
        {
            for (int j = 0; j < Overlord.ChipsPaymentsInfoArray[i].IapStrings.Length; j++)
            {
                if (Overlord.ChipsPaymentsInfoArray[i].IapStrings[j] == id)
                {
                    return Overlord.ChipsPaymentsInfoArray[i].PaymentID;
                }
            }
        }

        // For example, a product code missing from both offers and both payment tables reaches
        // this line.
        return -1;
    }
    
    private void OnRequestError(object obj)
    {
        Log("Server request failed with error: " + obj.ToString());
    }

    private void OnRequestComplete(object obj)
    {
        Log("Server request Complete!");
    }

    /// <summary>
    /// The "MobilePayments | " prefix makes this component's messages stand out in the shared
    /// Util.Log output.
    /// </summary>
    public static void Log(object obj)
    {
        Util.Log("MobilePayments | " + obj);
    }

    public static void GoogleConnect()
    {
        Log("Google Connect...");
        // Uses the game-service singleton. Results arrive through the player events subscribed in
        // Awake, not as a return value.
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    public static void GoogleDisconnect()
    {
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Disconnect();
    }
}
