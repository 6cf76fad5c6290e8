// Stand-in for the Google Mobile Ads SDK (ad service stand-in): LoadAd makes the interstitial ready at
// once; Show plays it at once, after which it is no longer loaded.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
