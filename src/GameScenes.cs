using UnityEngine;
using GenericMenus;

/// <summary>
/// The game's scenes, built in code as the editor would lay them out: only the objects and links the
/// scripts look up or bind. Art is left blank. On-screen objects stand near the origin; hidden
/// screens wait off to the side at their hide positions.
/// </summary>
public static partial class GameScenes
{
	public const string First = "SplashScreen";
	public static readonly Vector3 Hidden = new Vector3(0, 40, 0);

	public static void Register()
	{
		Player.AddScene("SplashScreen", BuildSplash);
		Player.AddScene("LoadingScene", BuildLoading);
		Player.AddScene("MainMenu", BuildMainMenu);
		Player.AddScene("SlotsGameplay", BuildSlotsGameplay);
	}

	static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject Node(string name, Transform parent, Vector3 position)
	{
		GameObject go = Node(name, parent);
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>Adds a component and sets its serialized fields from name, value pairs.</summary>
	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.GetComponent<T>();
		if (c == null) c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) Player.SetField(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	static TextMesh Text(string name, Transform parent, string text = "")
	{
		return Add<TextMesh>(Node(name, parent), "text", text);
	}

	static tk2dSprite Sprite(string name, Transform parent, string sprite = "")
	{
		tk2dSprite s = Add<tk2dSprite>(Node(name, parent));
		if (sprite != "") s.SetSprite(sprite);
		return s;
	}

	/// <summary>A tappable button that sends its message to the target, or to itself when target is null.</summary>
	static tk2dUIItem Button(string name, Transform parent, GameObject target, string message)
	{
		GameObject go = Node(name, parent);
		Add<Collider>(go);
		return Add<tk2dUIItem>(go, "sendMessageTarget", target ?? go, "SendMessageOnClickMethodName", message);
	}

	/// <summary>A sliding screen: position 0 shows it, position 1 hides it.</summary>
	static GameObject Screen(string name, Transform parent)
	{
		GameObject go = Node(name, parent, Hidden);
		Add<AnimateTweenUsingPositionArray>(go, "positionTarget", new Vector3[] { Vector3.zero, Hidden }, "time", 0.3f);
		return go;
	}

	/// <summary>The top bar at its place, with the coin store it opens: one card a pack of InAppHandler's.</summary>
	static GM_UITopBarController TopBar(Transform parent, Vector3 position)
	{
		GameObject inApp = Screen("InAppScreen", parent);
		InAppItemScript[] packs = new InAppItemScript[InAppHandler.InAppIDArray.Length];
		for(int i = 0; i < packs.Length; i++) {
			GameObject pack = Node("CoinPack" + (i + 1), inApp.transform, new Vector3(0, 3 - 2 * i, 0));
			packs[i] = Add<InAppItemScript>(pack, "coinsText", Text("Coins" + (i + 1), pack.transform), "priceText", Text("Price" + (i + 1), pack.transform),
				"buyButton", Button("BuyCoins" + (i + 1), pack.transform, null, ""));
		}
		GameObject topBarGo = Node("TopBar", parent, position);
		Add<AnimateTweenUsingPositionArray>(topBarGo, "positionTarget", new Vector3[] { new Vector3(0, 8, 0), Hidden }, "time", 0.3f);
		Transform bar = topBarGo.transform;
		Button("InAppButton", bar, topBarGo, "onTopBarInappPressed");
		Button("BackButton", bar, topBarGo, "onTopBarBackPressed");
		return Add<GM_UITopBarController>(topBarGo, "healthBar", Sprite("HealthBar", bar, "health_bar").transform,
			"staminaBar", Sprite("StaminaBar", bar, "stamina_bar").transform, "levelsBar", Sprite("LevelsBar", bar, "xp_bar").transform,
			"levelText", Text("LevelText", bar), "cashText", Text("CashText", bar), "inAppScreen", Add<InAppScreenHandler>(inApp, "items", packs));
	}

	/// <summary>The loading dialog and the error dialog with its retry and cancel.</summary>
	static void LoadingAndErrorScreens(Transform parent)
	{
		GameObject loading = Screen("LoadingScreen", parent);
		Add<GM_UILoadingScreenController>(loading, "loading", Text("LoadingText", loading.transform));
		GameObject error = Screen("ErrorScreen", parent);
		Add<GM_UIErrorScreenController>(error, "errorTxt", Text("ErrorText", error.transform),
			"cancelButton", Button("ErrorCancelButton", error.transform, error, "HideErrorScreenLocal").gameObject);
		Button("RetryButton", error.transform, error, "ErrorRetryPressed");
	}

	static void BuildLoading()
	{
		GameObject root = Node("LoadingScreen", null);
		Add<SwitchScreenScript>(root, "loading", Text("LoadingText", root.transform));
	}
}
