// Stand-in for GoogleMobileAds, an ad SDK: ads are not shown here; each call prints what it would
// show or load. It never completes a purchase by itself. See README.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Bottom,
    }

    /// <summary>
    /// An ad request; the stand-in's carries no targeting.
    /// </summary>
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        string m_adUnitId;
        AdSize m_adSize;
        AdPosition m_position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_adUnitId = adUnitId;
            m_adSize = adSize;
            m_position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("GoogleMobileAds: load banner " + m_adUnitId);
        }

        public void Show()
        {
            Console.WriteLine("GoogleMobileAds: show banner " + m_adUnitId + " " + m_adSize.Width + "x" + m_adSize.Height + " at " + m_position);
        }

        public void Hide()
        {
            Console.WriteLine("GoogleMobileAds: hide banner " + m_adUnitId);
        }
    }

    /// <summary>
    /// Loaded once a request is made while the network is reachable; showing it uses it up.
    /// </summary>
    public class InterstitialAd
    {
        string m_adUnitId;
        bool m_loaded;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        /// <summary>
        /// The handler would be given the purchases made from the ad; the stand-in sells nothing,
        /// so it never calls it.
        /// </summary>
        public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler)
        {
            Console.WriteLine("GoogleMobileAds: interstitial " + m_adUnitId + " purchase handler " + handler.GetType().Name);
        }

        public void LoadAd(AdRequest request)
        {
            m_loaded = Application.internetReachability != NetworkReachability.NotReachable;
            Console.WriteLine("GoogleMobileAds: load interstitial " + m_adUnitId + (m_loaded ? ": loaded" : ": failed, network not reachable"));
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            if (!m_loaded)
            {
                Console.WriteLine("GoogleMobileAds: interstitial " + m_adUnitId + " not loaded, nothing shown");
                return;
            }
            m_loaded = false;
            Console.WriteLine("GoogleMobileAds: show interstitial " + m_adUnitId);
        }
    }

    public interface IInAppPurchaseResult
    {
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
