/*
 * Manages ads and analytics from one GameObject that is kept alive across scene loads. On first
 * setup, initialize picks the store-specific ad IDs and URLs from the inspector fields, requests
 * an AdMob banner when that is enabled, and starts a Google Analytics session. The initialized
 * flag makes every later call skip that setup. ShowSequence steps round-robin through a configured
 * AdSequence and passes each network to showAdNetwork, which sets up that network only when first
 * needed and then shows it. If the network does not show, the sequence's failover network is tried
 * once. Banner visibility and analytics logging pass straight through to the adMob and
 * googleAnalytics fields.
 */
using System;
using UnityEngine;
using Heyzap;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class GSSdk : MonoBehaviour
{
    [Tooltip("The application name. This value should be modified in the Unity Player Settings.")]
    public string productName;
    [Tooltip("The application identifier. Example value: com.company.app.")]
    public string bundleIdentifier;
    [Tooltip("The application version. Example value: 1.2")]
    public string bundleVersion;
    [Tooltip("Support Email Address")]
    public string supportEmail;

    [Tooltip("Android Store")]
    public AndroidStore androidStore = AndroidStore.Google;
    
    [Tooltip("Google Play: Rate Us URL")]
    private string gpRateUsURL = "https://play.google.com/store/apps/details?id=";
    [Header("Google Play")]
    public string gpMoreFunURL;
    [Tooltip("Google Play: Admob Banner ID")]
    public string gpAdmobBannerID;
    [Tooltip("Google Play: Admob Interstitial ID")]
    public string gpAdmobInterstitialID;
    [Tooltip("Google Play: Heyzap ID")]
    public string gpHeyzapID;
    [Tooltip("Google Play: Unity Ads ID")]
    public string gpUnityAdsID;

    [Tooltip("Google Play: Unity Ads ID")]
    private string amRateUsURL = "http://www.amazon.com/gp/mas/dl/android?p=";
    [Header("Amazon Store")]
    public string amAdmobBannerID;
    [Tooltip("Amazon Store: Admob Interstitial ID")]
    public string amAdmobInterstitialID;
    [Tooltip("Amazon Store: Heyzap ID")]
    public string amHeyzapID;
    [Tooltip("Amazon Store: Unity Ads ID")]
    public string amUnityAdsID;

    [Header("Apple Store")]
    public string aSMoreFunURL;
    [Tooltip("Apple Store: Rate Us URL")]
    public string aSRateUsURL;
    [Tooltip("Apple IOS: Admob Banner ID")]
    public string aSAdmobBannerID;
    [Tooltip("Apple IOS: Admob Interstitial ID")]
    public string aSAdmobInterstitialID;
    [Tooltip("Apple IOS: Heyzap ID")]
    public string aSHeyzapID;
    [Tooltip("Apple IOS: Unity Ads ID")]
    public string aSUnityAdsID;

    [Header("Google Analytics")]
    public string gPAnalyticsTrackingCode;
    [Tooltip("Apple Store: Analyitcs tracking code.")]
    public string aSAnalyticsTrackingCode;

    [Header ("Analytics Type")]
    public Analytics analytics = Analytics.Google;


    public AdSequence[] adSequences;

    private string moreFunURL;
    private string rateUsURL;

    private string admobBannerID, admobInterstitialID, heyzapID, unityAdsID;

    public bool admobBanner;
    public AdPosition admobBannerPosition;
    public BannerSize admobBannerSize = BannerSize.SmartBanner;

    private bool initAdmobBanner, initAdmobInterstitial, initHeyzap;
    private bool initialized;
    private string store;

    AdMob adMob = new AdMob();

    private static GSSdk _instance;
    public GoogleAnalyticsV4 googleAnalytics;

	private bool isHideAds = false;

    /// <summary>
    /// Converts a raw int to an AdNetwork. Only the three networks that can show an ad map through;
    /// any other int, including EMPTY's own value, becomes EMPTY.
    /// </summary>
    AdNetwork getAdNetwork(int adNetwork)
    {
        switch (adNetwork)
        {
            case (int)AdNetwork.ADMOBINTERSTITIAL:
                return AdNetwork.ADMOBINTERSTITIAL;
            case (int)AdNetwork.HEYZAP:
                return AdNetwork.HEYZAP;
            case (int)AdNetwork.UNITYADS:
                return AdNetwork.UNITYADS;
            default:
                return AdNetwork.EMPTY;
        }
    }

    /// <summary>
    /// Sets _instance to this and calls initialize again after Awake has run. Because of the
    /// initialized guard, the second call only reassigns otherTrackingCode and resets isHideAds.
    /// </summary>
    public void Start()
    {
        _instance = this;
        initialize();

        DontDestroyOnLoad(this.gameObject);

    }

    /// <summary>
    /// The first GSSdk to wake becomes the instance. Copies that wake in later scenes destroy their
    /// own GameObject, so only one persists.
    /// </summary>
    void Awake()
    {

        if (_instance == null)
        {
            _instance = this;
            initialize();
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Finds a GSSdk in the scene if none is registered yet, and returns null if there is none. It
    /// calls initialize on every access, so each access also reassigns otherTrackingCode.
    /// </summary>
    public static GSSdk Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GSSdk>();
                if (_instance && _instance.gameObject)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            if (_instance != null)
            {
                _instance.initialize();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Prefixes the title with the store name, for example "google: Menu". Before initialize sets
    /// store, the null concatenates as empty, giving ": Menu". Analytics values other than Google
    /// log nothing.
    /// </summary>
    public void LogScreen(string title)
    {
        switch (analytics)
        {
            case Analytics.Google:
                if (googleAnalytics)
                {
                    googleAnalytics.LogScreen(store + ": " + title);
                }
                break;

           
        }
    }

    /// <summary>
    /// Forwards the event only when analytics is Google and the googleAnalytics reference is
    /// assigned.
    /// </summary>
    public void LogEvent(string category, string label, string action, long value)
    {
        switch (analytics)
        {
            case Analytics.Google:
                if (googleAnalytics)
                {
                    googleAnalytics.LogEvent(category, label, action, value);
                }
                break;
        }
    }

    public string MoreFunURL()
    {
        return moreFunURL;
    }

    public string SupportEmail()
    {
        return supportEmail;
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }

    /// <summary>
    /// googleAnalytics is dereferenced on the first line with no null check, so it must be assigned
    /// before any call. The first two statements run on every call; everything after them runs only
    /// once.
    /// </summary>
    private void initialize()
    {
        googleAnalytics.otherTrackingCode = gPAnalyticsTrackingCode;
        isHideAds = false;

        Debug.Log("initialize called...");
        if (!initialized)
        {
            googleAnalytics.androidTrackingCode = gPAnalyticsTrackingCode;
            googleAnalytics.IOSTrackingCode = aSAnalyticsTrackingCode;
            googleAnalytics.productName = productName;
            googleAnalytics.bundleVersion = bundleVersion;
            googleAnalytics.bundleIdentifier = bundleIdentifier;
            // For Amazon, both URLs are built from bundleIdentifier, and the More Fun URL is the
            // rate URL with "&showAll=1" appended. Any other store value takes the Google branch,
            // where the More Fun URL comes directly from the inspector.
            if (androidStore == AndroidStore.Amazon)
            {
                store = "amazon";
                rateUsURL = amRateUsURL+bundleIdentifier;
                moreFunURL = rateUsURL + "&showAll=1";
                admobBannerID = amAdmobBannerID;
                admobInterstitialID = amAdmobInterstitialID;
                heyzapID = amHeyzapID;
                unityAdsID = amUnityAdsID;

            }
            else
            {
                store = "google";
                moreFunURL = gpMoreFunURL;
                rateUsURL = gpRateUsURL + bundleIdentifier;
                admobBannerID = gpAdmobBannerID;
                admobInterstitialID = gpAdmobInterstitialID;
                heyzapID = gpHeyzapID;
                unityAdsID = gpUnityAdsID;
            }

            // isHideAds has just been reset to false, so in practice the admobBanner toggle alone
            // decides whether a banner is requested.
            if (!isHideAds && admobBanner)
            {
                initializeAdmobBanner();
            }

            switch (analytics)
            {
                case Analytics.Google:
                    googleAnalytics.InitializeTracker();
                    googleAnalytics.StartSession();
                    break;
            }
            // Set only after all setup has finished, so later calls skip the block.
            initialized = true;
        }
    }

    /// <summary>
    /// Sends each network to its own initializer, each of which does its work only once. EMPTY
    /// needs no setup.
    /// </summary>
    void initAdNetwork(AdNetwork adNetwork)
    {
        switch (adNetwork)
        {
            case AdNetwork.EMPTY:
                break;

            case AdNetwork.ADMOBINTERSTITIAL:
                initializeAdmobInterstitial();
                break;

            case AdNetwork.HEYZAP:
                initializeHeyzap();
                break;

            case AdNetwork.UNITYADS:
                initializeUnityAds();
                break;

        }

    }

    /// <summary>
    /// An id past the end of adSequences is ignored. The network at the current Count is read
    /// before Count advances and wraps: with 3 entries, Count 2 shows entry 2 and then becomes 0.
    /// </summary>
    public void ShowSequence(int sequenceId)
    {
        if (adSequences.Length - 1 >= sequenceId)
        {
            AdSequence sequence = adSequences[sequenceId];
            AdNetwork nextNetwork = sequence.adSequence[sequence.Count];

            // When skipFirst is set and IsFirst reports true, nothing is shown and Count stays
            // unchanged.
            if (!sequence.skipFirst || !sequence.IsFirst)
            {
                // Count advances before the show attempt, so a failed network still moves the
                // rotation on to the next entry.
                sequence.Count = (sequence.Count + 1) % sequence.adSequence.Length;
                Debug.Log(sequence.Count);
                Debug.Log(nextNetwork);
                // A failed show falls back to the sequence's failOver network.
                if (!showAdNetwork(nextNetwork))
                {
                    ShowFailover(nextNetwork, sequence.failOver);
                }
            }


        }
    }

    /// <summary>
    /// EMPTY leaves nextShowed true, so an empty slot counts as shown and never triggers the
    /// failover.
    /// </summary>
    public bool showAdNetwork(AdNetwork currNetwork)
    {

        bool nextShowed = true;

        switch (currNetwork)
        {
            case AdNetwork.EMPTY:
                break;

            case AdNetwork.ADMOBINTERSTITIAL:
                nextShowed = ShowAdmobInterstitial();
                break;

            case AdNetwork.HEYZAP:
                nextShowed = ShowHeyzapIntersitial();
                break;

            case AdNetwork.UNITYADS:
                nextShowed = ShowUnityAds();
                break;
        }

        return nextShowed;
    }

    /// <summary>
    /// Requests the banner only once and maps the size enum to the matching AdSize. A size with no
    /// case requests nothing, yet the banner is still marked as initialized.
    /// </summary>
    public void initializeAdmobBanner()
    {
        if (!initAdmobBanner)
        {
            switch (admobBannerSize)
            {
                case BannerSize.Banner:
                    adMob.RequestBanner(admobBannerID, AdSize.Banner, admobBannerPosition);
                    break;
                case BannerSize.IABBanner:
                    adMob.RequestBanner(admobBannerID, AdSize.IABBanner, admobBannerPosition);
                    break;
                case BannerSize.Leaderboard:
                    adMob.RequestBanner(admobBannerID, AdSize.Leaderboard, admobBannerPosition);
                    break;
                case BannerSize.MediumRectangle:
                    adMob.RequestBanner(admobBannerID, AdSize.MediumRectangle, admobBannerPosition);
                    break;
                case BannerSize.SmartBanner:
                    adMob.RequestBanner(admobBannerID, AdSize.SmartBanner, admobBannerPosition);
                    break;

            }
            initAdmobBanner = true;
        }

    }

    /// <summary>
    /// The interstitial is requested only once. ShowAdmobInterstitial depends on this request
    /// having been made before it shows.
    /// </summary>
    void initializeAdmobInterstitial()
    {
        if (!initAdmobInterstitial)
        {
            adMob.RequestInterstitial(admobInterstitialID);
            initAdmobInterstitial = true;
        }
    }

    /// <summary>
    /// The boolean from adMob.ShowInterstitial is what ShowSequence uses to decide whether to fall
    /// back.
    /// </summary>
    bool ShowAdmobInterstitial()
    {
        initializeAdmobInterstitial();
        return adMob.ShowInterstitial();
    }

    /// <summary>
    /// Starts Heyzap once with heyzapID and a flags value of 0.
    /// </summary>
    void initializeHeyzap()
    {
        if (!initHeyzap)
        {
            HeyzapAds.start(heyzapID, 0);
            initHeyzap = true;
        }
    }

    /// <summary>
    /// Returns false when no interstitial is available, which makes the caller try the failover
    /// network.
    /// </summary>
    bool ShowHeyzapIntersitial()
    {
        initializeHeyzap();

        if (HZInterstitialAd.isAvailable())
        {
            HZInterstitialAd.show();
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Initializes Unity Ads only on supported platforms. It relies on the library's own
    /// isInitialized state rather than a local flag.
    /// </summary>
    void initializeUnityAds()
    {
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(unityAdsID);
        }
    }

    /// <summary>
    /// Reports a failure when the platform is unsupported or no ad is ready, so the failover can
    /// take over.
    /// </summary>
    bool ShowUnityAds()
    {
        bool nextShowed = true;
        initializeUnityAds();

        if (Advertisement.isSupported && Advertisement.isReady())
        {
            Advertisement.Show();
        }
        else
        {
            nextShowed = false;
        }
        return nextShowed;
    }

    /// <summary>
    /// Has no effect until a banner view exists, which happens only after initializeAdmobBanner has
    /// requested one.
    /// </summary>
    public void HideBanner()
    {
        if ((adMob != null) && (adMob.bannerView != null))
        {
            adMob.bannerView.Hide();
        }
    }

    /// <summary>
    /// Acts only when a banner view already exists, so the initializeAdmobBanner call inside does
    /// nothing in that case.
    /// </summary>
    public void ShowBanner()
    {
        if ((adMob != null) && (adMob.bannerView != null))
        {
            initializeAdmobBanner();
            adMob.bannerView.Show();
        }
    }

    /// <summary>
    /// The failover is skipped when it is the same network that just failed. Its own result is
    /// ignored, so no further fallback follows.
    /// </summary>
    void ShowFailover(AdNetwork current, AdNetwork failOver)
    {
        if (current != failOver)
        {
            showAdNetwork(failOver);
        }
    }
}
