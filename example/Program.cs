// The start: plays the host's part. It builds the objects that the game's scenes hold, with the
// values their inspectors would set, plays frames, and does what the player and the other screens
// would; the scripts and the stand-ins print what they do.
using System;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;

// The name is passed to the GameObject, and the component is added to that new object and
// returned.
static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

// A level's scene: its script with the level's time, the GameMaster and three aliens.
static FunctionScript Level(float time)
{
    // Loading first destroys every object not kept through loads, so the previous level's aliens
    // and GameMaster are not counted in this level.
    Engine.LoadScene();
    FunctionScript level = Make<FunctionScript>("Level");
    // This is set before any frame is played, so FunctionScript.Awake, which runs in the first
    // frame, copies this time into totalTimeInt.
    level.totalTime = time;
    Make<GameMaster>("GameMaster").functionScript = level;
    // These tagged objects have no components; FindGameObjectsWithTag("Enemy") counts them while
    // they are active and not destroyed.
    for (int i = 0; i < 3; i++) new GameObject("Alien").tag = "Enemy";
    return level;
}

Console.WriteLine("== A level of 30 s: every alien is shot after 1 s");
FunctionScript won = Level(30);
// The first frame runs Awake and Start for the level's scripts and also takes one second off the
// level's time.
Engine.Frame(1);
// Destroy removes each alien from the engine's object list, so later tag searches find none.
foreach (GameObject alien in GameObject.FindGameObjectsWithTag("Enemy")) UnityEngine.Object.Destroy(alien);
// Three half-second frames are needed here: the level tests see isLevelCompleted only after the
// third half-second frame that follows the shooting.
for (int i = 0; i < 3; i++) Engine.Frame(0.5f);
Console.WriteLine("isLevelCompleted: " + won.isLevelCompleted + ", isGameOver: " + won.isGameOver);

Console.WriteLine("== A level of 2 s: the time runs out with the aliens left");
FunctionScript lost = Level(2);
// Eight half-second frames run four seconds. In the level tests, a two-second level has isGameOver
// set once 2.5 seconds have passed, so four seconds is enough.
for (int i = 0; i < 8; i++) Engine.Frame(0.5f);
Console.WriteLine("isLevelCompleted: " + lost.isLevelCompleted + ", isGameOver: " + lost.isGameOver);

Console.WriteLine("== The level-select screen picks level 3, and the description screen opens");
Engine.LoadScene();
// This is stored before LevelManager's first frame, as the level-select screen would leave it; the
// level tests show that only this level's description is made active.
PlayerPrefs.SetInt("LevelDescription", 3);
LevelManager descriptions = Make<LevelManager>("LevelManager");
// There are seven slots so that the index equals the level number; slot 0 stays null.
GameObject[] description = new GameObject[7];
for (int n = 1; n <= 6; n++)
{
    description[n] = new GameObject("Level " + n + " description");
    description[n].SetActive(false);
    // GetField without binding flags finds only public fields, so level1 to level6 must be public.
    // Each field gets a one-element array.
    typeof(LevelManager).GetField("level" + n).SetValue(descriptions, new[] { description[n] });
}
Engine.Frame(0.1f);
for (int n = 1; n <= 6; n++) Console.WriteLine("Level " + n + " description shown: " + description[n].activeSelf);

Console.WriteLine("== The SDK's object, set as on the Google Play build");
GameObject sdkObject = new GameObject("GSSdk");
GSSdk sdk = sdkObject.AddComponent<GSSdk>();
sdk.googleAnalytics = sdkObject.AddComponent<GoogleAnalyticsV4>();
sdk.productName = "Example Game";
sdk.bundleIdentifier = "com.example.game";
sdk.bundleVersion = "1.2";
sdk.supportEmail = "support@example.com";
sdk.gpMoreFunURL = "https://play.google.com/store/apps/dev?id=example";
sdk.gpAdmobBannerID = "gp-admob-banner";
sdk.gpAdmobInterstitialID = "gp-admob-interstitial";
sdk.gpHeyzapID = "gp-heyzap";
sdk.gpUnityAdsID = "gp-unity-ads";
// In the tests, the first code goes to the tracker as its Android code and the second is printed
// as its iOS code.
sdk.gPAnalyticsTrackingCode = "UA-1-1";
sdk.aSAnalyticsTrackingCode = "UA-1-2";
sdk.admobBanner = true;
sdk.admobBannerPosition = AdPosition.Bottom;
// Sequence 0 shows AdMob, Heyzap and Unity Ads in turn. Unity Ads is the fail-over when an entry
// has no ad ready.
sdk.adSequences = new[]
{
    new AdSequence { adSequence = new[] { AdNetwork.ADMOBINTERSTITIAL, AdNetwork.HEYZAP, AdNetwork.UNITYADS }, failOver = AdNetwork.UNITYADS },
};
// This frame runs GSSdk's start-up, which in the tests starts the tracker's session and requests
// the banner.
Engine.Frame(0.1f);
Console.WriteLine("Rate us: " + GSSdk.Instance.RateUsURL());
Console.WriteLine("More fun: " + GSSdk.Instance.MoreFunURL());
Console.WriteLine("Support: " + GSSdk.Instance.SupportEmail());
GSSdk.Instance.LogScreen("Main Menu");
Console.WriteLine("== Four ads from the sequence, the fifth when Heyzap has none ready");
// Four calls show entries 0, 1, 2 and then wrap back to 0, as the sequence test shows.
for (int i = 0; i < 4; i++) GSSdk.Instance.ShowSequence(0);
// The next call reaches entry 1, Heyzap. With no Heyzap ad ready, the fail-over, Unity Ads, is
// shown instead.
HZInterstitialAd.ready = false;
GSSdk.Instance.ShowSequence(0);

Console.WriteLine("== The pop-up scene, launched until the rate-us prompt's turn");
PopUpExample popUps = null;
// PlayerPrefs outlives each scene load, so Later keeps counting across these passes, as it would
// across real launches.
for (int launch = 1; launch <= 5; launch++)
{
    Engine.LoadScene();
    popUps = Make<PopUpExample>("PopUps");
    popUps.appleId = "1234567890";
    popUps.apdroidAppUrl = "market://details?id=com.example.game";
    Engine.Frame(0.1f);
    Engine.Frame(0.1f);
    Console.WriteLine("Launch " + launch + ": Later = " + PlayerPrefs.GetInt("Later"));
}
popUps.NativeRateUsPopUp("Rate us", "Enjoying the game?");
((MobileNativeRateUs)MNP.onScreen).Press(MNDialogResult.REMIND);
popUps.NativeDialogPopUp("Quit", "Leave the game?");
((MobileNativeDialog)MNP.onScreen).Press(MNDialogResult.NO);
popUps.NativeDialogPopUp("Quit", "Leave the game?");
((MobileNativeDialog)MNP.onScreen).Press(MNDialogResult.YES);
popUps.NativeMessegePopUp("Level 3", "Shoot every alien!");
((MobileNativeMessage)MNP.onScreen).Press();
popUps.NativePreloaderPopUp("Loading", "Please wait");
// The tests show that the preloader hides itself three seconds after it is shown, so the last
// lines printed here report false.
for (int i = 1; i <= 4; i++)
{
    Engine.Frame(1);
    Console.WriteLine(i + " s later, preloader shown: " + MNP.preloaderShown);
}
