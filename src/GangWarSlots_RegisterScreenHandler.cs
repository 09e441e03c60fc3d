using UnityEngine;
using GenericMenus;

/// <summary>
/// Registration for online fights: email and gang name. An empty field sends nothing; a
/// successful registration closes the screen and runs the caller's onRegistered.
/// </summary>
public class GangWarSlots_RegisterScreenHandler : GM_UIView {

	const string MESSAGE_EMPTY_FIELD = "Enter your email and gang name";
	const string MESSAGE_REGISTERING = "Registering";

	[SerializeField] tk2dUITextInput emailInput, gangNameInput;
	[SerializeField] TextMesh message;

	System.Action onRegistered = delegate {};

	public override void Show(System.Action onRegistered) {
		this.onRegistered = onRegistered;
		message.text = string.Empty;
		base.Show();
	}

	void OnRegisterPressed() {
		string email = emailInput.Text.Trim();
		string gangName = gangNameInput.Text.Trim();
		if(email.Length == 0 || gangName.Length == 0) {
			message.text = MESSAGE_EMPTY_FIELD;
			return;
		}
		message.text = string.Empty;
		GM_UILoadingScreenController.ShowLoadingScreen(MESSAGE_REGISTERING);
		ServerCallHandler.Register(this, email, gangName, (code, responce) => {
			GM_UILoadingScreenController.HideLoadingScreen();
			if(code == ServerConstants.ResponceStatusCodes.Success) {
				ServerCallHandler.PrintMessageInLog("Register Success: " + responce);
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "RegisterSuccess");
				// Pops this screen's back action, which hides it.
				GM_UIRootController.OnBackPressed();
				onRegistered();
			}
			else {
				ServerCallHandler.PrintMessageInLog("Network error: " + responce);
				GM_UIErrorScreenController.ShowErrorScreen(responce, OnRegisterPressed);
			}
		});
	}
}
