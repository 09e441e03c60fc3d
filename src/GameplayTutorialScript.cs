/*
 * Drives a step-by-step slots gameplay tutorial in which each step pops up an instruction panel,
 * pulses the button and arrow the player should press, and logs the step to the
 * GameplayTutorialFlow analytics chain. The intro leads to a spin prompt. Spin, punch and kick
 * clicks hide their prompts, and punch and kick schedule the next spin prompt 1.5 seconds later.
 * Enabling spins is delegated to gameplayScript.tutorialSpinEnable, and leaving the complete
 * screen is delegated to gameplayScript.showNextScreen.
 */
using UnityEngine;

public class GameplayTutorialScript : MonoBehaviour {

	public SlotsGameplayScript gameplayScript;
	[Header("Tk2d Buttons")]
	public tk2dUIItem btnSpin;
	public tk2dUIItem btnPunch;
	public tk2dUIItem btnKick;
	public tk2dUIItem btnBaseball;

	[Header("Intro Screen")]
	public GameObject introScreen;
	public GameObject spinArrow;

	[Header("Punch Screen")]
	public GameObject punchScreen;
	public GameObject punchArrow;
	
	[Header("Kick Screen")]
	public GameObject kickScreen;
	public GameObject kickArrow;

	[Header("BaseBall Screen")]
	public GameObject bballScreen;
	public GameObject bballArrow;

	[Header("Spin Screen")]
	public GameObject spinDialog;
	public TextMesh txtSpinHeading;
	public TextMesh txtSpinMessage;

	[Header("Spin Complete Screen")]
	public GameObject completeScreen;

	// Use this for initialization
	void Start () {
	}


	/// <summary>
	/// Handlers are added here and removed in OnDisable with the same methods, so disabling and
	/// re-enabling never stacks duplicate subscriptions.
	/// </summary>
	void OnEnable() {
		btnSpin.OnClick += OnSpinClicked;
		btnPunch.OnClick += OnPunchClicked;
		btnKick.OnClick += OnKickClicked;
		btnBaseball.OnClick += OnAttackItemBballClicked;
	}
	
	void OnDisable() {
		btnSpin.OnClick -= OnSpinClicked;
		btnPunch.OnClick -= OnPunchClicked;
		btnKick.OnClick -= OnKickClicked;
		btnBaseball.OnClick -= OnAttackItemBballClicked;
	}


	public void showTutorial() {
		// The flow is reset before TutorialStart is appended, so a replayed tutorial logs a fresh
		// chain; the intro then grows from zero to full size with an easeOutBack overshoot after a
		// 0.5 second delay.
		GAEventLogger.ResetEventFlow(ref GAEventLogger.GameplayTutorialFlow);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "TutorialStart");
		introScreen.transform.localScale = Vector3.zero;
		introScreen.SetActive(true);
		LeanTween.scale(introScreen, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(0.5f);
	}

	public void introContinue() {
		introScreen.SetActive(false);
		setSpinDetail("Spin","Let the spinning begin!");
		showSpinArrow();
	}

	public void showPunchScreen() {
		punchScreen.transform.localScale = Vector3.zero;
		punchScreen.SetActive(true);
		punchArrow.SetActive(true);
		Methods.scalePopUp(punchScreen, 1f, 0.25f);
		Methods.scaleUpDownContinuous(btnPunch.gameObject, 1.75f, 0.25f);
		Methods.scaleUpDownContinuous(punchArrow, 1.2f, 0.25f);
	}

	public void showKickScreen() {
		kickScreen.transform.localScale = Vector3.zero;
		kickScreen.SetActive(true);
		kickArrow.SetActive(true);
		Methods.scalePopUp(kickScreen, 1f, 0.25f);
		Methods.scaleUpDownContinuous(btnKick.gameObject, 1.75f, 0.25f);
		Methods.scaleUpDownContinuous(kickArrow, 1.2f, 0.25f);
	}

	public void showBaseballScreen() {
		// The Contains guard makes FinishHim log only once, even if this screen is shown again.
		if(!GAEventLogger.GameplayTutorialFlow.Contains("FinishHim"))
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "FinishHim");

		bballScreen.transform.localScale = Vector3.zero;
		bballScreen.SetActive(true);
		bballArrow.SetActive(true);
		Methods.scalePopUp(bballScreen, 1f, 0.25f);
		Methods.scaleUpDownContinuous(btnBaseball.gameObject, 1.75f, 0.25f);
		Methods.scaleUpDownContinuous(bballArrow, 1.2f, 0.25f);
	}

	public void OnSpinClicked() {
		// The shared step counter numbers the spin events: a counter at 0 logs Spin1, and the next
		// click logs Spin2.
		GPC.TUTORIAL_STEP_NUMBER++;
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "Spin"+GPC.TUTORIAL_STEP_NUMBER);
		
		LeanTween.cancel(spinArrow);
		spinArrow.transform.localScale = Vector3.one;
		spinArrow.SetActive(false);
		spinDialog.SetActive(false);
		
	}

	public void OnPunchClicked() {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "PunchAttack");
		punchScreen.SetActive(false);
		punchArrow.SetActive(false);
		cancelAnimAndResetScale(btnPunch.gameObject);
		setSpinDetail("Spin","Let's spin it again!!");
		// Invoke looks the method up by name, so renaming showSpinArrow silently breaks this
		// delayed call.
		Invoke("showSpinArrow", 1.5f);
	}

	public void OnKickClicked() {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow, "KickAttack");
		kickScreen.SetActive(false);
		kickArrow.SetActive(false);
		cancelAnimAndResetScale(btnKick.gameObject);
		setSpinDetail("Spin","One more time!");
		Invoke("showSpinArrow", 1.5f);
	}

	public void OnAttackItemBballClicked() {
		bballScreen.SetActive(false);
		bballArrow.SetActive(false);
		cancelAnimAndResetScale(btnBaseball.gameObject);
	}

	public void showSpinArrow() {
		gameplayScript.tutorialSpinEnable();
		spinDialog.transform.localScale = Vector3.zero;
		// The dialog starts at zero scale and the arrow appears only from the completion callback,
		// so the arrow starts pulsing once the panel is fully shown.
		Methods.scalePopUp(spinDialog, 1f, 0.25f, spinPopUpComplete);
		spinDialog.SetActive(true);
	}

	private void spinPopUpComplete() {
		spinArrow.SetActive(true);
		Methods.scaleUpDownContinuous(spinArrow, 1.2f, 0.25f);
	}

	private void setSpinDetail(string pHeading, string pMsg) {
		txtSpinHeading.text = pHeading;
		txtSpinMessage.text = pMsg;
	}

	/// <summary>
	/// Cancelling a continuous pulse can leave the object mid-scale; forcing the scale back to one
	/// restores its normal size.
	/// </summary>
	private void cancelAnimAndResetScale(GameObject go) {
		LeanTween.cancel(go);
		go.transform.localScale = Vector3.one;
	}

	public void showTutorialComplete() {
		completeScreen.transform.localScale = Vector3.zero;
		completeScreen.SetActive(true);
		Methods.scalePopUp(completeScreen, 1f, 0.25f);
	}

	private void OnTutorialCompleteContinue() {
		completeScreen.SetActive(false);
		gameplayScript.showNextScreen();
	}


}
