/*
 * Contract for a native ad loader: LoadAd takes a request, and results arrive through a failure
 * event or a template-loaded event.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Client Methods
        void LoadAd(AdRequest request);
    }
}
