using GoogleMobileAds.Api;

// The game's wrapper of the Google Mobile Ads plug-in.
public class AdMob
{
    public BannerView bannerView;
    private InterstitialAd interstitial;

    public void RequestBanner(string adUnitId, AdSize size, AdPosition position)
    {
        bannerView = new BannerView(adUnitId, size, position);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestInterstitial(string adUnitId)
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    // Shows the loaded interstitial and loads the next one; false when none is loaded.
    public bool ShowInterstitial()
    {
        if (!interstitial.IsLoaded())
        {
            return false;
        }
        interstitial.Show();
        interstitial.LoadAd(new AdRequest.Builder().Build());
        return true;
    }
}
