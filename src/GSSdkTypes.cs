// The settings that GSSdk's inspector shows.
public enum AndroidStore { Google, Amazon }

public enum Analytics { Google }

public enum BannerSize { Banner, IABBanner, Leaderboard, MediumRectangle, SmartBanner }

public enum AdNetwork { EMPTY, ADMOBINTERSTITIAL, HEYZAP, UNITYADS }

// One sequence of ad networks that GSSdk.ShowSequence steps through.
[System.Serializable]
public class AdSequence
{
    public AdNetwork[] adSequence;
    public AdNetwork failOver;
    public bool skipFirst;

    private bool wasRead;

    // The position of the next entry to show, from 0.
    public int Count { get; set; }

    // True the first time it is read, then false.
    public bool IsFirst
    {
        get
        {
            bool first = !wasRead;
            wasRead = true;
            return first;
        }
    }
}
