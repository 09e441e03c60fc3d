// Stand-in for the in-app billing plugin (Google Play): a purchase request is answered unpaid,
// as when the buyer cancels. Only a test's own call to SetPaidForTests(true) makes it answer paid,
// with a Purchase and its signature.
using System;

public static class Billing
{
	static bool paidForTests;

	public static void SetPaidForTests(bool paid)
	{
		paidForTests = paid;
	}

	// onPaid gets the purchase and its signature; onUnpaid gets the reason.
	public static void PurchaseProduct(string productId, Action<Purchase, string> onPaid, Action<string> onUnpaid)
	{
		if (!paidForTests)
		{
			onUnpaid("Purchase cancelled: " + productId);
			return;
		}
		Purchase purchase = new Purchase()
		{
			orderId = "TEST.order." + Guid.NewGuid().ToString("N"),
			productId = productId,
			purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			purchaseState = 0,
			purchaseToken = Guid.NewGuid().ToString("N")
		};
		onPaid(purchase, "test-signature:" + purchase.orderId);
	}
}
