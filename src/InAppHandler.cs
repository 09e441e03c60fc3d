using UnityEngine;
using System;
using GenericMenus;

/// <summary>
/// The coin packs sold through billing, as parallel arrays. A paid purchase is verified with the
/// server, which credits the pack's coins to the gang; an unpaid one changes nothing.
/// </summary>
public class InAppHandler {

	public static string[] InAppIDArray = { "coins_50", "coins_275", "coins_600", "coins_1300" };
	public static int[] CoinsQuantityArray = { 50, 275, 600, 1300 };
	public static string[] PriceCoinsArray = { "$0.99", "$4.99", "$9.99", "$19.99" };

	/// <summary>
	/// Raised with the coins credited, once the server has verified a purchase.
	/// </summary>
	public static event Action<int> CashPurchased;

	/// <summary>
	/// runner runs the verification's server call.
	/// </summary>
	public static void BuyProduct(MonoBehaviour runner, string productId) {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPBuy" + productId);
		Billing.PurchaseProduct(productId, delegate(Purchase purchase, string signature) {
			VerifyPurchase(runner, purchase, signature);
		}, delegate(string reason) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPNotPaid");
			Debug.Log("InApp not paid: " + reason);
		});
	}

	static void VerifyPurchase(MonoBehaviour runner, Purchase purchase, string signature) {
		GM_UILoadingScreenController.ShowLoadingScreen("Verifying");
		ServerCallHandler.VerifyInAppPurchase(runner, purchase, signature, (code, message, response) => {
			GM_UILoadingScreenController.HideLoadingScreen();
			if(code == ServerConstants.ResponceStatusCodes.Success) {
				ServerCallHandler.PrintMessageInLog("InApp Success: " + message + ", gold " + response.gold);
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPSuccess");
				if(CashPurchased != null)
					CashPurchased(CoinsQuantityArray[Array.IndexOf(InAppIDArray, purchase.productId)]);
			}
			else {
				ServerCallHandler.PrintMessageInLog("Network error: " + message);
				GM_UIErrorScreenController.ShowErrorScreen(message, delegate {
					VerifyPurchase(runner, purchase, signature);
				});
			}
		});
	}
}
