// Stand-in for GoogleMobileAds, an ad SDK: ads are not shown here; each call prints what it would
// show or load. It never completes a purchase by itself. See README.
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }
        void FinishPurchase();
    }

    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}

/// <summary>
/// The SDK sample's script, which shows its message on screen.
/// </summary>
public class GoogleMobileAdsDemoScript
{
    public static string OutputMessage { get; set; }
}
