using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface to process custom in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Handle a custom in-app purchase inside the app, if possible. The implementation
        /// should call BillingProduct.RecordPurchaseResolution() with the resolution if the
        /// purchase is processed.
        /// </summary>
        /// <param name="purchase">
        /// The in-app purchase.
        /// </param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
