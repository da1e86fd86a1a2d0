namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Contains values for gender options that may be supplied with an
    /// <see cref="AdRequest" />.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2,
    }
}
