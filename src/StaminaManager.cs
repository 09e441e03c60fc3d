/*
 * Singleton component that refills stamina over time. secondsPlayed builds up each frame up to
 * maxSecToRefillStamina, and staminaValue is worked out from it as a 0 to 1 fraction. Static
 * accessors turn that fraction into absolute units through the instance's maxStamina. Server
 * values come in through SetStaminaValues, which also sets isReady. Once stamina is full and
 * isReady is set, Update calls ServerCallHandler.SyncEnergyHealthStamina once, and it calls again
 * only after stamina has dropped below full. Every static member uses the instance assigned in
 * Start, so it must not be called before that.
 */
using UnityEngine;

public class StaminaManager : MonoBehaviour {
	
	/// <summary>
	/// This is assigned in Start, not in Awake, so calling a static member in another component's
	/// Awake, before this Start has run, dereferences null.
	/// </summary>
	private static StaminaManager instance = null;

	/// <summary>
	/// This is the fill fraction, 0 to 1. Update rebuilds it from secondsPlayed every frame, so any
	/// change has to go through secondsPlayed to last.
	/// </summary>
	private static float staminaValue;
	private static float fuelValuePreviousSession;
	
	private float secondsPlayed;

	//Fuel contants
	public float maxSecToRefillStamina = 600; //600sec, 10min
	public float maxStamina = 100;
	public float energyPerLevel = 10;

	/// <summary>
	/// waitingForSync lets only one sync go out per time stamina is full. isReady holds syncing
	/// back until server values have been applied.
	/// </summary>
	private bool waitingForSync = true;
	private bool isReady = false;

	#region Properties
	public static float StaminaValue {
		get {
			return staminaValue * instance.maxStamina;
		}
	}
	
	
	public static float StaminaValueMax {
		get {
			return instance.maxStamina;
		}
	}
	
	public static float StaminaPercentage {
		get {
			return staminaValue;
		}
	}

	public static float RemainingSeconds {
		get {
			// Example: at 0.25 full with 600 seconds for a full bar, 450 seconds remain.
			return (1f-staminaValue)*instance.maxSecToRefillStamina;
		}
	}

	/// <summary>
	/// Time left until the fractional part of staminaValue*10 next rolls over, a tenth of the
	/// bar. At 0.35 with 600 seconds to fill, it gives 60*(1-0.5)=30 seconds.
	/// </summary>
	public static float TimeTillNextStamina {
		get {
			float tempSV = staminaValue*10f;
			tempSV -= (int)tempSV;
			return (instance.maxSecToRefillStamina/10f)*(1f-tempSV);
		}
	}
	#endregion

	void Awake() {
		if (Application.platform == RuntimePlatform.Android) {
			print("Hook for android");
		}
	}

	// Use this for initialization
	void Start () {
		// A second copy destroys itself, so the first instance, which survives scene loads, stays
		// the only one.
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		secondsPlayed += Time.deltaTime;
		// secondsPlayed is capped so that staminaValue never goes above 1.
		if(secondsPlayed>=maxSecToRefillStamina) {
			secondsPlayed = maxSecToRefillStamina;
			if(waitingForSync && isReady) {
				waitingForSync = false;
				ServerCallHandler.SyncEnergyHealthStamina(this, 10f, HealthManager.HealthValue, StaminaValue);
			}
		}
		else {
			// Dropping below full re-arms the sync for the next time stamina fills.
			waitingForSync = true;
		}
		staminaValue = secondsPlayed/maxSecToRefillStamina;
	}
	
	

	private void FillStaminaLocal() {
		secondsPlayed = maxSecToRefillStamina;
		staminaValue = secondsPlayed/maxSecToRefillStamina;
	}

	private void SetStaminaLocal(float curE, float maxE, float timeToFillOne) {
		// Example: curE 30, maxE 100 and timeToFillOne 6 give 180 seconds out of 600, which is a
		// value of 0.3.
		secondsPlayed = curE*timeToFillOne;
		maxStamina = maxE;
		maxSecToRefillStamina = maxE*timeToFillOne;
		staminaValue = secondsPlayed/maxSecToRefillStamina;
		isReady = true;
		if(StaminaValue >= 0.99f) {
			waitingForSync = false;
		}
	}

	private void SetStaminaLocal(float curE) {
		// Works out seconds per unit from the current settings. For example, curE 50 with 600
		// seconds and 100 max gives 300 seconds, which is 0.5.
		secondsPlayed = curE*(maxSecToRefillStamina/maxStamina);
		staminaValue = secondsPlayed/maxSecToRefillStamina;
		isReady = true;
		if(staminaValue >= 0.99f) {
			waitingForSync = false;
		}
	}
	
	
	public static void FillStamina() {
		instance.FillStaminaLocal ();
	}

	public static void SetStaminaValues(float curE, float maxE, float timeToFillOne) {
		instance.SetStaminaLocal (curE, maxE, timeToFillOne);
	}

	public static void SetStaminaValues(float curE) {
		instance.SetStaminaLocal (curE);
	}

	private void UseStaminaLocal() {
		// With the default 10 per level and a maximum of 100, each call takes off 0.1.
		// secondsPlayed is updated to match, because otherwise the next Update would bring back
		// the old value.
		staminaValue -= energyPerLevel/maxStamina;
		if(staminaValue<0) staminaValue = 0;
		secondsPlayed = maxSecToRefillStamina*staminaValue;
	}
	
	public static void UseStamina() {
		instance.UseStaminaLocal ();
	}

	public static bool HasEnoughStaminaToPlay() {
		// The comparison is strict: with energyPerLevel 10, having exactly 10 stamina is not
		// enough to play.
		if(StaminaValue > instance.energyPerLevel) return true;
		else return false;
	}

	
	void OnApplicationQuit () {
		PreferenceManager.setGameCloseTime ();
	}
}
