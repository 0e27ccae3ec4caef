using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides information about an in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product Id (e.g. com.google.android.gms.samples.inapppurchase.gas).
        /// </summary>
        string ProductId
        {
            // This is get-only. The outcome of the purchase is reported by calling
            // RecordResolution with a PurchaseResolutionType, not by setting fields.
            get;
        }



        /// <summary>
        /// Records the user's resolution of the purchase.
        /// </summary>
        /// <param name="resolution">
        /// Resolution.
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);

    }
}
