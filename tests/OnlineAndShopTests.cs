/*
 * Covers online fights with two devices in one test: one registers a gang, a second registers and
 * attacks it, and then the first device's id and preferences file are restored to read the news of
 * that attack. Gang names get a random six-character suffix so each test's gangs are distinct on
 * the shared server. Fights go through Game.FightUntilOver and end back on the main menu. The coin
 * store test flips the billing flag only inside try and finally, so later tests still see unpaid
 * purchases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Online fights, news, the store tutorial and the coin store.</summary>
public class OnlineAndShopTests
{
	/// <summary>A player past both tutorials, registered for online fights under a new gang name.</summary>
	static string RegisterOnline(string prefix)
	{
		Game.StartPastTutorials();
		// A GUID in "N" format is 32 hex characters, of which the first six are kept.
		string gang = prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
		Game.Do("tap FightOnlineButton", "type EmailInput " + gang + "@example.com", "type GangNameInput " + gang, "tap RegisterButton", "wait 3");
		return gang;
	}

	/// <summary>Attacks the gang of that name from the fighters list and fights to the end.</summary>
	static void AttackFromTheList(string gang)
	{
		// The attack button is reached through the row holding the label with that gang name;
		// First throws when the gang is not listed.
		GameObject row = Player.Objects.First(g => g.name == "FighterName" && g.GetComponent<TextMesh>().text == gang).transform.parent.gameObject;
		Assert.True(row.transform.Find("AttackButton").GetComponent<tk2dUIItem>().Tap());
		Game.Do("wait 2", "tap FightButton");
		Game.FightUntilOver();
		Game.Do("tap ContinueButton");
		Game.WaitFor("MainMenu");
	}

	static string ShowNews()
	{
		return Game.Do("tap NewsButton", "wait 2");
	}

	[Fact]
	public void FightOnlineRegistersListsTheGangsAndAttacksOne()
	{
		string first = RegisterOnline("Alpha");
		long firstId = Constants.CachedServerData_GangBO.GangId;
		// Kept to compare with the slots the opponent data carries into the fight.
		List<slotsBo> firstSlots = Constants.CachedServerData_Slots;
		// A second device, not yet registered online.
		Game.StartPastTutorials();
		Assert.Matches("log: GAEvent: .*FightOnline\r?\n", Game.Do("tap FightOnlineButton"));
		// An email alone is refused: the message asks for both fields and PvP stays off.
		Assert.Contains("text RegisterMessage: Enter your email and gang name", Game.Do("type EmailInput b@example.com", "tap RegisterButton"));
		Assert.Equal(0, Constants.CachedServerData_GangBO.ispvpactive);
		string screen = Game.Do("type GangNameInput Beta" + Guid.NewGuid().ToString("N").Substring(0, 6), "tap RegisterButton", "wait 3");
		Assert.Equal(1, Constants.CachedServerData_GangBO.ispvpactive);
		Assert.Contains("text FighterName: " + first, screen);
		Assert.Contains(" PARTICIPANTS", screen);
		AttackFromTheList(first);
		Assert.Equal(firstId, Constants.Opponent_Gang_ID);
		// The opponent loaded for the fight carries the first gang's slot items, in the same
		// order.
		Assert.Equal(firstSlots.Select(s => s.Itemname), Constants.Opponent_Data.slotsList.Select(s => s.Itemname));
		screen = Game.Do("wait 3");
		// After an online fight the main menu reopens the leaderboard, and back from it returns to
		// the fighters list.
		Assert.Contains("text UserPosition: Your Rank: ", screen);
		Assert.Contains("text FighterName: " + first, Game.Do("back"));
	}

	[Fact]
	public void NewsListsTheAttackMergesStoredNewsDeletesOnTheServerAndFightsBack()
	{
		string first = RegisterOnline("Gamma");
		string firstDevice = Player.DeviceId, firstPrefs = PlayerPrefs.Path;
		string attacker = RegisterOnline("Delta");
		long attackerId = Constants.CachedServerData_GangBO.GangId;
		AttackFromTheList(first);

		// Restoring the first device's id and preferences path before Restart brings that player
		// back.
		Player.DeviceId = firstDevice;
		PlayerPrefs.Path = firstPrefs;
		// Sixty stored items, two hours old, with ids apart from the server's; after merging in
		// the attack news only 50 are kept.
		List<NewsBO> stored = Enumerable.Range(1, 60).Select(i => new NewsBO { NewsId = 100000 + i, Result = "old news " + i, EventDate = DateTime.Now.AddHours(-2) }).ToList();
		PreferenceManager.SetNewsJSON(ServerConstants.GetJSONFromObjectNoEncryption(stored));
		Game.Restart();
		// Leaving the online list by back here keeps it and the leaderboard from reopening after
		// the fight below.
		Game.Do("tap FightOnlineButton", "back");
		string screen = ShowNews();
		Assert.Contains("text NewsMessage: " + attacker + " attacked", screen);
		Assert.Contains("text NewsTime: just now", screen);
		List<NewsBO> kept = ServerConstants.GetValueFromJSON<List<NewsBO>>(PreferenceManager.GetNewsJSON());
		Assert.Equal(50, kept.Count);
		// Index 1 is already a stored item, shown as two hours old.
		Assert.Equal("2h", kept[1].EventBefore);
		Assert.Equal(50, Player.Objects.Count(g => g.name.StartsWith("NewsRow") && g.activeInHierarchy));

		List<NewsBO> left = null;
		// Once the news has been shown, the server returns an empty list for this gang.
		ServerCallHandler.GetNewsList(UnityEngine.Object.FindObjectOfType<GangWarSlotsUIRoot>(), 0, (code, message, list) => left = list);
		Player.RunUntil(() => left != null, 5);
		Assert.Empty(left);

		// Fight back is tapped on the row whose message starts with the attacker's name.
		Assert.True(Player.Objects.First(g => g.name == "NewsMessage" && g.GetComponent<TextMesh>().text.StartsWith(attacker)).transform.parent.Find("FightBackButton").GetComponent<tk2dUIItem>().Tap());
		Game.Do("wait 2", "tap FightButton");
		Assert.True(Game.WaitFor("SlotsGameplay"));
		Assert.Equal(attackerId, Constants.Opponent_Gang_ID);
		// The online list was left by back before this fight, so neither it nor the leaderboard reopens
		Game.FightUntilOver();
		Game.Do("tap ContinueButton");
		Assert.True(Game.WaitFor("MainMenu"));
		Assert.DoesNotContain("UserPosition", Game.Do("wait 3"));
	}

	[Fact]
	public void StoreTutorialFollowsTheFirstWinThroughBuyAndEquip()
	{
		// A new player, not past the tutorials, so PlayButton starts the tutorial fight.
		Game.Start();
		Game.PlayTutorialFight();
		Game.Do("tap ContinueButton");
		Game.WaitFor("MainMenu");
		Assert.Contains("text TutorialMessage: Open the STORE to arm your gang", Game.Do("wait 3"));
		Assert.Contains("text TutorialMessage: Buy the Chainsaw", Game.Do("tap PlayButton"));
		string screen = Game.Do("tap Item2");
		Assert.Contains("text CashText: 140", screen);
		Assert.Contains("text TutorialMessage: Tap a slot to equip it", screen);
		// Equipping into slot 1 ends the store tutorial, and the stored flag keeps it from showing
		// after a restart.
		Assert.DoesNotContain("TutorialMessage", Game.Do("tap 1"));
		Assert.True(PreferenceManager.getStoreTutorialShown());
		Assert.DoesNotContain("TutorialMessage", Game.Restart());
	}

	[Fact]
	public void CoinStoreUnpaidChangesNothingAndPaidCreditsTheCoins()
	{
		Game.Start();
		Game.Do("tap InAppButton");
		string screen = Game.Do("tap BuyCoins2");
		// An unpaid purchase is logged as cancelled and cash stays at 200.
		Assert.Contains("InApp not paid: Purchase cancelled: coins_275", screen);
		Assert.Contains("text CashText: 200", screen);
		Billing.SetPaidForTests(true);
		try
		{
			// Once paid, the 275 coins are credited: 200 + 275 = 475.
			Assert.Contains("text CashText: 475", Game.Do("tap BuyCoins2"));
		}
		finally
		{
			Billing.SetPaidForTests(false);
		}
		Assert.Contains("text CashText: 475", Game.Restart());
	}
}
