using System.Linq;
using UnityEngine;
using Xunit;

public class PopUpTests
{
    readonly PopUpExample popUps;

    public PopUpTests()
    {
        Engine.Reset();
        MNP.onScreen = null;
        MNP.preloaderShown = false;
        popUps = Launch();
    }

    // One launch: the pop-up scene loaded and its first frame played.
    static PopUpExample Launch()
    {
        // Loading destroys the previous PopUpExample, so each call behaves like a fresh launch.
        Engine.LoadScene();
        PopUpExample popUps = new GameObject("PopUps").AddComponent<PopUpExample>();
        popUps.appleId = "42";
        Engine.Frame(0);
        return popUps;
    }

    [Fact]
    public void LaterBecomesOneAfterTheFirstLaunchAndCountsEachLaunchAfter()
    {
        // Later is still 0 after the first frame and becomes 1 after the next.
        Assert.Equal(0, PlayerPrefs.GetInt("Later"));
        Engine.Frame(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Later"));
        Launch();
        Launch();
        Assert.Equal(3, PlayerPrefs.GetInt("Later"));
    }

    [Fact]
    public void TheRateUsPromptComesOnEveryFifthLaunchUntilRated()
    {
        // At 6, which is not a multiple of five, there is no prompt. At 10 the prompt is held back
        // by Rated and appears once Rated is 0.
        PlayerPrefs.SetInt("Later", 6);
        popUps.NativeRateUsPopUp("Rate us", "Enjoying it?");
        Assert.Null(MNP.onScreen);
        PlayerPrefs.SetInt("Later", 10);
        PlayerPrefs.SetInt("Rated", 1);
        popUps.NativeRateUsPopUp("Rate us", "Enjoying it?");
        Assert.Null(MNP.onScreen);
        PlayerPrefs.SetInt("Rated", 0);
        popUps.NativeRateUsPopUp("Rate us", "Enjoying it?");
        // No Android address was set in Launch, so the prompt uses the component's own default
        // address.
        Assert.EndsWith("opens market://details?id=com.google.earth or Apple id 42", Debug.logs.Last());
        ((MobileNativeRateUs)MNP.onScreen).Press(MNDialogResult.RATED);
        Assert.Equal("Rate Option pickied", Debug.logs.Last());
    }

    [Fact]
    public void OnlyYesInTheDialogAsksTheGameToQuit()
    {
        popUps.NativeDialogPopUp("Quit", "Leave the game?");
        ((MobileNativeDialog)MNP.onScreen).Press(MNDialogResult.NO);
        Assert.False(Application.quitRequested);
        popUps.NativeDialogPopUp("Quit", "Leave the game?");
        ((MobileNativeDialog)MNP.onScreen).Press(MNDialogResult.YES);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ClosingTheMessageReachesOnMessageClose()
    {
        popUps.NativeMessegePopUp("Hint", "Shoot!");
        Assert.Equal("Message \"Hint\": Shoot! [Ok]", Debug.logs.Last());
        ((MobileNativeMessage)MNP.onScreen).Press();
        Assert.Equal("Pressed Ok, handled by OnMessageClose", Debug.logs.Last());
    }

    [Fact]
    public void ThePreloaderHidesAfterThreeSecondsOrWhenAsked()
    {
        popUps.NativePreloaderPopUp("Loading", "Please wait");
        // At 2.5 seconds the preloader still shows; at 3 seconds it has hidden itself.
        Engine.Frame(2.5f);
        Assert.True(MNP.preloaderShown);
        Engine.Frame(0.5f);
        Assert.False(MNP.preloaderShown);
        popUps.NativePreloaderPopUp("Loading", "Please wait");
        // Hiding on request takes effect at once, without waiting for the timer.
        popUps.NativePreloaderPopUpHide();
        Assert.False(MNP.preloaderShown);
    }
}
