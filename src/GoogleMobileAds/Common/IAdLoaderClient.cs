using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Internal interface representing an AdLoader client.
    internal interface IAdLoaderClient
    {
        // Listens to AdLoader callbacks.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad loads; failures come through OnAdFailedToLoad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an AdLoader.
        void LoadAd(AdRequest request);
    }
}
