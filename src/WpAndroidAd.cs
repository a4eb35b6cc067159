/*
 * An ad implementation whose five methods are all empty, so every call does nothing.
 */
using UnityEngine;
/// <summary>
/// 豌豆荚的广告
/// </summary>
public class WpAndroidAd : AdInterface {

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
