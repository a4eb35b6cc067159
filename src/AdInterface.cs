/// <summary>
/// 广告接口
/// </summary>
public interface AdInterface
{
    /// <summary>
    /// The AdMob implementation builds its banner here, so call this first.
    /// </summary>
    void init();
    void showBannerAd();
    void hideBannerAd();
    void showInterstitial();
    void requesstInterstitial();
}
