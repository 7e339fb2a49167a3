// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no network; a loaded rewarded video is
// "shown" by printing its ad unit.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        string loadedAdUnitId;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) => loadedAdUnitId = adUnitId;

        public bool IsLoaded() => loadedAdUnitId != null;

        public void Show()
        {
            Console.WriteLine("ad: rewarded video " + loadedAdUnitId);
            loadedAdUnitId = null;
        }
    }
}
