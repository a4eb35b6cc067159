using UnityEngine;
/// <summary>
/// Placeholder until the ads issue writes it.
/// </summary>
public class AdMobAndroidAd : AdInterface {
    public void init() {
    }
    public void showBannerAd() {
    }
    public void hideBannerAd() {
    }
    public void requesstInterstitial() {
    }
    public void showInterstitial() {
    }
}
