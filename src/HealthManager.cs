using UnityEngine;

public class HealthManager : MonoBehaviour {

    public float maxSecToRefillHealth = 6000f;
    public float maxHealth = 100;

    private bool waitingForSync = true;

    private static HealthManager instance = null;
    /// <summary>
    /// Static accessors read the first instance, so they fail before Start has run.
    /// </summary>
    public static float HealthValue{ get { return healthValue * instance.maxHealth; } }
    public static float HealthValueMax { get { return  instance.maxHealth; } }
    public static float HealthPercentage { get { return healthValue; } }
    public static float RemainingSeconds { get { return  (1-healthValue)*instance.maxSecToRefillHealth; } }
    private static float healthValue;
    private static float healthValuePreviousSession;

    private float secondsPlayed;
    private bool isReady = false;

   
   

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
        }
       
    }

	// Use this for initialization
	void Start () {

        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
		DontDestroyOnLoad(this.gameObject);

    }
	
	// Update is called once per frame
	void Update () {

        secondsPlayed += Time.deltaTime;
        if (secondsPlayed >= maxSecToRefillHealth)
        {
            secondsPlayed = maxSecToRefillHealth;
            // Sends one sync per time the bar fills; it re-arms only after health drops below full
            // again.
            if (waitingForSync == true)
            {
                // No sync is sent until server values have been applied through SetHealthValues.
                if (isReady)
                {
                    waitingForSync = false;
                    ServerCallHandler.SyncEnergyHealthStamina(this, 10, HealthManager.HealthValue, StaminaManager.StaminaValue);
                }
            }
        }
        else 
        {
            waitingForSync = true;
        }

        // Health is the fraction of the refill time elapsed, for example 3000 of 6000 seconds
        // gives 0.5.
        healthValue = secondsPlayed / maxSecToRefillHealth;
    }

    private void FillHealthLocal()
    {
        // fills to max health 
        secondsPlayed = maxSecToRefillHealth;
        healthValue = secondsPlayed / maxSecToRefillHealth;


    }

    private void SetHealthLocal(float curH, float maxH, float timeToFillOne)
    {
        //get the secs from val
        secondsPlayed = curH * timeToFillOne;

        // set the max health value
        maxHealth = maxH;
        // update new value of time to fill
        maxSecToRefillHealth = maxH * timeToFillOne;

        //calc health value from secs played and time to refill
        healthValue = secondsPlayed / maxSecToRefillHealth;

        // ready for sync
        isReady = true;
        // Treated as full here so that a value the server already reports as full does not trigger
        // another sync.
        if (healthValue >= 0.99f)
        {
            waitingForSync = false;
        }
    }
    private void SetHealthLocal(float curH)
    {
        //calculate secs played based in current energy
        secondsPlayed = curH * (maxSecToRefillHealth / maxHealth);

        //calc health value from secs played and time to refill
        healthValue = secondsPlayed / maxSecToRefillHealth;
       

        // ready for sync
        isReady = true;
        if (healthValue >= 0.99f)
        {
            waitingForSync = false;
        }

    }

    public static void FillHealth()
    {
        instance.FillHealthLocal();
    }
    public static void SetHealthValues(float curH, float maxH , float timeToFillOne)
    {
        instance.SetHealthLocal(curH, maxH, timeToFillOne);
    }

    public static void SetHealthValues(float curH)
    {
        instance.SetHealthLocal(curH);
    }

    private bool DeductHealthLocal(float val)
    {
        healthValue -= (val / maxHealth);
        // On going below zero the timer is left as it was, so the next Update recomputes health
        // from the old secondsPlayed; true signals that health ran out.
        if (healthValue < 0f)
        {
            healthValue = 0f;
            return true;
        }
        //Reset the timer to the actual value
        secondsPlayed = maxSecToRefillHealth * healthValue;
        return false;
    }
    
    public static bool DeductHealth(float val)
    {
        return instance.DeductHealthLocal(val);
    }


}
