using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    ///Represent the PurchaseResolutionType enumeration.

    public enum PurchaseResolutionType
    {

        //Represent a purchase failure.
        Failure,
        // Represent a purchase success
        Success,
        // Represent a cancelled purchase
        Cancelled,
        // Represent a invalid product.
        InvalidProduct
    }
}
