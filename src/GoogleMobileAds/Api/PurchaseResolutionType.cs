namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the outcome of an in-app purchase when passed to
    /// <see cref="ICustomInAppPurchase.RecordResolution(PurchaseResolutionType)" />.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Purchase initiation failed for a reason other than PUR_CANCEL.
        /// </summary>
        Failure = 0,
        /// <summary>
        /// Purchase the product.
        /// </summary>
        Success = 1,
        /// <summary>
        /// The purchase was canceled by the user.
        /// </summary>
        Cancelled = 2,
        /// <summary>
        /// The product ID for the specified purchase is not valid.
        /// </summary>
        InvalidProduct = 3
    }
}
