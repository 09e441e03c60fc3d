using UnityEngine;

/// <summary>
/// The first scene's start: logs in by the device id, fetches the weapons list and starts GCM, then
/// opens the main menu through the loading scene. While the server can't be reached the error screen
/// shows, and its retry starts again.
/// </summary>
public class SplashScreenHandler : MonoBehaviour {

	[SerializeField] ErrorScreenHandler errorScreen;

	void Start () {
		Login();
	}

	void Login () {
		ServerCallHandler.Login(this, delegate(ServerConstants.ResponceStatusCodes code, string message) {
			if(code != ServerConstants.ResponceStatusCodes.Success) {
				errorScreen.ShowErrorScreen(message, Login);
				return;
			}
			ServerCallHandler.GetWeaponsList(this, delegate(ServerConstants.ResponceStatusCodes listCode, string listMessage) {
				if(listCode != ServerConstants.ResponceStatusCodes.Success) {
					errorScreen.ShowErrorScreen(listMessage, Login);
					return;
				}
				GCMManager.InitGCM();
				SwitchScreenScript.Target = "MainMenu";
				Application.LoadLevel("LoadingScene");
			});
		});
	}
}
