/*
 * Contract for a platform banner, with methods to create the view from an ad unit, size and
 * position and to load, show, hide or destroy it, and with events for loading, failure, opening,
 * closing and leaving the app.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        event EventHandler<EventArgs> OnAdOpening;
       
        event EventHandler<EventArgs> OnAdClosed;
     
        event EventHandler<EventArgs> OnAdLeavingApplication;
       
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }

}
