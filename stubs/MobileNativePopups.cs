// Stand-in for the native pop-ups plug-in: the phone's own dialogs are a device's and are not
// rebuilt here. It prints what it shows through Debug.Log, keeps the pop-up on screen so that one of
// its buttons can be pressed, which fires its OnComplete, and keeps whether the preloader shows.
using System;
using System.Linq;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED, YES, NO }

public static class MNP
{
    public static object onScreen;   // the pop-up on screen, null when none
    public static bool preloaderShown;

    internal static void Show(object popUp, string text)
    {
        onScreen = popUp;
        Debug.Log(text);
    }

    // Closes the pop-up on screen and prints the button and the handlers it reaches.
    internal static void Pressed(object button, Delegate onComplete)
    {
        onScreen = null;
        Debug.Log("Pressed " + button + ", handled by " +
            string.Join(", ", onComplete?.GetInvocationList().Select(d => d.Method.Name) ?? new[] { "nothing" }));
    }

    public static void ShowPreloader(string title, string message)
    {
        preloaderShown = true;
        Debug.Log("Preloader shown: " + title + ": " + message);
    }

    public static void HidePreloader()
    {
        preloaderShown = false;
        Debug.Log("Preloader hidden");
    }
}

public class MobileNativeRateUs
{
    public event Action<MNDialogResult> OnComplete;
    readonly string title, message;
    string appleId, androidAppUrl;

    public MobileNativeRateUs(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void SetAppleId(string appleId) => this.appleId = appleId;

    public void SetAndroidAppUrl(string androidAppUrl) => this.androidAppUrl = androidAppUrl;

    public void Start() =>
        MNP.Show(this, "Rate us \"" + title + "\": " + message + " [Rate, Later, No] opens " + androidAppUrl + " or Apple id " + appleId);

    public void Press(MNDialogResult button)
    {
        MNP.Pressed(button, OnComplete);
        OnComplete?.Invoke(button);
    }
}

public class MobileNativeDialog
{
    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message) => MNP.Show(this, "Dialog \"" + title + "\": " + message + " [Yes, No]");

    public void Press(MNDialogResult button)
    {
        MNP.Pressed(button, OnComplete);
        OnComplete?.Invoke(button);
    }
}

public class MobileNativeMessage
{
    public event Action OnComplete;

    public MobileNativeMessage(string title, string message) => MNP.Show(this, "Message \"" + title + "\": " + message + " [Ok]");

    public void Press()
    {
        MNP.Pressed("Ok", OnComplete);
        OnComplete?.Invoke();
    }
}
