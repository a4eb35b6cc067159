using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// AdMob的广告（Android)
/// </summary>
public class AdMobAndroidAd : AdInterface {
    /// <summary>
    /// Placeholders: put the app's own AdMob ad unit ids here.
    /// </summary>
    public static string BANNER_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

    public static string INTERSTITIAL_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    private BannerView bannerView;
    private InterstitialAd interstitial;

    /// <summary>
    /// Creates the banner at the bottom of the screen and loads it; call before the other methods.
    /// </summary>
    public void init() {
        bannerView = new BannerView(BANNER_AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(createAdRequest());
    }
    public void showBannerAd() {
        bannerView.Show();
    }
    public void hideBannerAd() {
        bannerView.Hide();
    }

    /// <summary>
    /// Each request makes a new interstitial, since a shown one cannot be shown again.
    /// </summary>
    public void requesstInterstitial() {
        interstitial = new InterstitialAd(INTERSTITIAL_AD_UNIT_ID);
        interstitial.SetInAppPurchaseHandler(new GoogleMobileAdsDemoHandler());
        interstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// Shows nothing until a requested interstitial has loaded.
    /// </summary>
    public void showInterstitial() {
        if (interstitial != null && interstitial.IsLoaded()) {
            interstitial.Show();
            requesstInterstitial();
        }
    }

    private AdRequest createAdRequest() {
        return new AdRequest.Builder().Build();
    }
}
