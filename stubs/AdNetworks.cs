// Stand-ins for the plug-ins of the three ad networks (Google Mobile Ads, Heyzap, Unity Ads), whose
// services are not rebuilt here: each prints what it is asked to do through Debug.Log, which keeps
// it, and has one switch, ready, for whether it has an ad to give.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner"), IABBanner = new AdSize("IABBanner"),
            Leaderboard = new AdSize("Leaderboard"), MediumRectangle = new AdSize("MediumRectangle"),
            SmartBanner = new AdSize("SmartBanner");

        readonly string name;

        AdSize(string name) { this.name = name; }

        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string id;

        public BannerView(string id, AdSize size, AdPosition position)
        {
            this.id = id;
            Debug.Log("AdMob banner " + id + " requested: " + size + " at " + position);
        }

        /// <summary>
        /// Loading finishes at once here; in the Google Mobile Ads plug-in, the ad arrives later
        /// from the network.
        /// </summary>
        public void LoadAd(AdRequest request) => Debug.Log("AdMob banner " + id + " loaded");

        public void Show() => Debug.Log("AdMob banner " + id + " shown");

        public void Hide() => Debug.Log("AdMob banner " + id + " hidden");
    }

    public class InterstitialAd
    {
        public static bool ready = true;
        readonly string id;
        bool requested;

        public InterstitialAd(string id) { this.id = id; }

        public void LoadAd(AdRequest request)
        {
            requested = true;
            Debug.Log("AdMob interstitial " + id + " loading");
        }

        /// <summary>
        /// IsLoaded is true as soon as LoadAd has been called while ready is set; the real plug-in
        /// reports true only after an ad has been delivered.
        /// </summary>
        public bool IsLoaded() => requested && ready;

        public void Show()
        {
            requested = false;
            Debug.Log("AdMob interstitial " + id + " shown");
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static string id;

        /// <summary>
        /// The options argument is ignored here; in the Heyzap SDK it carries start-up flags.
        /// </summary>
        public static void start(string publisherId, int options)
        {
            id = publisherId;
            Debug.Log("Heyzap " + id + " started");
        }
    }

    public static class HZInterstitialAd
    {
        public static bool ready = true;

        public static bool isAvailable() => HeyzapAds.id != null && ready;

        public static void show() => Debug.Log("Heyzap interstitial " + HeyzapAds.id + " shown");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready = true;
        public static bool isSupported = true, isInitialized, allowPrecache;
        static string id;

        public static void Initialize(string appId)
        {
            id = appId;
            isInitialized = true;
            Debug.Log("Unity Ads " + id + " initialized");
        }

        public static bool isReady() => isInitialized && ready;

        public static void Show() => Debug.Log("Unity Ads " + id + " shown");
    }
}
