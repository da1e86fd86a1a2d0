using GoogleMobileAds.Api;

namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// Provides a namespace for conveniently getting and comparing bitmask.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Gets or sets whether custom native template ad is included in mask.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// Gets or sets whether app install ad is included in mask.
        /// </summary>
        public bool AppInstallAd;

        /// <summary>
        /// Gets or sets whether content ad is included in mask.
        /// </summary>
        public bool ContentAd;
    }
}
