using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // The positions where ad views can be placed on the screen.
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight };

    /// The gender of the user.
    public enum Gender { Unknown, Male, Female };

	/// <summary>
	/// When the AndroidInAppPurchaseManager's processPurchases property is set to true,
	/// the in-app purchase manager's will invoke the AndroidInAppPurchaseManager's onInAppPurchaseFinished
	/// method after a user makes an in-app purchase. The onInAppPurchaseFinished method takes an
	/// object that implements IInAppPurchaseResult.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// Used to indicate that the processing of the in-app purchase has been completed (successfully or not).
		/// </summary>
		void FinishPurchase();

		/// <summary>
		/// Gets the product identifier associated with this in-app purchase result.
		/// </summary>
		/// <value>The product identifier.</value>
		string ProductId { get; }
	}
}
