using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad formats.
    /// </summary>
    public enum NativeAdType
    {

        //CustomTemplate is for AdLoader load Custom Template formats Unified Native Ad.
        // GADAdLoader loads CTU Native Ads with GADUnifiedNativeAd subcomponents.
        CustomTemplate,
    }
}
