// Stand-in for the Google Mobile Ads SDK (ad service stand-in): an ad request carries nothing here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
