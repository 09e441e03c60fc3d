/*
 * Public-field record of a store purchase: order, package and product ids, purchase time as a
 * long, state as an int, a developer payload and a purchase token, with no behavior.
 */
using UnityEngine;

public class Purchase
{
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
}
