// Stands in for the Google In-App Billing plug-in's GooglePurchase: an owned product. The GoogleIAB
// stand-in makes one only when a test grants a purchase.
namespace InAppBillingAndroid
{
	public class GooglePurchase
	{
		public string productId;
		public string developerPayload;

		public override string ToString() { return "<GooglePurchase> productId: " + productId + ", developerPayload: " + developerPayload; }
	}
}
