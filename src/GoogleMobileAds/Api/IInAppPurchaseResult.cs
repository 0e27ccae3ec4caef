using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides information about an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product Id (e.g. com.google.android.gms.samples.inapppurchase.gas).
        /// </summary>
        string ProductId
        {
            // This is get-only. Completion goes through FinishPurchase, which the summary says to
            // call once the purchase is processed.
            get;
        }

        /// <summary>
        /// If the purchase was processed and should be marked as complete.
        /// </summary>
        void FinishPurchase();
    }
}
