/*
 * Drives the game from its first scene to the main menu against a server running in its own
 * process, then checks the text dumps that Game.Start, Game.Do and Game.Restart return, along with
 * the game's static state. Each test begins on a new device id and its own preferences file, while
 * Restart keeps both, so a check after it shows what persisted. Assertions match substrings of
 * dump lines such as "text Name: value" and "sprite Name: sprite".
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start and the main menu, through the game's own scenes and the server stand-in.</summary>
public class MainMenuTests
{
	[Fact]
	public void StartLogsInByDeviceAndShowsTheGangOnTheMainMenu()
	{
		string screen = Game.Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("text CashText: 200", screen);
		Assert.Contains("text LevelText: Level: 1", screen);
		// The trailing newline ends the match at the sprite name, so a longer name that only
		// starts with health_bar would fail.
		Assert.Contains("sprite HealthBar: health_bar\n", screen);
		Assert.Contains("sprite StaminaBar: stamina_bar\n", screen);
		Assert.Contains("text Price_Character_01: Selected", screen);
		Assert.Equal(1f, HealthManager.HealthPercentage);
		Assert.Empty(Player.Errors);
		// Past the level table, as in it, xp at a level's bound is on the next level
		int xp, xpLimit, xpMinLimit;
		Constants.CachedServerData_GangBO.experiencePoints = 5835;
		// getXP_LEVEL fills the level's lower and upper xp bounds through its out parameters, and
		// the overload without them returns only the level.
		Assert.Equal(100, PreferenceManager.getXP_LEVEL(out xp, out xpLimit, out xpMinLimit));
		Assert.Equal(new[] { 5835, 6040 }, new[] { xpMinLimit, xpLimit });
		Constants.CachedServerData_GangBO.experiencePoints = 6040;
		Assert.Equal(101, PreferenceManager.getXP_LEVEL());
	}

	[Fact]
	public void CharacterBoughtIsSelectedAndStaysOwned()
	{
		Game.Start();
		// Buying character 2 takes 150 of the starting 200 coins and selects it at once, which
		// moves character 1 to Purchased.
		string screen = Game.Do("tap Buy_Character_02");
		Assert.Contains("text CashText: 50", screen);
		Assert.Contains("text Price_Character_02: Selected", screen);
		Assert.Contains("text Price_Character_01: Purchased", screen);
		screen = Game.Do("tap Select_Character_01");
		Assert.Contains("text Price_Character_01: Selected", screen);
		// Both the re-selection of character 1 and the ownership of character 2 survive a restart
		// on the same device.
		screen = Game.Restart();
		Assert.Contains("text Price_Character_02: Purchased", screen);
		Assert.Contains("text Price_Character_01: Selected", screen);
		// With 50 coins left, cash stays as it is and the coin store's Coins1 label appears, as it
		// does after tapping InAppButton.
		Assert.Contains("text CashText: 50", Game.Do("tap Buy_Character_04"));
		Assert.Contains("text Coins1: 50", GameHost.Screen());
	}

	[Fact]
	public void StoreBrowsesBuysAndEquips()
	{
		// Both tutorials are marked shown, so PlayButton opens the store directly.
		Game.StartPastTutorials();
		string screen = Game.Do("tap PlayButton");
		Assert.Contains("text StoreMessage: Select an item to Purchase or Equip", screen);
		Assert.Contains("sprite ItemSprite1: attack_4", screen);
		// Paging right and back left returns to the first attack page, where attack_6 sits in the
		// third place.
		Assert.Contains("sprite ItemSprite3: attack_6", Game.Do("tap RightArrow", "tap LeftArrow"));
		Assert.Contains("sprite ItemSprite1: defense_1", Game.Do("tap DefenceTypeButton"));
		Game.Do("tap AttackTypeButton");
		// Item 2 costs 60 coins (200 to 140), and after buying it the store asks for a slot.
		screen = Game.Do("tap Item2");
		Assert.Contains("text CashText: 140", screen);
		Assert.Contains("text Cost2: Purchased", screen);
		Assert.Contains("text StoreMessage: Select a slot to place item", screen);
		// An equipped item goes to no slot, and leaves none to pick
		Assert.Contains("text StoreMessage: Item already Equipped", Game.Do("tap Item1"));
		Assert.Contains("nothing to tap: 1", Game.Do("tap 1"));
		// Picking the bought item again and then slot 2 equips it there.
		Assert.Contains("sprite SlotItem2: attack_5", Game.Do("tap Item2", "tap 2"));
		// Slot 1 keeps attack_1, so the equip changed only slot 2 in the cached slot data.
		Assert.Equal("attack_1", Constants.CachedServerData_Slots.First(s => s.slot == 1).Itemname);
		Assert.Equal("attack_5", Constants.CachedServerData_Slots.First(s => s.slot == 2).Itemname);
		// This sequence ends with the coin store open.
		Assert.Contains("text Coins1: 50", Game.Do("tap Item3", "tap RightArrow", "tap Item1"));
		Game.Restart();
		// After a restart the item count still shows one attack_5, so the purchase is stored.
		Assert.Equal(1, Constants.GetItemInfo("attack_5").count);
	}

	[Fact]
	public void RefillsForCoinsAndOverTime()
	{
		Game.StartPastTutorials();
		StaminaManager.SetStaminaValues(5);
		// At 5 stamina the next point is 30 seconds away; the range allows for frame time.
		Assert.InRange(StaminaManager.TimeTillNextStamina, 29.9f, 30.1f);
		// With stamina this low, FightButton shows the stamina message instead of starting a
		// fight.
		string screen = Game.Do("tap PlayButton", "tap FightButton");
		Assert.Contains("text StaminaMessage: Your stamina will increase in", screen);
		screen = Game.Do("tap RefillStaminaButton");
		// The stamina refill costs 10 coins (200 to 190); the health refill below costs 3 (190 to
		// 187).
		Assert.Contains("text CashText: 190", screen);
		Assert.Equal(1f, StaminaManager.StaminaPercentage);
		HealthManager.SetHealthValues(2);
		Assert.Contains("text HealthMessage: Your health will increase in", Game.Do("tap FightButton"));
		Assert.Contains("text CashText: 187", Game.Do("tap RefillHealthButton"));
		HealthManager.SetHealthValues(30);
		// At health 30 a suggestion replaces the health message, and it is cancelled so later taps
		// reach the menu.
		Assert.Contains("text SuggestionMessage: Your health will fill in", Game.Do("tap FightButton"));
		Game.Do("tap SuggestionCancelButton");
		StaminaManager.SetStaminaValues(99);
		// The log is cleared first, so the Sync line can only come from the last stamina point
		// added during this wait.
		Player.Log.Clear();
		Game.Do("wait 8");
		Assert.Equal(1f, StaminaManager.StaminaPercentage);
		Assert.Contains("Sync: Success", string.Join("\n", Player.Log));
		// Once the stamina animation is over, the bar follows the stamina again
		Object.FindObjectOfType<GenericMenus.GM_UITopBarController>().AnimateStamina(delegate { });
		Game.Do("wait 3");
		StaminaManager.SetStaminaValues(50);
		// One frame lets the bar pick up the new value: 50 stamina gives a scale of about 0.5.
		Player.Frame();
		Assert.InRange(Game.Find("StaminaBar").transform.localScale.x, 0.49f, 0.51f);
	}

	[Fact]
	public void LeaderboardShowsTheRanksAndHidesOnBack()
	{
		Game.StartPastTutorials();
		string screen = Game.Do("tap LeaderboardButton");
		Assert.Contains("text Rank1: 1. ", screen);
		Assert.Contains("text UserPosition: Your Rank: ", screen);
		Assert.Contains("AdManager: content request for placement gangwars_leaderboard_promo", screen);
		Assert.DoesNotContain("text UserPosition", Game.Do("back"));
		// Opened while it loads, the leaderboard's loading screen goes when the load fails too
		ServerConstants.SERVER_URL = "http://127.0.0.1:" + (Game.Port + 2) + "/";
		// No server runs on that port, so this load fails while the tap below opens the
		// leaderboard.
		Object.FindObjectOfType<GangWarSlotsUIRoot>().SendMessage("LoadLeaderboard");
		Assert.True(Game.Find("LeaderboardButton").GetComponent<tk2dUIItem>().Tap());
		Assert.DoesNotContain("LoadingText", Game.Do("wait 2"));
	}

	[Fact]
	public void BackKeyWalksTheBackStackThenQuits()
	{
		Game.StartPastTutorials();
		Assert.Contains("text StoreMessage", Game.Do("tap PlayButton"));
		Assert.Contains("text Coins1: 50", Game.Do("tap InAppButton"));
		// Back closes the coin store onto the store, the next back leaves the store, and only a
		// back on the main menu quits.
		string screen = Game.Do("back");
		Assert.DoesNotContain("text Coins1", screen);
		Assert.Contains("text StoreMessage", screen);
		Assert.DoesNotContain("text StoreMessage", Game.Do("back"));
		Assert.False(Player.HasQuit);
		Game.Do("back");
		Assert.True(Player.HasQuit);
	}

	[Fact]
	public void ErrorScreenWhileTheServerIsDownThenRetryLogsIn()
	{
		// No server listens on this port yet, so login fails and the splash scene shows Retry.
		int port = Game.Port + 1;
		string url = "http://127.0.0.1:" + port + "/";
		Game.Start(url: url);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Assert.Contains("text RetryLabel: Retry", GameHost.Screen());
		// The server runs only inside this block; disposing it kills the process.
		using (new GameServerProcess(port))
		{
			Game.Find("RetryButton").GetComponent<tk2dUIItem>().Tap();
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "LoadingScene", 10));
			// One more frame lets the loading text be set before it is read.
			Player.Frame();
			Assert.StartsWith("Loading", Game.TextOf("LoadingText"));
			Assert.True(Game.WaitFor("MainMenu"));
		}
	}

	[Fact]
	public void PushRegistersAndSetsRemindersOnPauseAndQuit()
	{
		Game.StartPastTutorials();
		Assert.Contains("com.velmevo.PushManager.MainActivity.InitGCM()", Player.JavaCalls);
		Assert.Contains("com.velmevo.PushManager.MainActivity.GCMRegisterSuccessfull()", Player.JavaCalls);
		// Cleared so the call made on pause is the last one recorded.
		Player.JavaCalls.Clear();
		Game.Do("pause");
		Assert.StartsWith("com.velmevo.PushManager.MainActivity.appExit(", Player.JavaCalls.Last());
		Game.Do("wait 25", "resume");
		// Resuming records the call that stops the service.
		Assert.Equal("com.velmevo.PushManager.MainActivity.StopService()", Player.JavaCalls.Last());
		Game.Do("quit");
		Assert.StartsWith("com.velmevo.PushManager.MainActivity.appExit(", Player.JavaCalls.Last());
	}

	[Fact]
	public void AdsAndInstallTrackingAtLaunchStoreAndResume()
	{
		Game.StartPastTutorials();
		string log = string.Join("\n", Player.Log);
		Assert.Contains("content request for placement game_launch", log);
		Assert.Contains("com.tapstream.sdk.Tapstream.create(YOUR_TAPSTREAM_ACCOUNT_NAME, YOUR_TAPSTREAM_SDK_SECRET)", Player.JavaCalls);
		Assert.Contains("placement store_open", Game.Do("tap PlayButton"));
		// The game_resume placement shows up in the output of these pause and resume cycles.
		Assert.Contains("placement game_resume", Game.Do("wait 25", "pause", "resume", "pause", "resume"));
	}
}
