// Stands in for the Google In-App Billing plug-in's GoogleSkuInfo: a store listing. The GoogleIAB
// stand-in knows no store listings, so none is ever made; the game only lists and logs them.
namespace InAppBillingAndroid
{
	public class GoogleSkuInfo
	{
	}
}
