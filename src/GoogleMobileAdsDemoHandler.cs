using UnityEngine;

using GoogleMobileAds.Api;

/// Custom purchase handler:  Provides an example for integrating custom
/// purchase handling.
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// Only SKUs in this list pass IsValidPurchase, and they must match exactly.
    /// </summary>
    private readonly string[] validSkus = new string[] {
        "android.test.purchased",
    };

    public GoogleMobileAdsDemoHandler()
    {
    }

    // Invoked when a purchase request has completed.  To complete the transaction
    // and mark the product as consumed, invoke FinishPurchase on the event.
    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        // The message is set only after FinishPurchase has returned.
        GoogleMobileAdsDemoScript.OutputMessage =
            "Purchase Succeeded! Credit user here.";
    }

    // Returns true if the specified SKU was confirmed to be a purchase made
    // within this app.
    public bool IsValidPurchase(string sku)
    {
        // A null or unknown sku matches no entry and returns false.
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }

    // Returns the Android public key needed to complete a direct integration
    // with GPBv2.
    public string AndroidPublicKey
    {
        // This should be the public key for the Android app make sure
        // that no extra spaces are present at the end of this string.
        get
        {
            return null;
        }
    }
}
