using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules fights rest on: patterns, the attack inventory, health and defense, energy-gated buttons.</summary>
public class FightRulesTests
{
	/// <summary>
	/// One line of the 3x5 result, in short names (a attack_1, b attack_2, e energy_1, h health_1,
	/// w wildcard_1, x wildcard_2); the other rows hold no run. Expected: the item, the run's
	/// length and its first reel, or no item when nothing scores.
	/// </summary>
	[Theory]
	[InlineData(1, "a a a h e", "a", 3, 0)]
	[InlineData(2, "h e a a a", "a", 3, 2)]
	[InlineData(3, "h a a a e", "a", 3, 1)]
	[InlineData(1, "b b b b b", "b", 5, 0)]
	[InlineData(2, "h b b b b", "b", 4, 1)]
	[InlineData(3, "a w a h e", "a", 3, 0)]
	[InlineData(1, "w x e h a", "e", 3, 0)]
	[InlineData(2, "a w h h h", "h", 4, 1)]
	[InlineData(3, "a a w e e", "a", 3, 0)]
	[InlineData(1, "w w w w b", "b", 5, 0)]
	[InlineData(2, "a h a h a", null, 0, 0)]
	[InlineData(3, "a a h h e", null, 0, 0)]
	[InlineData(1, "w x w x w", null, 0, 0)]
	public void PatternsScoreTheLongestRunAnywhereOnTheLineWithWildcards(int line, string cells, string item, int length, int start)
	{
		Func<string, string> id = c => c == "a" ? "attack_1" : c == "b" ? "attack_2" : c == "e" ? "energy_1" : c == "h" ? "health_1" : c == "w" ? "wildcard_1" : "wildcard_2";
		string[] filler = { "attack_3", "defense_1", "energy_2", "health_1", "attack_4" };
		string[,] result = new string[3, 5];
		string[] row = cells.Split(' ');
		for (int r = 0; r < 3; r++)
			for (int reel = 0; reel < 5; reel++)
				result[r, reel] = r == line - 1 ? id(row[reel]) : filler[(reel + r) % 5];
		MatchFoundDO match;
		int pattern = Patterns.checkRules(line, result, out match);
		if (item == null)
		{
			Assert.Equal(GPC.NO_PATTERN_FOUND, pattern);
			Assert.Null(match);
			return;
		}
		Assert.Equal(id(item), match.ItemId);
		Assert.Equal(length, match.Count);
		Assert.Equal(Enumerable.Range(start, length).Select(reel => new[] { line - 1, reel }), Patterns.Pat5[pattern]);
	}

	/// <summary>
	/// The player's inventory in a fight holds three kinds of item: a fourth is dropped until a
	/// kind runs out; a kind held stacks by its payline quantity. Each shows on an item button
	/// with its count; using one counts it down, and the last one frees its button.
	/// </summary>
	[Fact]
	public void InventoryHoldsThreeKindsStacksByQuantityAndFreesAButtonWhenUsedUp()
	{
		Fight.StartPastTutorials();
		Fight.Begin();
		EnergyBarHandler bar = Fight.Me.energyBarHandler;
		HPBarScript foe = Fight.Foe.playerHpBar;
		Func<string, SlotItemDO> item = ItemManager.Instance.getItem;
		bar.processAttackData(item("attack_4"), 4);
		Assert.Equal("2 Grenade", Fight.Me.txtResult.text);
		bar.processAttackData(item("attack_2"), 5);
		bar.processAttackData(item("attack_6"), 3);
		bar.processAttackData(item("attack_5"), 3);
		bar.processAttackData(item("attack_2"), 3);
		bar.processAttackData(item("attack_4"), 5);
		Assert.Equal(new[] { "attack_4", "attack_2", "attack_6" }, bar.btnAttackItems.Select(b => b.SlotItem.itemId));
		Assert.Equal(new[] { "5", "2", "1" }, bar.btnAttackItems.Select(b => b.txtCount.text));
		Assert.All(bar.btnAttackItems, b => Assert.True(b.gameObject.activeSelf));
		Assert.All(bar.btnAttackItems, b => Assert.Equal(b.SlotItem.energyConsumed / 30 * 423, b.transform.localPosition.x));

		bar.fillDebug();
		bar.setButtonsVisibility();
		Game.Do("tap ItemButton3", "wait 2");
		Assert.Equal(35 - 15, foe.Health);
		Assert.False(bar.btnAttackItems[2].gameObject.activeSelf);
		bar.processAttackData(item("attack_5"), 3);
		Assert.True(bar.btnAttackItems[2].gameObject.activeSelf);
		Assert.Equal("attack_5", bar.btnAttackItems[2].SlotItem.itemId);
		Assert.Equal("1", bar.btnAttackItems[2].txtCount.text);

		bar.setButtonsVisibility();
		Game.Do("tap ItemButton1", "wait 2");
		Assert.Equal(35 - 15 - 12, foe.Health);
		Assert.Equal("4", bar.btnAttackItems[0].txtCount.text);
		Assert.True(bar.btnAttackItems[0].gameObject.activeSelf);
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// The opponent's health bar in a fight: defense takes damage first, health fills only to its
	/// maximum, and the kill is raised once, ending the fight in a win; nothing changes after it.
	/// </summary>
	[Fact]
	public void DefenseTakesDamageBeforeHealthAndTheKillIsRaisedOnce()
	{
		Fight.StartPastTutorials();
		Fight.Begin();
		HPBarScript foe = Fight.Foe.playerHpBar;
		foe.addDefenseValue(10);
		Assert.Equal("10", Game.TextOf("OpponentDefenseText"));
		foe.deductHp(4);
		Assert.Equal(35f, foe.Health);
		Assert.Equal(6f, foe.Defense);
		foe.deductHp(10);
		Assert.Equal(31f, foe.Health);
		Assert.Equal(0f, foe.Defense);
		Assert.Equal("31/35", Game.TextOf("OpponentHPText"));
		Assert.Equal("0", Game.TextOf("OpponentDefenseText"));
		foe.fillHp(10);
		Assert.Equal(35f, foe.Health);

		int kills = 0;
		Action<GPC.User> onKilled = user => { kills++; Assert.Equal(GPC.User.Opponent, user); };
		HPBarScript.OnKilled += onKilled;
		try
		{
			foe.deductHp(50);
			foe.deductHp(5);
			foe.fillHp(10);
			foe.addDefenseValue(10);
		}
		finally
		{
			HPBarScript.OnKilled -= onKilled;
		}
		Assert.Equal(1, kills);
		Assert.Equal(0f, foe.Health);
		Assert.Equal(0f, foe.Defense);
		Assert.True(GPC.isGameOver);
		Assert.False(Fight.Me.energyBarHandler.btnPunch.collider.enabled);
		Assert.Contains("sprite WinPanel: win", Game.Do("wait 5"));
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// The player's attack buttons: off while the reels spin; when the turn is back, punch and kick
	/// need 2 energy and each item button its item's energy; a button that is off does nothing.
	/// </summary>
	[Fact]
	public void AttackButtonsAreUsableOnlyWhenTheEnergyCoversThem()
	{
		Fight.StartPastTutorials();
		Fight.Begin();
		SpinnerScript me = Fight.Me;
		EnergyBarHandler bar = me.energyBarHandler;
		Assert.False(bar.btnPunch.UiItem.Tap());
		Assert.False(bar.btnKick.UiItem.Tap());
		bool sawUsable = false;
		for (int turn = 0; turn < 12 && !GPC.isGameOver; turn++)
		{
			Game.Find("SpinButton").GetComponent<tk2dUIItem>().Tap();
			Assert.False(bar.btnPunch.collider.enabled || bar.btnKick.collider.enabled || bar.btnAttackItems.Any(Fight.Usable));
			Assert.True(Player.RunUntil(() => Game.Find("SpinButton").collider.enabled || GPC.isGameOver, 15));
			if (GPC.isGameOver) break;
			float energy = Fight.Energy(me);
			Assert.Equal(energy >= 2, bar.btnPunch.collider.enabled);
			Assert.Equal(energy >= 2, bar.btnKick.collider.enabled);
			foreach (eButtonScript b in bar.btnAttackItems.Where(b => b.gameObject.activeSelf))
			{
				Assert.Equal(energy >= b.SlotItem.energyConsumed, b.collider.enabled);
				if (!b.collider.enabled)
				{
					string count = b.txtCount.text;
					Assert.False(b.UiItem.Tap());
					Assert.Equal(count, b.txtCount.text);
					Assert.Equal(energy, Fight.Energy(me));
				}
			}
			sawUsable |= bar.btnPunch.collider.enabled;
		}
		Assert.True(sawUsable);
		Assert.Empty(Player.Errors);
	}
}
