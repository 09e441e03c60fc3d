using UnityEngine;
using System.Collections.Generic;
using GenericMenus;

public static partial class GameScenes
{
	/// <summary>
	/// Every item a reel can hold: the weapons list's items, a second copy of each energy item (the
	/// spinner adds "&lt;id&gt;a", which the reel renames back) and the two wildcards.
	/// </summary>
	static readonly string[] ReelItems = {
		"attack_1", "attack_2", "attack_3", "attack_4", "attack_5", "attack_6", "attack_7", "attack_8",
		"defense_1", "defense_2", "defense_3", "health_1", "health_2", "health_3",
		"energy_1", "energy_2", "energy_3", "energy_4", "energy_1a", "energy_2a", "energy_3a", "energy_4a",
		"wildcard_1", "wildcard_2" };

	/// <summary>
	/// The ItemManager that lives across scenes, with its items as the inspector holds them. Usage
	/// values are by payline (3, 4, 5, 6 in a row). Automatic attacks strike when they come up;
	/// Quantity and AttackValue attacks go to an item button. The tutorial's three steps win against
	/// the bot's Character_01 (35 health): punch 5, kick 3 and one baseball (attack_2) of 28. The
	/// baseball needs 10 energy: the spins bring 5, 6 and 11, the punch and kick cost 2 each, so it
	/// is usable at the third step (18) and not yet at the second (9).
	/// </summary>
	internal static void AddItemManager(Transform parent)
	{
		List<SlotItemDO> attack = new List<SlotItemDO> {
			Attack(1, GPC.CAnim.Knuckle, GPC.AttackItemType.Automatic, 2, new float[] { 4, 6, 8, 10 }, null),
			Attack(2, GPC.CAnim.Baseball, GPC.AttackItemType.AttackValue, 10, new float[] { 28, 34, 40, 48 }, null),
			Attack(3, GPC.CAnim.Knife, GPC.AttackItemType.Automatic, 3, new float[] { 5, 7, 9, 12 }, null),
			Attack(4, GPC.CAnim.Grenade, GPC.AttackItemType.Quantity, 5, new float[] { 12 }, new int[] { 1, 2, 3, 4 }),
			Attack(5, GPC.CAnim.Chainsaw, GPC.AttackItemType.AttackValue, 15, new float[] { 35, 42, 50, 60 }, null),
			Attack(6, GPC.CAnim.Molotov, GPC.AttackItemType.Quantity, 7, new float[] { 15 }, new int[] { 1, 2, 3, 4 }),
			Attack(7, GPC.CAnim.Axe, GPC.AttackItemType.AttackValue, 12, new float[] { 30, 36, 42, 50 }, null),
			Attack(8, GPC.CAnim.Revolver, GPC.AttackItemType.Automatic, 4, new float[] { 6, 9, 12, 15 }, null) };
		Add<ItemManager>(Node("ItemManager", parent), "attack", attack,
			"defense", Items(GPC.ItemType.defense, new float[] { 4, 6, 8, 10 }, new float[] { 6, 9, 12, 15 }, new float[] { 8, 12, 16, 20 }),
			"health", Items(GPC.ItemType.health, new float[] { 4, 6, 8, 10 }, new float[] { 6, 9, 12, 15 }, new float[] { 8, 12, 16, 20 }),
			"energy", Items(GPC.ItemType.energy, new float[] { 5, 8, 11, 14 }, new float[] { 6, 9, 12, 15 }, new float[] { 8, 11, 14, 17 }, new float[] { 10, 13, 16, 20 }),
			"coin", new List<SlotItemDO>());
	}

	static SlotItemDO Attack(int n, GPC.CAnim anim, GPC.AttackItemType kind, float energy, float[] usage, int[] quantity)
	{
		SlotItemDO item = new SlotItemDO();
		item.itemId = "attack_" + n;
		item.optionalName = anim.ToString();
		item.type = GPC.ItemType.attack;
		item.attackType = kind;
		item.energyConsumed = energy;
		item.usageValue = usage;
		item.paylineQuantity = quantity ?? new int[0];
		return item;
	}

	static List<SlotItemDO> Items(GPC.ItemType type, params float[][] usage)
	{
		List<SlotItemDO> list = new List<SlotItemDO>();
		for (int i = 0; i < usage.Length; i++) {
			SlotItemDO item = new SlotItemDO();
			item.itemId = type + "_" + (i + 1);
			item.optionalName = "";
			item.type = type;
			item.attackType = GPC.AttackItemType.None;
			item.usageValue = usage[i];
			item.paylineQuantity = new int[0];
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// A fight: the player's spinner on the left, the opponent's on the right, each with its reels,
	/// lines, HP and energy bars, attack buttons and fighter; the spin button, top bar, effects,
	/// sounds, lights, countdown, tutorial, result, loading, error and coin store screens.
	/// </summary>
	static void BuildSlotsGameplay()
	{
		GameObject rootGo = Node("SlotsGameplay", null);
		rootGo.tag = GPC.T_GAMEPLAY;
		Transform root = rootGo.transform;
		// Added first, so its Awake (GPC.reset) runs before the others; its links are set below.
		SlotsGameplayScript gameplay = Add<SlotsGameplayScript>(rootGo);

		// Coin store and top bar
		GM_UITopBarController topBar = TopBar(root, new Vector3(0, 13, 0));
		InAppScreenHandler inAppScreen = topBar.transform.parent.Find("InAppScreen").GetComponent<InAppScreenHandler>();
		GameObject inAppButton = topBar.transform.Find("InAppButton").gameObject;

		// The spinners, each side built alike
		tk2dUIItem spin = Button("SpinButton", root, null, "");
		spin.transform.localPosition = new Vector3(0, -12, 0);
		Text("SpinLabel", spin.transform, "Spin");
		SpinnerScript player = Add<SpinnerScript>(Node("PlayerSpinner", root, new Vector3(-7, 0, 0)));
		SpinnerScript opponent = Add<SpinnerScript>(Node("OpponentSpinner", root, new Vector3(7, 0, 0)));
		BuildSpinner(player, GPC.User.Local, "", opponent, gameplay, 1);
		BuildSpinner(opponent, GPC.User.Opponent, "Opponent", player, gameplay, -1);

		// Effects: the prefabs wait, inactive, under Prefabs; pows land by the one hit, texts by the
		// attacker (x mirrored for the opponent), thrown items fly from start to end.
		GameObject prefabs = Node("Prefabs", root);
		prefabs.SetActive(false);
		GameObject effects = Node("Effects", root);
		Transform[] pows = new Transform[4], texts = new Transform[3];
		for (int i = 0; i < pows.Length; i++)
			pows[i] = Node("Pow" + (i + 1), effects.transform, new Vector3(5 + i % 2, -5 + i, 0)).transform;
		for (int i = 0; i < texts.Length; i++)
			texts[i] = Node("TextSpot" + (i + 1), effects.transform, new Vector3(5, -3 + i, 0)).transform;
		Add<EyeCandyManager>(effects, "powPrefab", Add<PowAnimScript>(Node("PowEffect", prefabs.transform)), "powTransforms", pows,
			"powPoolSize", 4, "powDelay", 0.1f, "txtPrefab", Add<TextEffectScript>(Node("TextEffect", prefabs.transform)), "txtTransforms", texts,
			"txtPoolSize", 3, "txtDelay", 0.1f, "throwItemPrefab", Add<ThrowItemScript>(Node("ThrowItem", prefabs.transform)),
			"start", Node("ThrowStart", effects.transform, new Vector3(-5, -6, 0)).transform,
			"end", Node("ThrowEnd", effects.transform, new Vector3(5, -6, 0)).transform, "tiPoolSize", 2);

		// Sounds: "running" and "die" by name, and one attack sound for each animation state that
		// playattackSound names.
		GameObject sounds = Node("Sounds", root);
		foreach (string s in new string[] { "running", "die" })
			Add<AudioSource>(Node(s, sounds.transform));
		GameObject attackSounds = Node("AttackSounds", sounds.transform);
		foreach (GPC.CAnim a in System.Enum.GetValues(typeof(GPC.CAnim)))
			if (a != GPC.CAnim.Win && a != GPC.CAnim.Die)
				Add<AudioSource>(Node(a.ToString(), attackSounds.transform));
		Add<SoundManager>(sounds, "attackSounds", attackSounds);

		GameObject lights = Node("Lights", root, new Vector3(0, 11, 0));
		GameObject[] lightRow = new GameObject[4];
		for (int i = 0; i < lightRow.Length; i++)
			lightRow[i] = Node("Light" + (i + 1), lights.transform, new Vector3(-6 + 4 * i, 0, 0));
		Add<GameplayLightManager>(lights, "lightScript", Add<LightAnimScript>(lights, "lights", lightRow));

		GameObject intro = Node("IntroDialog", root);
		Add<IntroAnimScript>(intro, "txtCounter", Text("IntroCounter", intro.transform));

		// The gameplay tutorial: all its screens sit under it, so hiding it hides them.
		GameObject tutorialGo = Node("Tutorial", root);
		Transform tut = tutorialGo.transform;
		GameObject introScreen = Panel("IntroScreen", tut, "tutorial_intro");
		Button("IntroContinueButton", introScreen.transform, tutorialGo, "introContinue");
		GameObject spinDialog = Panel("SpinDialog", tut, "tutorial_spin");
		GameObject complete = Panel("CompleteScreen", tut, "tutorial_complete");
		Button("TutorialCompleteButton", complete.transform, tutorialGo, "OnTutorialCompleteContinue");
		GameplayTutorialScript tutorial = Add<GameplayTutorialScript>(tutorialGo, "gameplayScript", gameplay, "btnSpin", spin,
			"btnPunch", player.energyBarHandler.btnPunch.btn, "btnKick", player.energyBarHandler.btnKick.btn,
			"btnBaseball", player.energyBarHandler.btnAttackItems[0].btn, "introScreen", introScreen,
			"spinArrow", Panel("SpinArrow", tut, "arrow"), "punchScreen", Panel("PunchScreen", tut, "tutorial_punch"),
			"punchArrow", Panel("PunchArrow", tut, "arrow"), "kickScreen", Panel("KickScreen", tut, "tutorial_kick"),
			"kickArrow", Panel("KickArrow", tut, "arrow"), "bballScreen", Panel("BaseballScreen", tut, "tutorial_baseball"),
			"bballArrow", Panel("BaseballArrow", tut, "arrow"), "spinDialog", spinDialog,
			"txtSpinHeading", Text("SpinHeading", spinDialog.transform), "txtSpinMessage", Text("SpinMessage", spinDialog.transform),
			"completeScreen", complete);

		// The result: win or loss panel with the rewards, then the level-up screen
		GameObject result = Node("ResultScreen", root);
		GameObject resultPanel = Node("ResultPanel", result.transform);
		GameObject levelUp = Screen("LevelUpScreen", root);
		Add<GM_UILevelUpScreenController>(levelUp, "lvlTxt", Text("LevelUpLevel", levelUp.transform), "coinTxt", Text("LevelUpCoins", levelUp.transform));
		Button("LevelUpOkButton", levelUp.transform, levelUp, "OnCancelPressed");
		FailCompleteScript failComplete = Add<FailCompleteScript>(result, "screen", resultPanel,
			"winPanel", Panel("WinPanel", resultPanel.transform, "win"), "lossPanel", Panel("LossPanel", resultPanel.transform, "loss"),
			"txtCoins", Text("RewardCoins", resultPanel.transform), "txtXp", Text("RewardXp", resultPanel.transform),
			"btnContinue", Button("ContinueButton", resultPanel.transform, null, ""), "levelUpScreen", levelUp.GetComponent<GM_UILevelUpScreenController>());

		LoadingAndErrorScreens(root);

		Add<SlotsGameplayScript>(rootGo, "topBar", topBar, "inAppButton", inAppButton, "btnSpin", spin, "playerSpinner", player,
			"opponenetSpinner", opponent, "failComplete", failComplete, "lightManager", lights.GetComponent<GameplayLightManager>(),
			"introDialog", intro, "tutorialScript", tutorial, "inAppScreen", inAppScreen);
	}

	/// <summary>
	/// One side: reels Reel1..Reel5 under the machine, each holding every reel item; the three lines
	/// over the reels' rows; HP and energy bars; punch, kick and three item buttons; the fighter.
	/// Object names carry the side's prefix, except those the scripts look up by name. facing is 1
	/// for the left side, -1 for the right.
	/// </summary>
	static void BuildSpinner(SpinnerScript spinner, GPC.User user, string prefix, SpinnerScript other, SlotsGameplayScript gameplay, int facing)
	{
		Transform side = spinner.transform;
		GameObject machine = Node(prefix + "Machine", side, new Vector3(0, 6, 0));
		ReelScript[] reels = new ReelScript[5];
		GameObject[] rows = new GameObject[3];
		for (int r = 0; r < rows.Length; r++)
			rows[r] = Node(prefix + "LineRow" + (r + 1), machine.transform);
		for (int i = 0; i < reels.Length; i++) {
			float x = (i - 2) * 1.2f;
			GameObject reel = Node("Reel" + (i + 1), machine.transform, new Vector3(x, 0, 0));
			// Reel items stand 60 apart (ReelScript's slots); the holder's scale brings that to 1.2.
			GameObject items = Node(prefix + "ReelItems" + (i + 1), reel.transform);
			items.transform.localScale = new Vector3(0.02f, 0.02f, 1);
			foreach (string id in ReelItems) {
				Sprite(id, items.transform, id.EndsWith("a") ? id.Substring(0, id.Length - 1) : id).gameObject.SetActive(false);
			}
			reels[i] = Add<ReelScript>(reel, "isLast", i == reels.Length - 1, "itemParent", items, "stopSound", Add<AudioSource>(reel));
			for (int r = 0; r < rows.Length; r++)
				Node(i.ToString(), rows[r].transform, new Vector3(x, -1.2f * r, 0));
		}
		GameObject linesGo = Node(prefix + "Lines", machine.transform);
		LineRenderer[] lines = new LineRenderer[3];
		for (int r = 0; r < lines.Length; r++) {
			lines[r] = Add<LineRenderer>(Node(prefix + "Line" + (r + 1), linesGo.transform));
			lines[r].gameObject.SetActive(false);
		}
		LineDrawHandler lineHandler = Add<LineDrawHandler>(linesGo, "lines", lines, "lineRows", rows);

		GameObject hp = Node(prefix + "HPBar", side, new Vector3(0, 9.5f, 0));
		HPBarScript hpBar = Add<HPBarScript>(hp, "spinner", spinner, "bar", Sprite(prefix + "HPBarFill", hp.transform, "hp_bar").gameObject,
			"txtVal", Text(prefix + "HPText", hp.transform), "defenseBar", Sprite(prefix + "DefenseBarFill", hp.transform, "defense_bar").gameObject,
			"txtDefense", Text(prefix + "DefenseText", hp.transform));

		GameObject energy = Node(prefix + "EnergyBar", side, new Vector3(0, 1, 0));
		EnergyBarScript energyBar = Add<EnergyBarScript>(energy, "bar", Sprite(prefix + "EnergyBarFill", energy.transform, "energy_bar").gameObject,
			"txtVal", Text(prefix + "EnergyText", energy.transform));
		// The buttons stand along the energy bar at their energy cost, 423 at 30 (eButtonScript's
		// setPosition); the holder's scale brings that to 4.23.
		GameObject buttons = Node(prefix + "AttackButtons", energy.transform, new Vector3(-3, -2, 0));
		buttons.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		eButtonScript[] itemButtons = new eButtonScript[3];
		string[] attacks = new string[8];
		for (int a = 0; a < attacks.Length; a++)
			attacks[a] = "attack_" + (a + 1);
		for (int i = 0; i < itemButtons.Length; i++) {
			itemButtons[i] = AttackButton(prefix + "ItemButton" + (i + 1), buttons.transform, null, attacks);
			itemButtons[i].collider.enabled = false;
			itemButtons[i].gameObject.SetActive(false);
		}
		EnergyBarHandler handler = Add<EnergyBarHandler>(energy, "gameplay", gameplay, "spinner", spinner, "energyBarUI", energyBar,
			"btnPunch", AttackButton(prefix + "PunchButton", buttons.transform, GPC.ID_PUNCH, new string[] { GPC.ID_PUNCH }),
			"btnKick", AttackButton(prefix + "KickButton", buttons.transform, GPC.ID_KICK, new string[] { GPC.ID_KICK }),
			"btnAttackItems", itemButtons);

		// The fighter: one child per character id, shown when picked; the attack run goes to
		// opponentPos, beside the other fighter.
		GameObject fighter = Node(prefix + "Fighter", side, new Vector3(0, -7, 0));
		GameObject characters = Node(prefix + "Characters", fighter.transform);
		for (int c = 1; c <= 4; c++) {
			GameObject character = Node("Character_0" + c, characters.transform);
			Add<tk2dSprite>(character);
			character.SetActive(false);
		}
		CharacterAnimatorHandler animator = Add<CharacterAnimatorHandler>(fighter, "characterParent", characters);
		CharacterHandler characterHandler = Add<CharacterHandler>(fighter, "characterParent", characters, "animatorHandler", animator,
			"opponentPos", Node(prefix + "OpponentPos", fighter.transform, new Vector3(11 * facing, 0, 0)).transform);

		TextMesh txtResult = Text(prefix + "ResultText", side);
		txtResult.transform.localPosition = new Vector3(0, 3, 0);
		txtResult.transform.localScale = Vector3.zero;
		Add<SpinnerScript>(spinner.gameObject, "currentUser", user, "character", characterHandler, "opponentSpinner", other,
			"energyBarHandler", handler, "playerHpBar", hpBar, "reels", reels, "lineHandler", lineHandler, "charId", 1,
			"txtResult", txtResult, "machine", machine);
	}

	/// <summary>
	/// An attack button: its own sprite greys when unusable, a count text, and one sprite per item it
	/// can show, named by item id. Punch and kick are default items showing their own sprite.
	/// </summary>
	static eButtonScript AttackButton(string name, Transform parent, string defaultSprite, string[] sprites)
	{
		tk2dUIItem item = Button(name, parent, null, "");
		GameObject spriteParent = Node(name + "Sprites", item.transform);
		foreach (string s in sprites)
			Sprite(s, spriteParent.transform, s).gameObject.SetActive(false);
		return Add<eButtonScript>(item.gameObject, "defaultSpriteName", defaultSprite ?? "", "isDefaultItem", defaultSprite != null,
			"txtCount", Text(name + "Count", item.transform), "spriteParent", spriteParent, "baseButton", Add<tk2dSprite>(item.gameObject), "btn", item);
	}

	/// <summary>A hidden panel whose sprite names what it shows.</summary>
	static GameObject Panel(string name, Transform parent, string sprite)
	{
		GameObject go = Sprite(name, parent, sprite).gameObject;
		go.SetActive(false);
		return go;
	}
}
