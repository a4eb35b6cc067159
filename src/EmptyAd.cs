/*
 * An ad implementation that shows nothing: each call only writes its own method name to the Unity
 * log with an "EmptyAd:" prefix.
 */
using UnityEngine;
/// <summary>
/// 空的广告（非Android与IOS)
/// </summary>
public class EmptyAd : AdInterface {
    /// <summary>
    /// 初始化
    /// </summary>
    public void init() {
        Debug.Log("EmptyAd:init");
    }
    public void showBannerAd() {
        Debug.Log("EmptyAd:showBannerAd");
    }
    public void hideBannerAd() {
        Debug.Log("EmptyAd:hideBannerAd");
    }

    public void showInterstitial() {
        Debug.Log("EmptyAd:showInterstitial");
    }

    public void requesstInterstitial() {
        Debug.Log("EmptyAd:requesstInterstitial");
    }
}
