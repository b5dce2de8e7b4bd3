/*
 * Declares purchase contracts: a handler validates a sku, supplies an Android public key and
 * receives results, and a result gives its product id and has FinishPurchase.
 */
using System;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(String sku);

        String AndroidPublicKey {
            get;
        }
    }

    public interface IInAppPurchaseResult
    {
        void FinishPurchase();

        String ProductId {
            get;
        }
    }
}
