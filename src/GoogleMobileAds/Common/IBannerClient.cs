using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Internal interface representing a Banner client.
    internal interface IBannerClient
    {
        // Listens to ad events emitted by IBannerClient.
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Opening and closed pair around the ad covering the app after a click.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when a click on the banner takes the user out of the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the ad on the screen.
        void ShowBannerView();

        // Hides the ad.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
