using UnityEngine;

/// <summary>
/// 广告管理器
/// </summary>
public class AdManager : MonoBehaviour {
    /// <summary>
    /// 广告接口
    /// </summary>
    protected AdInterface _Ad = null;
    /// <summary>
    /// Created on first use, and it is always the AdMob Android implementation, whatever the
    /// platform.
    /// </summary>
    public AdInterface Ad {
        get {
            if (_Ad == null) {
                _Ad = new AdMobAndroidAd();
            }
            return _Ad;
        }
    }

    private bool m_netOn = false;

    // Use this for initialization
    void Start () {
        m_netOn = (Application.internetReachability != NetworkReachability.NotReachable);
    }
    
    // Update is called once per frame
    void Update () {
        bool netState = (Application.internetReachability != NetworkReachability.NotReachable);
        // Requests an interstitial only when the network changes from unreachable to reachable,
        // not on every frame while online.
        if (!m_netOn) {
            if (netState) {
                Ad.requesstInterstitial();
            }
        }
        m_netOn = netState;
    }
}
