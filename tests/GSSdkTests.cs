using System.Linq;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GSSdkTests
{
    public GSSdkTests()
    {
        Engine.Reset();
        // These switches are static and outlive each test, so they are reset here. Unity Ads is
        // also marked uninitialized, so the sequence test sees it initialize again.
        InterstitialAd.ready = HZInterstitialAd.ready = Advertisement.ready = true;
        Advertisement.isInitialized = false;
    }

    // A GSSdk object as a scene holds it. Each string setting holds its own name, so that a test can
    // tell which one was used.
    static GSSdk Sdk(AndroidStore store, params AdSequence[] sequences)
    {
        GameObject sdkObject = new GameObject("GSSdk");
        GSSdk sdk = sdkObject.AddComponent<GSSdk>();
        // For example, bundleIdentifier holds "bundleIdentifier", which is why the expected store
        // addresses end in that word.
        foreach (var field in typeof(GSSdk).GetFields().Where(f => f.FieldType == typeof(string)))
            field.SetValue(sdk, field.Name);
        sdk.googleAnalytics = sdkObject.AddComponent<GoogleAnalyticsV4>();
        sdk.androidStore = store;
        sdk.adSequences = sequences;
        return sdk;
    }

    static AdSequence Sequence(AdNetwork failOver, params AdNetwork[] networks) =>
        new AdSequence { adSequence = networks, failOver = failOver };

    // What was logged since the last call.
    static string[] Logged()
    {
        string[] lines = Debug.logs.ToArray();
        Debug.logs.Clear();
        return lines;
    }

    [Fact]
    public void GooglePlaySetUpGivesItsAddressesTrackerAndOneBanner()
    {
        GSSdk sdk = Sdk(AndroidStore.Google);
        sdk.admobBanner = true;
        sdk.admobBannerSize = BannerSize.Leaderboard;
        sdk.admobBannerPosition = AdPosition.Bottom;
        Engine.Frame(0);
        Assert.Equal("https://play.google.com/store/apps/details?id=bundleIdentifier", GSSdk.Instance.RateUsURL());
        Assert.Equal("gpMoreFunURL", sdk.MoreFunURL());
        Assert.Equal("supportEmail", sdk.SupportEmail());
        Assert.Equal("gPAnalyticsTrackingCode", sdk.googleAnalytics.otherTrackingCode);
        string[] lines = Logged();
        Assert.Contains("Tracker gPAnalyticsTrackingCode (iOS aSAnalyticsTrackingCode) for productName bundleVersion bundleIdentifier", lines);
        Assert.Contains("Analytics session started", lines);
        // Single with an expected value checks that the banner request was logged exactly once.
        Assert.Single(lines, "AdMob banner gpAdmobBannerID requested: Leaderboard at Bottom");
    }

    [Fact]
    public void AmazonSetUpGivesItsAddressesIdsAndScreenNames()
    {
        GSSdk sdk = Sdk(AndroidStore.Amazon, Sequence(AdNetwork.EMPTY, AdNetwork.ADMOBINTERSTITIAL, AdNetwork.HEYZAP, AdNetwork.UNITYADS));
        sdk.admobBanner = true;
        Engine.Frame(0);
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=bundleIdentifier", sdk.RateUsURL());
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=bundleIdentifier&showAll=1", sdk.MoreFunURL());
        for (int i = 0; i < 3; i++) sdk.ShowSequence(0);
        sdk.LogScreen("Shop");
        string[] lines = Logged();
        // With no size or position set here, the defaults give a SmartBanner at the top. Amazon
        // builds use the "am" ids.
        Assert.Contains("AdMob banner amAdmobBannerID requested: SmartBanner at Top", lines);
        Assert.Contains("AdMob interstitial amAdmobInterstitialID shown", lines);
        Assert.Contains("Heyzap interstitial amHeyzapID shown", lines);
        Assert.Contains("Unity Ads amUnityAdsID shown", lines);
        // Screen names reach the tracker prefixed with the store's name.
        Assert.Contains("Screen hit: amazon: Shop", lines);
    }

    [Fact]
    public void TheFirstSdkStaysThroughSceneLoadsAndASecondDestroysItself()
    {
        GSSdk first = Sdk(AndroidStore.Google);
        Engine.Frame(0);
        Engine.LoadScene();
        GSSdk second = Sdk(AndroidStore.Amazon);
        Engine.Frame(0);
        // The stub's == treats a destroyed object as null, so this checks that the second SDK's
        // GameObject was destroyed.
        Assert.True(second.gameObject == null);
        Assert.True(first.gameObject != null);
        Assert.Same(first, GSSdk.Instance);
    }

    [Fact]
    public void InstanceFindsAndSetsUpTheSdkBeforeAnyAwake()
    {
        // No frame is played here, so Instance itself must find the component and run its set-up.
        GSSdk sdk = Sdk(AndroidStore.Amazon);
        Assert.Same(sdk, GSSdk.Instance);
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=bundleIdentifier", sdk.RateUsURL());
    }

    [Fact]
    public void ScreensAndEventsReachTheTracker()
    {
        Sdk(AndroidStore.Google);
        Engine.Frame(0);
        GSSdk.Instance.LogScreen("Main Menu");
        GSSdk.Instance.LogEvent("Level", "3", "Won", 120);
        string[] lines = Logged();
        Assert.Contains("Screen hit: google: Main Menu", lines);
        Assert.Contains("Event hit: Level, 3, Won, 120", lines);
    }

    [Fact]
    public void ASequenceShowsItsEntriesInTurnStartingEachNetworkOnItsFirstShow()
    {
        GSSdk sdk = Sdk(AndroidStore.Google, Sequence(AdNetwork.EMPTY, AdNetwork.HEYZAP, AdNetwork.UNITYADS, AdNetwork.ADMOBINTERSTITIAL));
        Engine.Frame(0);
        // Discards the start-up lines so that only the sequence's output is compared.
        Logged();
        for (int i = 0; i < 4; i++) sdk.ShowSequence(0);
        // Each network prints its start line only before its first show. AdMob loads, shows, and
        // then loads the next ad. The fourth call wraps back to Heyzap without starting it again.
        Assert.Equal(new[]
        {
            "Heyzap gpHeyzapID started", "Heyzap interstitial gpHeyzapID shown",
            "Unity Ads gpUnityAdsID initialized", "Unity Ads gpUnityAdsID shown",
            "AdMob interstitial gpAdmobInterstitialID loading", "AdMob interstitial gpAdmobInterstitialID shown",
            "AdMob interstitial gpAdmobInterstitialID loading", "Heyzap interstitial gpHeyzapID shown",
        }, Logged().Where(l => l.Contains(" gp")));
    }

    [Fact]
    public void ASequenceSkipsItsFirstCallFailsOverAndShowsNothingForAnEmptySlotOrAnUnknownId()
    {
        GSSdk sdk = Sdk(AndroidStore.Google,
            new AdSequence { adSequence = new[] { AdNetwork.UNITYADS }, skipFirst = true },
            Sequence(AdNetwork.HEYZAP, AdNetwork.ADMOBINTERSTITIAL),
            Sequence(AdNetwork.HEYZAP, AdNetwork.EMPTY));
        Engine.Frame(0);
        string[] Shown(int id)
        {
            sdk.ShowSequence(id);
            return Logged().Where(l => l.EndsWith(" shown")).ToArray();
        }
        // With skipFirst set, the first call on sequence 0 shows nothing.
        Assert.Empty(Shown(0));
        Assert.Equal(new[] { "Unity Ads gpUnityAdsID shown" }, Shown(0));
        InterstitialAd.ready = false;
        // AdMob has nothing ready, so sequence 1 falls over to Heyzap.
        Assert.Equal(new[] { "Heyzap interstitial gpHeyzapID shown" }, Shown(1));
        // An EMPTY entry shows nothing, and its fail-over is not used either.
        Assert.Empty(Shown(2));
        // Index 3 has no sequence: nothing is shown and the call does not throw.
        Assert.Empty(Shown(3));
    }

    [Fact]
    public void TheBannerHidesAndShowsOnlyOnceRequested()
    {
        GSSdk sdk = Sdk(AndroidStore.Google);
        Engine.Frame(0);
        // Before initializeAdmobBanner, with admobBanner left false, hiding and showing log
        // nothing.
        sdk.HideBanner();
        sdk.ShowBanner();
        sdk.initializeAdmobBanner();
        sdk.HideBanner();
        sdk.ShowBanner();
        Assert.Equal(new[]
        {
            "AdMob banner gpAdmobBannerID requested: SmartBanner at Top", "AdMob banner gpAdmobBannerID loaded",
            "AdMob banner gpAdmobBannerID hidden", "AdMob banner gpAdmobBannerID shown",
        }, Logged().Where(l => l.StartsWith("AdMob banner")));
    }
}
