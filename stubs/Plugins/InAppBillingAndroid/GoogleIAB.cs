// Stands in for the Google In-App Billing plug-in's GoogleIAB calls. No store is reached and no
// payment is taken: a purchase fails and an inventory holds only what a test itself granted through
// GrantPurchaseForTest. Answers are raised at once on GoogleIABManager's events.
using System;
using System.Collections.Generic;

namespace InAppBillingAndroid
{
	public static class GoogleIAB
	{
		static bool logging;
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		static void Log(string msg) { if (logging) Console.WriteLine("GoogleIAB: " + msg); }

		public static void enableLogging(bool shouldEnable) { logging = shouldEnable; }

		// Nothing is ever bought here, so there is no signature to verify.
		public static void setAutoVerifySignatures(bool shouldVerify) { Log("auto verify " + shouldVerify); }

		public static void init(string publicKey)
		{
			Log("init");
			GoogleIABManager.BillingSupported();
		}

		public static void unbindService() { Log("unbind"); }

		public static void queryInventory(string[] skus)
		{
			Log("query inventory");
			GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string sku) { purchaseProduct(sku, String.Empty); }

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Log("purchase " + sku);
			GoogleIABManager.PurchaseFailed("Billing unavailable: no payment can be taken for " + sku);
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = owned.Find(p => p.productId == sku);
			if (purchase == null)
			{
				GoogleIABManager.ConsumePurchaseFailed("Item not owned: " + sku);
				return;
			}
			owned.Remove(purchase);
			GoogleIABManager.ConsumePurchaseSucceeded(purchase);
		}

		public static void consumeProducts(string[] skus) { foreach (string sku in skus) consumeProduct(sku); }

		/// <summary>Test hook: the only way a purchase succeeds. Adds sku to the inventory and
		/// raises the awaiting-verification and succeeded events as a completed purchase would.</summary>
		public static GooglePurchase GrantPurchaseForTest(string sku, string developerPayload, string purchaseData, string signature)
		{
			GooglePurchase purchase = new GooglePurchase { productId = sku, developerPayload = developerPayload };
			owned.Add(purchase);
			GoogleIABManager.PurchaseCompleteAwaitingVerification(purchaseData, signature);
			GoogleIABManager.PurchaseSucceeded(purchase);
			return purchase;
		}
	}
}
