/*
 * Builds the first scene: parentless objects for game state, health, stamina, items, push and
 * tracking, then the splash root with a sliding error screen whose handler is passed to the splash
 * handler.
 */
using UnityEngine;

public static partial class GameScenes
{
	/// <summary>The first scene: the objects that live across scenes, the login and its error screen.</summary>
	static void BuildSplash()
	{
		Add<GameState>(Node("GameState", null));
		Add<HealthManager>(Node("HealthManager", null));
		Add<StaminaManager>(Node("StaminaManager", null));
		AddItemManager(null);
		Add<GCMManager>(Node("GCMManager", null));
		Add<FuelPushServiceHandler>(Node("FuelPushServiceHandler", null));
		Add<TapStreamManager>(Node("TapStreamManager", null));

		GameObject splash = Node("Splash", null);
		GameObject error = Screen("ErrorScreen", splash.transform);
		ErrorScreenHandler handler = Add<ErrorScreenHandler>(error, "errorTxt", Text("ErrorText", error.transform));
		Text("RetryLabel", Button("RetryButton", error.transform, error, "ErrorRetryPressed").transform, "Retry");
		// Comes after the error screen is built, because the handler bound here is the one created
		// above.
		Add<SplashScreenHandler>(splash, "errorScreen", handler);
	}
}
