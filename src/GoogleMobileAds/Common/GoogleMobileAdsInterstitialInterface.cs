using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // To be implemented by platform specific implementations.
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Forwards purchase results and validity checks to the app's handler.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(String sku);
    }

    // To be implemented by platform specific implementations.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// An interstitial must be created and loaded before IsLoaded can be true and it can be
        /// shown.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        /// <summary>
        /// Wires purchase callbacks and the Android key into the interstitial client.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, String androidPublicKey);
    }
}
