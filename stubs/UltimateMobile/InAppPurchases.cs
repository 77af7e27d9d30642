// Stand-in for Ultimate Mobile (Stan's Assets) in-app billing: connects, keeps the product list it is given, and answers every purchase unpaid; only a test's own call (PayNextPurchaseForTest) lets one purchase succeed.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class UltimateMobileSettings {
    private static readonly UltimateMobileSettings _instance = new UltimateMobileSettings();
    public static UltimateMobileSettings Instance { get { return _instance; } }

    public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

    public void AddProduct(UM_InAppProduct product) {
        InAppProducts.Add(product);
    }
}

public class UM_InAppProduct {
    public string id { get; set; }
    public string AndroidId { get; set; }
    public string IOSId { get; set; }
    public string DisplayName { get; set; }
}

public class UM_BillingConnectionResult {
    public bool isSuccess;
    public string message;
}

public class UM_GooglePurchaseInfo {
    public string OrderId = string.Empty;
    public string PackageName = string.Empty;
    public string Signature = string.Empty;
    public string OriginalJson = string.Empty;
    public string DeveloperPayload = string.Empty;
    public long Time;
}

public class UM_IOSPurchaseInfo {
    public string Receipt = string.Empty;

    public override string ToString() {
        return "{Receipt: " + Receipt + "}";
    }
}

public class UM_PurchaseResult {
    public bool isSuccess;
    public UM_InAppProduct product;
    public UM_GooglePurchaseInfo Google_PurchaseInfo = new UM_GooglePurchaseInfo();
    public UM_IOSPurchaseInfo IOS_PurchaseInfo = new UM_IOSPurchaseInfo();
}

public class UM_InAppPurchaseManager {
    public static readonly UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

    private static bool _payNext;
    private static int _orders;

    // Product ids of every purchase asked for, in order.
    public static readonly List<string> RequestedPurchases = new List<string>();

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    public bool IsConnected { get; private set; }

    // For tests only (the game never calls it): the next purchase is answered paid.
    public static void PayNextPurchaseForTest() {
        _payNext = true;
    }

    public void Connect() {
        IsConnected = true;
        if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true, message = "Connected" });
    }

    /// <summary>
    /// The result goes to OnPurchaseFinished before Purchase returns. A product id that is not in
    /// the settings list still gets an answer, through a product built from that id alone.
    /// </summary>
    public void Purchase(string productId) {
        RequestedPurchases.Add(productId);
        UM_InAppProduct product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == productId)
            ?? new UM_InAppProduct { id = productId, AndroidId = productId, IOSId = productId, DisplayName = productId };
        var result = new UM_PurchaseResult { product = product };
        // A test's PayNextPurchaseForTest only takes effect once Connect has run; until then the
        // flag stays set and each purchase is answered unpaid.
        if (_payNext && IsConnected) {
            _payNext = false;
            _orders++;
            long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // Each paid purchase gets a new order number from the five-digit counter, so the third
            // one gives "GPA.0000-0000-0000-00003".
            string orderId = "GPA.0000-0000-0000-" + _orders.ToString("D5");
            string token = Guid.NewGuid().ToString("N");
            result.isSuccess = true;
            result.Google_PurchaseInfo = new UM_GooglePurchaseInfo {
                OrderId = orderId,
                PackageName = Application.identifier,
                Signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
                DeveloperPayload = string.Empty,
                Time = time,
                OriginalJson = JsonSerializer.Serialize(new Dictionary<string, object> {
                    { "orderId", orderId }, { "packageName", Application.identifier }, { "productId", product.AndroidId },
                    { "purchaseTime", time }, { "purchaseState", 0 }, { "developerPayload", string.Empty }, { "purchaseToken", token } })
            };
            result.IOS_PurchaseInfo = new UM_IOSPurchaseInfo { Receipt = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(result.Google_PurchaseInfo.OriginalJson)) };
        }
        Debug.Log("UM_InAppPurchaseManager: purchase of " + productId + (result.isSuccess ? " paid (test)" : " unpaid"));
        if (OnPurchaseFinished != null) OnPurchaseFinished(result);
    }
}
