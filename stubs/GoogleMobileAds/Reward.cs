// Stand-in for the Google Mobile Ads SDK (ad service stand-in): the reward passed with OnAdRewarded.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
