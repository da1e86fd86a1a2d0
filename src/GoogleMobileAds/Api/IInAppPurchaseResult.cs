using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the result of making an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID for the IInAppPurchaseResult.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Available only for consumable items.
        /// Finish the in-app purchase.  This will allow the user to repurchase
        /// an in-app item in the case of a consumable, or will otherwise finish
        /// processing for this in-app item. Call this method after you finish
        /// processing the transaction.
        /// </summary>
        void FinishPurchase();
    }
}
