using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Online fights, news, the store tutorial and the coin store.</summary>
public class OnlineAndShopTests
{
	[Fact]
	public void CoinStoreUnpaidChangesNothingAndPaidCreditsTheCoins()
	{
		Game.Start();
		Game.Do("tap CoinStoreButton");
		string screen = Game.Do("tap BuyCoins2");
		Assert.Contains("InApp not paid: Purchase cancelled: coins_275", screen);
		Assert.Contains("text CashText: 200", screen);
		Billing.SetPaidForTests(true);
		try
		{
			Assert.Contains("text CashText: 475", Game.Do("tap BuyCoins2"));
		}
		finally
		{
			Billing.SetPaidForTests(false);
		}
		Assert.Contains("text CashText: 475", Game.Restart());
	}
}
