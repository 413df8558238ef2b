using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Your application should set the AndroidInAppPurchaseManager's inAppPurchaseHandler
    /// property before making a call to processPurchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// The AndroidInAppPurchaseManager's onInAppPurchaseFinished method will
        /// invoke the handler's OnInAppPurchaseFinished method when the AndroidInAppPurchaseManager's
        /// processPurchases property is set to true, and the user completes his or her in-app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// The AndroidInAppPurchaseManager's onInAppPurchaseFinished method will
        /// invoke the handler's IsValidPurchase method when the AndroidInAppPurchaseManager's
        /// processPurchases property is set to true, and the user completes his or her in-app purchase.
        /// </summary>
        /// <returns><c>true</c>, if the user's purchase is valid, <c>false</c> otherwise.</returns>
        /// <param name="sku">The SKU of the item the user is purchasing.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the 64-bit encoded Android public key. You can obtain this key from
        /// your developer's account in the Android Market.
        /// Android market is a digital distribution service operated and developed by Google.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
