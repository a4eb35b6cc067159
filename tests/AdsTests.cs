/*
 * Drives the ad manager and the in-app purchase handler through their public calls and checks what
 * they print to the console or record. The ad tests start with SceneRunner.clear and capture
 * console output with printed. They steer the manager through the static
 * Application.internetReachability and put it back to the local-network value in a finally block.
 * The purchase test uses a local IInAppPurchaseResult that records whether FinishPurchase was
 * called.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Runs the action with Console.Out swapped for a StringWriter and returns what it wrote. The
    /// finally puts the previous writer back even when the action throws, so a failing call cannot
    /// leave later output captured.
    /// </summary>
    static string printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Counts occurrences as the number of pieces minus one: "a x b x" split on "x" gives three
    /// pieces, so 2. An empty text gives one piece, so 0.
    /// </summary>
    static int count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }

    [Fact]
    public void AdManagerShowsTheBannerAndAnInterstitialOnlyOnceLoaded()
    {
        SceneRunner.clear();
        try
        {
            AdInterface ad = MonoSingleton<AdManager>.getSingleton().Ad;
            string started = printed(() =>
            {
                ad.init();
                ad.showBannerAd();
                ad.requesstInterstitial();
                ad.showInterstitial();
            });
            Assert.Contains("show banner", started);
            Assert.Contains("purchase handler GoogleMobileAdsDemoHandler", started);
            // Online, the interstitial requested just before is shown exactly once in this block.
            Assert.Equal(1, count(started, "show interstitial"));

            // Offline, the same request and show print no interstitial, while hiding the banner
            // still prints.
            Application.internetReachability = NetworkReachability.NotReachable;
            string offline = printed(() =>
            {
                ad.requesstInterstitial();
                ad.showInterstitial();
                ad.hideBannerAd();
            });
            Assert.Equal(0, count(offline, "show interstitial"));
            Assert.Contains("hide banner", offline);
        }
        finally
        {
            // Reachability is static and shared by every test, so it is reset even when an
            // assertion fails.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    [Fact]
    public void AdManagerRequestsAnInterstitialOnlyWhenTheNetworkComesBack()
    {
        SceneRunner.clear();
        try
        {
            MonoSingleton<AdManager>.getSingleton();
            NetworkReachability off = NetworkReachability.NotReachable;
            NetworkReachability wifi = NetworkReachability.ReachableViaLocalAreaNetwork;
            NetworkReachability carrier = NetworkReachability.ReachableViaCarrierDataNetwork;
            // Each state is set, one frame runs, and the load requests printed in that frame are
            // counted. The expected counts show a request only on a reachable frame that follows
            // an unreachable one. The first wifi frame gives 0. Carrier after off gives 1, and
            // wifi after carrier gives 0. The final wifi after off gives 1.
            int[] requests = Array.ConvertAll(new[] { wifi, off, off, carrier, wifi, off, wifi }, state =>
            {
                Application.internetReachability = state;
                return count(printed(SceneRunner.runFrame), "load interstitial");
            });
            Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 1 }, requests);
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    /// <summary>
    /// Fake result whose ProductId is the one SKU the handler accepts; Finished records the
    /// FinishPurchase call.
    /// </summary>
    class Purchase : IInAppPurchaseResult
    {
        public bool Finished;

        public string ProductId { get { return "android.test.purchased"; } }

        public void FinishPurchase() { Finished = true; }
    }

    [Fact]
    public void PurchaseHandlerAcceptsOnlyTheListedSkuAndFinishesThePurchase()
    {
        GoogleMobileAdsDemoHandler handler = new GoogleMobileAdsDemoHandler();
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("android.test.canceled"));

        // OutputMessage is static, so it is cleared first to show the message comes from this
        // call.
        GoogleMobileAdsDemoScript.OutputMessage = null;
        Purchase purchase = new Purchase();
        handler.OnInAppPurchaseFinished(purchase);
        Assert.True(purchase.Finished);
        Assert.Equal("Purchase Succeeded! Credit user here.", GoogleMobileAdsDemoScript.OutputMessage);
    }
}
