/*
 * Contract for a native express ad view with the same shape as the banner client: methods create
 * the view from an ad unit, size and position, load a request, and show, hide and destroy it,
 * while five events report its lifecycle.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;


namespace GoogleMobileAds.Common
{ 
    internal interface INativeExpressAdClient
    {

        event EventHandler<EventArgs> OnAdLoaded;
        
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        event EventHandler<EventArgs> OnAdOpening;
       
        event EventHandler<EventArgs> OnAdClosed;
      
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();
        
        void HideNativeExpressAdView();
        
        void DestroyNativeExpressAdView();

    }
}
