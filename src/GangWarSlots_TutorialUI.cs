using UnityEngine;

/// <summary>
/// The store tutorial after the first fight: open the store, buy the Chainsaw, equip it in a slot.
/// Each ActionPerformed moves it one step on; the last one ends it for good.
/// </summary>
public class GangWarSlots_TutorialUI : MonoBehaviour {

	/// <summary>
	/// One message per step; stepTargets holds, in the same order, the object each step points at:
	/// the store button, the Chainsaw's item card and the slot to equip.
	/// </summary>
	static readonly string[] STEP_MESSAGES = {
		"Open the STORE to arm your gang",
		"Buy the Chainsaw",
		"Tap a slot to equip it"
	};

	static GangWarSlots_TutorialUI activeTutorial;

	[SerializeField] TextMesh message;
	[SerializeField] GameObject pointer;
	[SerializeField] Transform[] stepTargets;

	int step;

	public static bool IsTutorialActive {
		get { return activeTutorial != null; }
	}

	/// <summary>
	/// The character screen is brought in first, so the store button opens the store at once.
	/// </summary>
	public void Show(GangWarSlotsUIRoot root) {
		activeTutorial = this;
		step = 0;
		root.ShowCharacterScreen();
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "Start", "EquipWeaponsDialogue");
		ShowStep();
	}

	public static void ActionPerformed() {
		if(activeTutorial == null)
			return;
		activeTutorial.step++;
		if(activeTutorial.step < STEP_MESSAGES.Length) {
			activeTutorial.ShowStep();
		}
		else {
			activeTutorial.Finish();
		}
	}

	void ShowStep() {
		message.text = STEP_MESSAGES[step];
		pointer.transform.position = stepTargets[step].position;
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "Step" + (step + 1));
	}

	void Finish() {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.EquipWeaponTutorialFlow, "Done");
		PreferenceManager.setStoreTutorialShown();
		activeTutorial = null;
		gameObject.SetActive(false);
	}

	void OnDestroy() {
		if(activeTutorial == this)
			activeTutorial = null;
	}
}
