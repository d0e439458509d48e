// Stands in for the Google In-App Billing plug-in's GoogleIABManager: the static events the game
// subscribes to, raised by the GoogleIAB stand-in.
using System;
using System.Collections.Generic;

namespace InAppBillingAndroid
{
	public static class GoogleIABManager
	{
#pragma warning disable 67 // the stand-in's service is always there, and an inventory query cannot fail
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 67
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseCompleteAwaitingVerification(string purchaseData, string signature) { purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
		internal static void ConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void ConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}
}
