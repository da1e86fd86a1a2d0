// Stand-in for the Google Mobile Ads SDK types that src/GoogleMobileAds names but does not hold,
// and a BannerView that never serves an ad: Show and Hide only set whether it is shown.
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        /// <summary>Stand-in record: the banner made last, for the caller to read.</summary>
        public static BannerView Last { get; internal set; }
        public bool IsShown { get; private set; } = true;

        // AdPosition lives in src/GoogleMobileAds, which this assembly cannot see; any enum is taken.
        public BannerView(string adUnitId, AdSize adSize, Enum position) { Last = this; }

        public void LoadAd(AdRequest request) { }
        public void Show() => IsShown = true;
        public void Hide() => IsShown = false;
    }
}
