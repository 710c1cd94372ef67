// Stand-in for the Google Analytics plug-in, whose service is not rebuilt here: it prints, through
// Debug.Log, which keeps them, the hits it would send.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string androidTrackingCode, IOSTrackingCode, otherTrackingCode;
    public string productName, bundleIdentifier, bundleVersion;

    public void InitializeTracker() =>
        Debug.Log("Tracker " + androidTrackingCode + " (iOS " + IOSTrackingCode + ") for " + productName + " " + bundleVersion + " " + bundleIdentifier);

    public void StartSession() => Debug.Log("Analytics session started");

    public void LogScreen(string title) => Debug.Log("Screen hit: " + title);

    public void LogEvent(string category, string label, string action, long value) =>
        Debug.Log("Event hit: " + category + ", " + label + ", " + action + ", " + value);
}
