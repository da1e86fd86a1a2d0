using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Processes in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// This method provides an in-app purchase that was handled by a delegate.
        /// </summary>
        /// <param name="purchase">This ICustomInAppPurchase object holds information about
        /// the in-app purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
