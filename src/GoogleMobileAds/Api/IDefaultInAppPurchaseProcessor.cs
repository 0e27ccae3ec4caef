using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface to process in-app purchases, with validation.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a completed in-app purchase that has been validated on Google Play.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns <c>true</c> if a SKU is a valid purchase.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey
        {
            // This is get-only. Implementers supply the key alongside IsValidPurchase and
            // ProcessCompletedInAppPurchase; the interface itself carries no value.
            get;
        }
    }
}
