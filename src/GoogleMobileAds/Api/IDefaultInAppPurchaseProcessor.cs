using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface is implemented by the handler of in-app purchases. Implementing
    /// classes must override the methods to verify product IDs and validate
    /// transactions.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// 'processCompletedInAppPurchase' is the callback that gets invoked when the
        /// purchase completes. You do not have to call 'FinishPurchase' inside this
        /// callback.  On iOS, a validator can be implemented.
        /// </summary>
        /// <param name="result">The IInAppPurchaseResult holds information about
        /// the purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// 'isValidPurchase' is the callback to verify the product ID given by the
        /// user.
        /// </summary>
        /// <returns><c>true</c>, 'isValidPurchase' returns true if the productID is
        /// valid, false otherwise.</returns>
        /// <param name="sku">The product ID for the in-app purchas.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android Licensing Key that grants applications ability to validate
        /// purchases in-app.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
