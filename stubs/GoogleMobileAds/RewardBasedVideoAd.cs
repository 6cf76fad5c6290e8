// Stand-in for the Google Mobile Ads SDK (ad service stand-in): the rewarded video. LoadAd makes it ready
// at once; Show plays it at once (it stops being loaded) and OnAdRewarded is raised on the next frame,
// from a player-loop system (UnityEngine.EngineHost).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        bool loaded;
        bool rewardPending;
        int shownFrame;

        public event EventHandler<Reward> OnAdRewarded;

        static RewardBasedVideoAd()
        {
            EngineHost.AddSystem(Tick, () => instance != null && instance.rewardPending, () => instance = null);
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            rewardPending = true;
            shownFrame = Time.frameCount;
        }

        static void Tick()
        {
            RewardBasedVideoAd ad = instance;
            if (ad == null || !ad.rewardPending || Time.frameCount <= ad.shownFrame) return;
            ad.rewardPending = false;
            ad.OnAdRewarded?.Invoke(ad, new Reward());
        }
    }
}
