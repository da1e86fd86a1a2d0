namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the bitmask of native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Only member; it matches the CustomTemplateAd flag of the iOS struct.
        /// </summary>
        CustomTemplate = 0,
    }
}
