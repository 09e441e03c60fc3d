using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Fights in the SlotsGameplay scene, shared by FightTests and FightRulesTests.</summary>
static class Fight
{
	/// <summary>A player past both tutorials; fullBot as for a gang with two wins, whose opponent plays in full.</summary>
	public static void StartPastTutorials(bool fullBot = false)
	{
		Game.StartPastTutorials();
		PreferenceManager.is2ndWin = fullBot;
	}

	/// <summary>From the main menu: the store's fight button, then the fight once its countdown is over.</summary>
	public static void Begin()
	{
		Game.Do("tap PlayButton", "tap FightButton");
		Assert.True(Game.WaitFor("SlotsGameplay"));
		Game.Do("wait 3");
	}

	public static SpinnerScript Me { get { return Game.Find("PlayerSpinner").GetComponent<SpinnerScript>(); } }
	public static SpinnerScript Foe { get { return Game.Find("OpponentSpinner").GetComponent<SpinnerScript>(); } }

	/// <summary>
	/// Taps spin and runs until the turn is back with the player or the fight is over; eachFrame
	/// sees every frame. The turn comes back after the opponent's move, while the player's last
	/// automatic attack may still be on its way, so this runs a second more for it to land.
	/// </summary>
	public static void Turn(Action eachFrame = null)
	{
		Collider spin = Game.Find("SpinButton").collider;
		Assert.True(Game.Find("SpinButton").GetComponent<tk2dUIItem>().Tap());
		Assert.True(Player.RunUntil(() => { if (eachFrame != null) eachFrame(); return spin.enabled || GPC.isGameOver; }, 15));
		Player.Run(1f);
	}

	public static float Energy(SpinnerScript side) { return side.energyBarHandler.energyBarUI.Energy; }

	/// <summary>The active item buttons by item id, with their counts.</summary>
	public static Dictionary<string, int> Items(SpinnerScript side)
	{
		return side.energyBarHandler.btnAttackItems.Where(b => b.gameObject.activeSelf).ToDictionary(b => b.SlotItem.itemId, b => int.Parse(b.txtCount.text));
	}

	public static bool Usable(eButtonScript button) { return button.gameObject.activeSelf && button.collider.enabled; }
}

/// <summary>Play, spin, attacks, the opponent's moves, the end of a fight and the gameplay tutorial.</summary>
public class FightTests : IDisposable
{
	/// <summary>
	/// The tutorial's step counter is static, and the game never sets it back, as it starts at 0
	/// in a new app process; these tests share one process, so each starts and ends with it at 0.
	/// </summary>
	public FightTests() { GPC.TUTORIAL_STEP_NUMBER = 0; }
	public void Dispose() { GPC.TUTORIAL_STEP_NUMBER = 0; }

	[Fact]
	public void PlaySavesTheSlotsStartsTheMissionAnimatesStaminaAndLoadsTheFight()
	{
		Fight.StartPastTutorials();
		Game.Do("tap PlayButton");
		Player.Log.Clear();
		Transform bar = Game.Find("StaminaBar").transform;
		Assert.True(Game.Find("FightButton").GetComponent<tk2dUIItem>().Tap());
		Assert.True(Player.RunUntil(() => Game.Find("InvisibleScreenBlocker") != null, 5));
		string log = string.Join("\n", Player.Log);
		Assert.Contains("Equip Success: 8 slots saved", log);
		Assert.Contains("Start Success: Fight started", log);
		Assert.True(log.IndexOf("Equip Success") < log.IndexOf("Start Success"));
		Assert.InRange(StaminaManager.StaminaValue, 89.9f, 90.5f);
		float before = bar.localScale.x;
		Player.Run(1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Game.Find("InvisibleScreenBlocker"));
		Assert.InRange(bar.localScale.x, before - 0.09f, before - 0.02f);
		Assert.True(Game.WaitFor("LoadingScene", 3));
		Assert.InRange(bar.localScale.x, before - 0.101f, before - 0.095f);
		Player.Frame();
		Assert.StartsWith("Loading", Game.TextOf("LoadingText"));
		Assert.True(Game.WaitFor("SlotsGameplay"));

		Assert.NotNull(GameObject.FindGameObjectWithTag(GPC.T_GAMEPLAY));
		Assert.Equal(-1, Constants.Opponent_Gang_ID);
		string[] mine = Constants.CachedServerData_Slots.Select(s => s.Itemname).Concat(new[] { "wildcard_1", "wildcard_2" }).ToArray();
		string[] bots = GPC.DUMMY_LIST.Concat(new[] { "wildcard_1", "wildcard_2" }).ToArray();
		foreach (var side in new[] { Tuple.Create(Fight.Me, mine, Constants.SelectedCharacter), Tuple.Create(Fight.Foe, bots, "Character_01") })
		{
			SpinnerScript spinner = side.Item1;
			Assert.Equal(new[] { "Reel1", "Reel2", "Reel3", "Reel4", "Reel5" }, spinner.reels.Select(r => r.name));
			foreach (ReelScript reel in spinner.reels)
			{
				Transform[] shown = reel.itemParent.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderByDescending(t => t.localPosition.y).ToArray();
				Assert.Equal(new[] { 0f, -60f, -120f }, shown.Select(t => t.localPosition.y));
				Assert.All(shown, t => Assert.Contains(t.name, side.Item2));
			}
			Assert.Equal(side.Item3, spinner.character.CurrentCharacter.name);
			Assert.True(spinner.character.CurrentCharacter.activeInHierarchy);
			Assert.Equal("35/35", spinner.playerHpBar.txtVal.text);
			Assert.Equal("0/30", spinner.energyBarHandler.energyBarUI.txtVal.text);
		}
		Assert.False(Fight.Me.energyBarHandler.btnPunch.collider.enabled);
		Assert.True(Game.Find("SpinButton").collider.enabled);
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// Each spin: both spinners' reels stop showing three items each, and every line that
	/// Patterns finds on the player's result is drawn through its cells, and its item applied.
	/// </summary>
	[Fact]
	public void SpinShowsBothReelsDrawsEachScoredLineAndAppliesIt()
	{
		Fight.StartPastTutorials();
		Fight.Begin();
		SpinnerScript me = Fight.Me;
		LineRenderer[] lines = me.lineHandler.lines;
		// With nothing listening for the spins' end, the spinner still scores its lines
		SlotsGameplayScript gameplay = UnityEngine.Object.FindObjectOfType<SlotsGameplayScript>();
		gameplay.enabled = false;
		bool scored = false;
		for (int spin = 0; spin < 15 && !scored; spin++)
		{
			me.spin();
			Player.RunUntil(() => scored |= lines.Any(l => l.gameObject.activeSelf), 3);
			MatchFoundDO match;
			Assert.Equal(scored, Enumerable.Range(1, 3).Any(line => Patterns.checkRules(line, me.Result, out match) != GPC.NO_PATTERN_FOUND));
		}
		Assert.True(scored);
		gameplay.enabled = true;
		Player.Run(1f);
		double lastReel = -1;
		Action<int, GameObject[], bool, GPC.User> onStop = (id, sprites, isLast, user) => { if (isLast && user == GPC.User.Local) lastReel = Time.time; };
		ReelScript.OnReelSpinEnd += onStop;
		int drawn = 0;
		try
		{
			for (int spin = 0; spin < 15 && drawn == 0 && !GPC.isGameOver; spin++)
			{
				float energy = Fight.Energy(me), health = me.playerHpBar.Health, defense = me.playerHpBar.Defense;
				Dictionary<string, int> items = Fight.Items(me);
				string text = me.txtResult.text;
				Vector3[][] seen = new Vector3[3][];
				bool checkedState = false;
				lastReel = -1;
				Fight.Turn(() =>
				{
					for (int l = 0; l < 3; l++)
						if (lines[l].gameObject.activeSelf && seen[l] == null) seen[l] = (Vector3[])lines[l].positions.Clone();
					if (lastReel < 0 || checkedState || Time.time < lastReel + 0.5f) return;
					checkedState = true;
					if (GPC.isGameOver) return;
					// What the three lines should have applied, in order, before the opponent moves
					for (int line = 1; line <= 3; line++)
					{
						MatchFoundDO match;
						if (Patterns.checkRules(line, me.Result, out match) == GPC.NO_PATTERN_FOUND) continue;
						SlotItemDO item = ItemManager.Instance.getItem(match.ItemId);
						float value = item.attackType == GPC.AttackItemType.Quantity ? 0 : item.getUsageValue(match.Count);
						switch (item.type)
						{
							case GPC.ItemType.energy: energy = Mathf.Min(30, energy + value); text = value + " Energy "; break;
							case GPC.ItemType.health: health = Mathf.Min(35, health + value); text = (int)value + " Health"; break;
							case GPC.ItemType.defense: defense += value; text = (int)value + " Defense"; break;
							case GPC.ItemType.attack:
								if (item.attackType == GPC.AttackItemType.Automatic) { energy -= item.energyConsumed; break; }
								int add = item.attackType == GPC.AttackItemType.Quantity ? (int)item.getItemQuantity(match.Count) : 1;
								items[item.itemId] = (items.ContainsKey(item.itemId) ? items[item.itemId] : 0) + add;
								text = item.attackType == GPC.AttackItemType.Quantity ? add + " " + item.optionalName : "";
								break;
						}
					}
					Assert.Equal(energy + "/30", me.energyBarHandler.energyBarUI.txtVal.text);
					Assert.Equal(health, me.playerHpBar.Health);
					Assert.Equal(defense, me.playerHpBar.Defense);
					Assert.Equal(items, Fight.Items(me));
					Assert.Equal(text, me.txtResult.text);
				});
				if (GPC.isGameOver) break;
				Assert.True(checkedState);
				foreach (SpinnerScript side in new[] { me, Fight.Foe })
					for (int reel = 0; reel < 5; reel++)
					{
						Transform holder = side.reels[reel].itemParent.transform;
						Assert.Equal(3, holder.Cast<Transform>().Count(t => t.gameObject.activeSelf));
						for (int row = 0; row < 3; row++)
						{
							GameObject cell = side.ResultSprites[row, reel];
							Assert.True(cell.activeSelf);
							Assert.Same(holder, cell.transform.parent);
							Assert.Equal(side.Result[row, reel], cell.name);
							Assert.InRange(cell.transform.localPosition.y, -60f * row - 0.01f, -60f * row + 0.01f);
						}
					}
				for (int line = 1; line <= 3; line++)
				{
					MatchFoundDO match;
					int pattern = Patterns.checkRules(line, me.Result, out match);
					Assert.Equal(pattern != GPC.NO_PATTERN_FOUND, seen[line - 1] != null);
					Assert.False(lines[line - 1].gameObject.activeSelf);
					if (pattern == GPC.NO_PATTERN_FOUND) continue;
					drawn++;
					int[][] cells = Patterns.Pat5[pattern];
					Assert.Equal(cells.Length, seen[line - 1].Length);
					for (int i = 0; i < cells.Length; i++)
						Assert.True(Vector3.Distance(me.ResultSprites[cells[i][0], cells[i][1]].transform.position, seen[line - 1][i]) < 0.001f,
							"line " + line + " point " + i + " is not on its cell");
				}
			}
		}
		finally
		{
			ReelScript.OnReelSpinEnd -= onStop;
		}
		Assert.True(drawn > 0);
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// Punch, kick and an item button, each when its energy is there: each costs its energy, hits
	/// the opponent for its damage, counts the item down and leaves the buttons off until the next
	/// spin. A fight that ends first is followed by another; the first death shows the result.
	/// </summary>
	[Fact]
	public void AttacksCostEnergyDamageTheOpponentUseTheInventoryAndDeathEndsTheFight()
	{
		Fight.StartPastTutorials();
		HashSet<string> done = new HashSet<string>();
		for (int fight = 0; fight < 3 && done.Count < 3; fight++)
		{
			Fight.Begin();
			SpinnerScript me = Fight.Me, foe = Fight.Foe;
			EnergyBarHandler buttons = me.energyBarHandler;
			for (int turn = 0; turn < 30 && done.Count < 3 && !GPC.isGameOver; turn++)
			{
				Fight.Turn();
				if (GPC.isGameOver) break;
				eButtonScript item = buttons.btnAttackItems.FirstOrDefault(Fight.Usable);
				eButtonScript button = !done.Contains("item") && item != null ? item
					: !done.Contains("kick") && Fight.Usable(buttons.btnKick) ? buttons.btnKick
					: !done.Contains("punch") && Fight.Usable(buttons.btnPunch) ? buttons.btnPunch : null;
				if (button == null) continue;
				float energy = Fight.Energy(me), hp = foe.playerHpBar.Health;
				Assert.Equal(0f, foe.playerHpBar.Defense);
				SlotItemDO slot = button.SlotItem;
				int count = button == item ? int.Parse(item.txtCount.text) : 0;
				Assert.True(button.UiItem.Tap());
				Assert.False(buttons.btnPunch.collider.enabled || buttons.btnKick.collider.enabled || buttons.btnAttackItems.Any(Fight.Usable));
				Player.Run(2f);
				float damage = hp - foe.playerHpBar.Health;
				if (button == item)
				{
					done.Add("item");
					Assert.Equal(energy - slot.energyConsumed, Fight.Energy(me));
					Assert.Contains(damage, slot.usageValue.Select(v => Mathf.Min(v, hp)));
					Assert.Equal(count > 1, item.gameObject.activeSelf);
					if (count > 1) Assert.Equal((count - 1).ToString(), item.txtCount.text);
				}
				else
				{
					done.Add(button == buttons.btnKick ? "kick" : "punch");
					Assert.Equal(energy - 2, Fight.Energy(me));
					Assert.Equal(Mathf.Min(hp, button == buttons.btnKick ? me.Character.KickDamage : me.Character.PunchDamage), damage);
				}
				Assert.Equal(Mathf.CeilToInt(foe.playerHpBar.Health) + "/35", foe.playerHpBar.txtVal.text);
			}
			string screen = Game.FightUntilOver();
			bool won = foe.playerHpBar.Health <= 0;
			Assert.Contains(won ? "text OpponentHPText: 0/35" : "text HPText: 0/35", screen);
			Assert.Contains(won ? "sprite WinPanel: win" : "sprite LossPanel: loss", screen);
			Assert.False(Game.Find("SpinButton").collider.enabled);
			Game.Do("tap ContinueButton");
			Assert.True(Game.WaitFor("MainMenu"));
		}
		Assert.Equal(3, done.Count);
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// The opponent in full (a gang with two wins): after each spin it makes one move or passes,
	/// only what its energy covers, paying that move's energy. Random and greedy log their pick;
	/// intelligent, silent, takes the highest move unless an item it holds costs too much. Each
	/// attack hurts the player. The player's own automatic attacks may end a fight before the
	/// opponent attacks; then another fight follows.
	/// </summary>
	[Fact]
	public void OpponentMovesOnlyWhatItsEnergyCoversAndHurtsThePlayer()
	{
		Fight.StartPastTutorials(fullBot: true);
		double lastReel = -1;
		Action<int, GameObject[], bool, GPC.User> onStop = (id, sprites, isLast, user) => { if (isLast && user == GPC.User.Opponent) lastReel = Time.time; };
		ReelScript.OnReelSpinEnd += onStop;
		int attacks = 0;
		try
		{
			for (int fight = 0; fight < 3 && attacks == 0; fight++)
			{
				Fight.Begin();
				SpinnerScript me = Fight.Me, foe = Fight.Foe;
				eButtonScript[] items = foe.energyBarHandler.btnAttackItems;
				for (int turn = 0; turn < 30 && !GPC.isGameOver; turn++)
				{
					float before = float.NaN, after = float.NaN, standing = 0;
					SlotItemDO[] held = null;
					lastReel = -1;
					int logStart = Player.Log.Count;
					// Its lines are applied within 0.4 s of its last reel stopping, its move comes at
					// 0.6 s and lands 0.25 s or more later.
					Fight.Turn(() =>
					{
						if (lastReel < 0) return;
						if (float.IsNaN(before) && Time.time >= lastReel + 0.5f)
						{
							before = Fight.Energy(foe);
							held = items.Select(b => b.gameObject.activeSelf ? b.SlotItem : null).ToArray();
						}
						if (float.IsNaN(after) && Time.time >= lastReel + 0.75f)
						{
							after = Fight.Energy(foe);
							standing = me.playerHpBar.Health + me.playerHpBar.Defense;
						}
					});
					if (GPC.isGameOver) break;
					float paid = before - after;
					string move = Player.Log.Skip(logStart).FirstOrDefault(l => l.StartsWith("Bot ") || l == "D1" || l == "D2" || l == "D3");
					float expected;
					if (move == null)
					{
						// Intelligent: the highest move, none when an item it holds costs more than it has
						int pick = before >= 2 ? 2 : 0;
						for (int i = 0; i < held.Length && pick >= 0; i++)
							if (held[i] != null) pick = before >= held[i].energyConsumed ? 3 + i : -1;
						expected = pick <= 0 ? 0 : pick <= 2 ? 2 : held[pick - 3].energyConsumed;
					}
					else
						expected = move == "Bot No Move" ? 0 : move.StartsWith("D") ? held[move[1] - '1'].energyConsumed : 2;
					Assert.Equal(expected, paid);
					Assert.True(paid <= Mathf.Max(0, before), "the opponent paid " + paid + " with " + before);
					if (paid > 0)
					{
						attacks++;
						Assert.True(me.playerHpBar.Health + me.playerHpBar.Defense < standing, "the opponent's attack did not hurt");
					}
				}
				Game.FightUntilOver();
				Game.Do("tap ContinueButton");
				Assert.True(Game.WaitFor("MainMenu"));
			}
		}
		finally
		{
			ReelScript.OnReelSpinEnd -= onStop;
		}
		Assert.True(attacks > 0);
		// The random strategy can take its last candidate: with punch and kick covered and no item, the kick
		Fight.Begin();
		EnergyBarHandler bot = Fight.Foe.energyBarHandler;
		int movesFrom = Player.Log.Count;
		for (int i = 0; i < 30 && !Player.Log.Skip(movesFrom).Contains("Bot Kick"); i++)
		{
			bot.fillDebug();
			Fight.Me.playerHpBar.fillHp(35);
			bot.SendMessage("botMoveRandom");
			Player.Run(1f);
		}
		Assert.Contains("Bot Kick", Player.Log.Skip(movesFrom));
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// Two won fights: each sends mission complete, which the server counts, and shows the win with
	/// its rewards; the second win raises the level, so the level-up screen follows. Continue goes
	/// back to the main menu through the loading scene, which asks for an interstitial.
	/// </summary>
	[Fact]
	public void EndOfAFightSendsTheWinShowsTheRewardsAndLevelUpAndGoesBackToTheMenu()
	{
		Fight.StartPastTutorials();
		for (int win = 1; win <= 2; win++)
		{
			Fight.Begin();
			Player.Log.Clear();
			string screen = Game.FightUntilOver();
			string log = string.Join("\n", Player.Log);
			Assert.Contains("MC Success: Fight won", log);
			Assert.Contains("sprite WinPanel: win", screen);
			Assert.Contains("text RewardXp: +1 XP", screen);
			Assert.Contains("text RewardCoins: +0", screen);
			Assert.Equal(win, Constants.CachedServerData_GangBO.warwons);
			Assert.Equal(win == 2, screen.Contains("text LevelUpLevel: 2"));
			if (win == 2)
				Assert.DoesNotContain("LevelUpLevel", Game.Do("tap LevelUpOkButton"));
			Assert.True(Game.Find("ContinueButton").GetComponent<tk2dUIItem>().Tap());
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "LoadingScene", 2));
			Assert.True(Constants.isComingFromGameplay);
			Assert.True(Game.WaitFor("MainMenu"));
			Assert.Contains("AdManager: no interstitial loaded", Game.Do("wait 3"));
		}
		Assert.Contains("text LevelText: Level: 2", GameHost.Screen());
		Assert.True(PreferenceManager.is2ndWin);
		Game.Restart();
		Assert.Equal(2, Constants.CachedServerData_GangBO.warwons);
		Assert.Equal(2, Constants.CachedServerData_GangBO.experiencePoints);
		Assert.Empty(Player.Errors);
	}

	/// <summary>
	/// A new player's first fight: the intro, then three spins with fixed reels, each prompting its
	/// attack (punch, kick, the baseball) with its screen and arrow, only that attack allowed; the
	/// opponent punches once; the baseball wins and the tutorial is done.
	/// </summary>
	[Fact]
	public void GameplayTutorialPlaysItsThreeStepsInOrderAndWins()
	{
		Game.Start();
		Game.Do("tap PlayButton");
		Assert.True(Game.WaitFor("SlotsGameplay"));
		EnergyBarHandler buttons = Fight.Me.energyBarHandler;
		string screen = Game.Do("wait 3");
		Assert.Contains("sprite IntroScreen: tutorial_intro", screen);
		Assert.DoesNotContain("IntroCounter", screen);
		screen = Game.Do("tap IntroContinueButton");
		Assert.Contains("text SpinMessage: Let the spinning begin!", screen);
		Assert.Contains("sprite SpinArrow: arrow", screen);
		Assert.DoesNotContain("IntroScreen", screen);

		screen = Game.Do("tap SpinButton", "wait 3");
		Assert.DoesNotContain("SpinArrow", screen);
		Assert.Contains("text EnergyText: 5/30", screen);
		Assert.Contains("sprite PunchScreen: tutorial_punch", screen);
		Assert.Contains("sprite PunchArrow: arrow", screen);
		Assert.True(buttons.btnPunch.collider.enabled);
		Assert.False(buttons.btnKick.collider.enabled);
		screen = Game.Do("tap PunchButton", "wait 2");
		Assert.DoesNotContain("PunchScreen", screen);
		Assert.Contains("text OpponentHPText: 30/35", screen);
		Assert.Contains("text SpinMessage: Let's spin it again!!", screen);

		screen = Game.Do("tap SpinButton", "wait 3");
		Assert.Contains("text HPText: 30/35", screen);
		Assert.Contains("text ItemButton1Count: 1", screen);
		Assert.Contains("sprite KickScreen: tutorial_kick", screen);
		Assert.Contains("sprite KickArrow: arrow", screen);
		Assert.False(buttons.btnPunch.collider.enabled);
		Assert.True(buttons.btnKick.collider.enabled);
		Assert.False(buttons.btnAttackItems[0].collider.enabled);
		screen = Game.Do("tap KickButton", "wait 2");
		Assert.Contains("text OpponentHPText: 27/35", screen);
		Assert.Contains("text SpinMessage: One more time!", screen);

		screen = Game.Do("tap SpinButton", "wait 3");
		Assert.Contains("text EnergyText: 18/30", screen);
		Assert.Contains("sprite BaseballScreen: tutorial_baseball", screen);
		Assert.Contains("sprite BaseballArrow: arrow", screen);
		Assert.False(buttons.btnPunch.collider.enabled || buttons.btnKick.collider.enabled);
		Assert.Equal("attack_2", buttons.btnAttackItems[0].SlotItem.itemId);
		screen = Game.Do("tap ItemButton1", "wait 5");
		Assert.Contains("text OpponentHPText: 0/35", screen);
		Assert.Contains("sprite CompleteScreen: tutorial_complete", screen);
		Assert.DoesNotContain("WinPanel", screen);
		screen = Game.Do("tap TutorialCompleteButton");
		Assert.Contains("sprite WinPanel: win", screen);

		Assert.Equal("TutorialStart_Spin1_PunchAttack_Spin2_EnemyAttack_KickAttack_Spin3_FinishHim_TutorialCompleteCallSent_TutorialCompleteCallReceiveSuccess",
			GAEventLogger.GameplayTutorialFlow);
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Assert.Equal(1, Constants.CachedServerData_GangBO.warwons);
		Game.Do("tap ContinueButton");
		Assert.True(Game.WaitFor("MainMenu"));
		Assert.Contains("text TutorialMessage: Open the STORE", Game.Do("wait 3"));
		Assert.Empty(Player.Errors);
	}
}
