/*
 * Internal interface whose two methods mirror the result and SKU-check signatures of
 * IInAppPurchaseHandler, prefixed with Fire.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInAppPurchaseListener {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
