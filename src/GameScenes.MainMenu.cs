/*
 * Builds the main menu scene in code, using the same node, button and text helpers as the gameplay
 * scene. GangWarSlotsUIRoot is created first, so buttons and rows built later can hold it, and the
 * last call gives it its links to every screen built here. The store items controller follows the
 * same order. Rows that lists repeat are built once and then moved into their scroll list. Screen
 * changes go through the Screens container's tween, indexed by the UI_Screens value.
 */
using UnityEngine;
using GenericMenus;

public static partial class GameScenes
{
	/// <summary>
	/// The main menu: GangWarSlotsUIRoot with the top bar, the main and store screens that slide in
	/// by UI_Screens index, and the dialogs that slide in over them.
	/// </summary>
	static void BuildMainMenu()
	{
		GameObject rootGo = Node("UIRoot", null);
		Transform ui = rootGo.transform;
		// Added here with no links, so the switch buttons and list rows below can hold it; its
		// links come from the Add call at the end.
		GangWarSlotsUIRoot root = Add<GangWarSlotsUIRoot>(rootGo);

		// In the main menu the top bar starts at Hidden, while the gameplay scene places it on
		// screen.
		GM_UITopBarController topBar = TopBar(ui, Hidden);

		// The main screen and the store screen, side by side
		GameObject screensGo = Node("Screens", ui);
		// Index 2 of the position array moves the whole container to x = -30. StoreScreen, placed
		// at +30, then lands at the origin, and MainScreen moves to -30, past the 15-unit view.
		// The other three indices keep the main screen in view.
		Vector3 store = new Vector3(-30, 0, 0);
		Add<AnimateTweenUsingPositionArray>(screensGo, "positionTarget", new Vector3[] { Vector3.zero, Vector3.zero, store, Vector3.zero }, "time", 0.3f);
		GM_UIView screens = Add<GM_UIView>(screensGo);
		Transform main = Node("MainScreen", screensGo.transform).transform;
		Transform storeScreen = Node("StoreScreen", screensGo.transform, -store).transform;

		GameObject logo = Node("Logo", main);
		Sprite("LogoSprite", logo.transform, "logo");
		// The logo's only target is Hidden, so tweening it slides the logo away.
		Add<AnimateTweenUsingPositionArray>(logo, "positionTarget", new Vector3[] { Hidden }, "time", 0.3f);
		// The character cards wait at -Hidden and start inactive; their tween brings them to the
		// origin.
		GameObject characters = Node("CharacterScreen", main, -Hidden);
		Add<AnimateTweenUsingPositionArray>(characters, "positionTarget", new Vector3[] { Vector3.zero }, "time", 0.3f);
		characters.SetActive(false);
		Transform cards = Node("Characters", characters.transform).transform;
		// One unlock level per card, by index: Character_01 and Character_02 at level 1,
		// Character_03 at 3, Character_04 at 5.
		int[] unlockLevels = { 1, 1, 3, 5 };
		for(int i = 0; i < 4; i++) {
			string id = "Character_0" + (i + 1);
			// The cards stand 4 apart, at x = -6, -2, 2 and 6.
			GameObject card = Node(id, cards, new Vector3(-6 + 4 * i, 0, 0));
			// Lock_ is a child of the card, so the card's lock overlay and lock text can be shown
			// or hidden together.
			GameObject locked = Node("Lock_" + id, card.transform);
			Add<GangWarSlots_CharacterUIHandler>(card, "itemID", id, "unlockLevel", unlockLevels[i],
				"health", Text("Health_" + id, card.transform), "punch", Text("Punch_" + id, card.transform),
				"kick", Text("Kick_" + id, card.transform), "price", Text("Price_" + id, card.transform),
				"selectButton", Button("Select_" + id, card.transform, card, "OnSelectPressed").gameObject,
				"buyButton", Button("Buy_" + id, card.transform, card, "OnBuyPressed").gameObject,
				"lockOverlay", locked, "lockText", Text("LockText_" + id, locked.transform));
		}
		GameObject play = Button("PlayButton", main, null, "onButtonPressedHook").gameObject;
		Add<GangWarSlots_PlayButtonHook>(play);
		Add<GM_ScreenSwitchButton>(play, "root", root, "targetScreen", GM_UIConstants.UI_Screens.STORE);
		GameObject fightOnline = Button("FightOnlineButton", main, rootGo, "OnPvpScreenButtonPressed").gameObject;
		Button("LeaderboardButton", main, rootGo, "OnLeaderboardPressed");
		Button("NewsButton", main, rootGo, "OnNewsPressed");
		GameObject lights = Node("TopBarLights", main);
		LightAnimScript topBarLights = Add<LightAnimScript>(lights, "lights", new GameObject[] { Node("Light1", lights.transform), Node("Light2", lights.transform) });
		// The blocker is a collider with no visuals and starts inactive; the UI root gets it as
		// invisibleScreenBlocker.
		GameObject blocker = Node("InvisibleScreenBlocker", ui);
		Add<Collider>(blocker);
		blocker.SetActive(false);

		// Store: item cards, type buttons, the eight slots and the fight button
		GameObject storeGo = Node("Store", storeScreen);
		GameObject itemsGo = Node("StoreItems", storeScreen);
		GangWarSlotsStoreController storeController = Add<GangWarSlotsStoreController>(storeGo);
		tk2dSprite[] slotSprites = new tk2dSprite[8];
		for(int i = 0; i < 8; i++) {
			// The slots are named "1" to "8", matching the 1-based slot numbers Constants keeps
			// for equipped items. Their colliders and scale animations start disabled.
			GameObject slot = Button((i + 1).ToString(), storeGo.transform, null, "onSlotSelected").gameObject;
			Add<GangWarSlotsEquipButtonHandler>(slot, "store", storeController);
			slot.collider.enabled = false;
			slotSprites[i] = Sprite("SlotItem" + (i + 1), slot.transform);
			Add<ScaleAnimation>(slotSprites[i].gameObject).enabled = false;
		}
		// The items controller is created early so the store controller can hold it; its own links
		// are set further down, once the item cards and type buttons exist.
		Player.SetField(storeController, "itemsController", Add<GangWarSlotsStoreItemsController>(itemsGo));
		Player.SetField(storeController, "message", Text("StoreMessage", storeGo.transform));
		Player.SetField(storeController, "slotEquipment", slotSprites);
		GangWarSlotsItemHandler[] cardsUI = new GangWarSlotsItemHandler[3];
		for(int i = 0; i < 3; i++) {
			GameObject card = Button("Item" + (i + 1), itemsGo.transform, null, "onItemClicked").gameObject;
			Add<tk2dSprite>(card);
			cardsUI[i] = Add<GangWarSlotsItemHandler>(card, "storeHandler", storeController, "item", Sprite("ItemSprite" + (i + 1), card.transform),
				"cost", Text("Cost" + (i + 1), card.transform), "pay3Val", Text("Pay3_" + (i + 1), card.transform),
				"pay4Val", Text("Pay4_" + (i + 1), card.transform), "pay5Val", Text("Pay5_" + (i + 1), card.transform));
		}
		// The order of these names is the order of typeSprites: index 0 is Attack and index 4 is
		// All. Each button calls onItemType plus its name plus Selected, e.g.
		// onItemTypeHealthSelected.
		string[] types = { "Attack", "Health", "Energy", "Defence", "All" };
		tk2dSprite[] typeSprites = new tk2dSprite[types.Length];
		for(int i = 0; i < types.Length; i++) {
			GameObject typeButton = Button(types[i] + "TypeButton", itemsGo.transform, itemsGo, "onItemType" + types[i] + "Selected").gameObject;
			Add<tk2dButton>(typeButton);
			typeSprites[i] = Add<tk2dSprite>(typeButton);
		}
		Button("LeftArrow", itemsGo.transform, itemsGo, "onLeftArrowPressed");
		Button("RightArrow", itemsGo.transform, itemsGo, "onRightArrowPressed");
		// The item lists are read from ItemManager.Instance and copied to arrays when the scene is
		// built.
		ItemManager items = ItemManager.Instance;
		Add<GangWarSlotsStoreItemsController>(itemsGo, "storeHandler", storeController, "attackItems", items.attack.ToArray(),
			"defenceItems", items.defense.ToArray(), "energyItems", items.energy.ToArray(), "healthItems", items.health.ToArray(),
			"itemsUI", cardsUI, "typeSprites", typeSprites);
		// The fight button on the store screen switches to the GAMEPLAY screen, as the play button
		// does for STORE.
		GameObject fight = Button("FightButton", storeScreen, null, "onButtonPressed").gameObject;
		Add<GM_ScreenSwitchButton>(fight, "root", root, "targetScreen", GM_UIConstants.UI_Screens.GAMEPLAY);

		// Dialogs
		GameObject energy = Screen("StaminaRefillScreen", ui);
		Add<GM_UIEnergyScreenController>(energy, "msgTxt", Text("StaminaMessage", energy.transform));
		Button("RefillStaminaButton", energy.transform, energy, "OnEnergyRefillPressed");
		Button("CancelStaminaButton", energy.transform, energy, "OnCancelPressed");
		GameObject health = Screen("HealthRefillScreen", ui);
		Add<GM_UIHealthScreenController>(health, "msgTxt", Text("HealthMessage", health.transform));
		Button("RefillHealthButton", health.transform, health, "OnHealthRefillPressed");
		Button("CancelHealthButton", health.transform, health, "OnCancelPressed");
		GameObject suggestion = Screen("HealthSuggestionScreen", ui);
		Add<GM_UIHealthSuggestionScreenController>(suggestion, "msgTxt", Text("SuggestionMessage", suggestion.transform));
		Button("SuggestionRefillButton", suggestion.transform, suggestion, "OnHealthRefillPressed");
		Button("SuggestionCancelButton", suggestion.transform, suggestion, "OnCancelPressed");
		Button("SuggestionContinueButton", suggestion.transform, suggestion, "OnContinuePressed");
		LoadingAndErrorScreens(ui);

		// The leaderboard has three top rows, at y = 3, 1 and -1.
		GameObject board = Screen("LeaderboardScreen", ui);
		ScoreBoxScript[] rows = new ScoreBoxScript[3];
		for(int i = 0; i < rows.Length; i++) {
			GameObject row = Node("ScoreBox" + (i + 1), board.transform, new Vector3(0, 3 - 2 * i, 0));
			GameObject icons = Node("Icons" + (i + 1), row.transform);
			// Each row holds one icon per character, named "1" to "4", each showing Character_0N.
			for(int c = 1; c <= 4; c++) Sprite(c.ToString(), icons.transform, "Character_0" + c);
			rows[i] = Add<ScoreBoxScript>(row, "userIconParent", icons, "txtRank", Text("Rank" + (i + 1), row.transform), "txtPrize", Text("Prize" + (i + 1), row.transform));
		}
		LeaderboardViewHandler leaderboard = Add<LeaderboardViewHandler>(board, "topRows", rows, "timeLeft", Text("TimeLeft", board.transform),
			"userPosition", Text("UserPosition", board.transform), "newsText", Text("LeaderboardNews", board.transform));
		Button("MonthlyButton", board.transform, board, "OnMonthlyPressed");

		GameObject news = Screen("NewsScreen", ui);
		GameObject newsRow = Node("NewsRow", news.transform);
		Add<tk2dUILayout>(newsRow);
		// This row serves as the prefab for news entries; List moves it into the news list's
		// content container.
		GangWarSlots_NewsUI newsUI = Add<GangWarSlots_NewsUI>(newsRow, "root", root, "portrait", Sprite("NewsPortrait", newsRow.transform),
			"message", Text("NewsMessage", newsRow.transform), "time", Text("NewsTime", newsRow.transform));
		Button("FightBackButton", newsRow.transform, newsRow, "onFightPressed");
		Add<NewsViewHandler>(news, "scrollableArea", List("NewsList", news.transform, newsRow), "prefabForNews", newsUI);

		GameObject pvp = Screen("FightersScreen", ui);
		GameObject fighterRow = Node("FighterRow", pvp.transform);
		Add<tk2dUILayout>(fighterRow);
		// Like the news row, this fighter row is the prefab that List places in the fighters list.
		GangWarSlots_ParticipantUI participant = Add<GangWarSlots_ParticipantUI>(fighterRow, "root", root, "name", Text("FighterName", fighterRow.transform),
			"level", Text("FighterLevel", fighterRow.transform), "icon", Sprite("FighterIcon", fighterRow.transform));
		Button("AttackButton", fighterRow.transform, fighterRow, "onAttackPressed");
		GangWarSlotsPVPScreen pvpScreen = Add<GangWarSlotsPVPScreen>(pvp, "autoScrollableArea", List("FightersList", pvp.transform, fighterRow),
			"prefabForParticipant", participant, "participants", Text("Participants", pvp.transform));

		GameObject register = Screen("RegisterScreen", ui);
		GangWarSlots_RegisterScreenHandler registerScreen = Add<GangWarSlots_RegisterScreenHandler>(register,
			"emailInput", Add<tk2dUITextInput>(Node("EmailInput", register.transform)), "gangNameInput", Add<tk2dUITextInput>(Node("GangNameInput", register.transform)),
			"message", Text("RegisterMessage", register.transform));
		Button("RegisterButton", register.transform, register, "OnRegisterPressed");

		GameObject tutorial = Node("StoreTutorial", ui);
		// The step targets are, in order, the play button, the second item card and the button of
		// the first slot; the parent of slotSprites[0] is slot "1".
		GangWarSlots_TutorialUI tutorialScreen = Add<GangWarSlots_TutorialUI>(tutorial, "message", Text("TutorialMessage", tutorial.transform),
			"pointer", Sprite("TutorialPointer", tutorial.transform, "pointer").gameObject,
			"stepTargets", new Transform[] { play.transform, cardsUI[1].transform, slotSprites[0].transform.parent });
		// The tutorial starts hidden; the main menu shows it after the gameplay tutorial.
		tutorial.SetActive(false);

		// The links are filled in last, because they point to screens and components that only now
		// exist.
		Add<GangWarSlotsUIRoot>(rootGo, "topBar", topBar, "screens", screens, "energyScreen", energy.GetComponent<GM_UIEnergyScreenController>(),
			"healthScreen", health.GetComponent<GM_UIHealthScreenController>(), "logo", logo.GetComponent<AnimateTweenUsingPositionArray>(),
			"characterScreen", characters.GetComponent<AnimateTweenUsingPositionArray>(), "pvpScreen", pvpScreen, "registerScreen", registerScreen,
			"leaderboard", leaderboard, "newsScreen", news.GetComponent<NewsViewHandler>(), "invisibleScreenBlocker", blocker,
			"topBarLights", topBarLights, "fightOnlineButton", fightOnline, "tutorialScreen", tutorialScreen,
			"healthRefillSuggestion", suggestion.GetComponent<GM_UIHealthSuggestionScreenController>());
	}

	/// <summary>A scroll list whose content container holds the first row.</summary>
	static tk2dUIScrollableArea List(string name, Transform parent, GameObject firstRow)
	{
		GameObject area = Node(name, parent);
		tk2dUILayoutContainer content = Add<tk2dUILayoutContainer>(Node("Content", area.transform));
		// Passing false keeps the row's local position, so the row sits inside the content
		// container as it sat under its old parent.
		firstRow.transform.SetParent(content.transform, false);
		return Add<tk2dUIScrollableArea>(area, "contentLayoutContainer", content);
	}
}
