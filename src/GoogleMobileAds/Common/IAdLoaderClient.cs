namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;
    
    /// <summary>
    /// Platform client that loads custom native template ads and reports success or failure through
    /// events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Occurs when a NativeAd has completed loading and is ready to be displayed.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Occurs when a NativeAd has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads a Native ad.
        void LoadAd(AdRequest request);
    }
}
