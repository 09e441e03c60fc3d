/*
 * Serializable record of one gang's account and game state: login data, cash, gold, kill and
 * experience points, level, war results, health, energy and stamina with their maximums,
 * regeneration counters, intervals, request times and the slot list. Most data properties are
 * paired with a Fetch_ boolean, and there are two get-by booleans; this class only stores them and
 * nothing here reads them. Setters either assign straight through or assign and then run a
 * negative-value check whose exception is swallowed. The class itself does not keep current values
 * within their maximums.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class gangBO
{
    
    /// <summary>
    /// Backing fields for the main state; the numeric ones start at 0 and lastRequestedTime starts
    /// at DateTime.MinValue until set.
    /// </summary>
    private long gangId;
    private string _name;
    private string _imei;
    private string email;
    private string password;
    private double cashInHand;
    private int  currentEnergy;
    private int currentHealth;
    private int currentStamina;
    private int maxEnergy;
    private int maxHealth;
    private int maxStamina;
    private int golds;
    private DateTime lastRequestedTime;
    private int buildType;
    private int appType;

    /// <summary>
    /// Fetch_ flags for the stats above; each is an independent bool that starts false and has no
    /// effect on the value it names within this class.
    /// </summary>
    private bool fetch_cashInHand;
    private bool fetch_currentEnergy;
    private bool fetch_currentHealth;
    private bool fetch_currentStamina;
    private bool fetch_maxEnergy;
    private bool fetch_maxHealth;
    private bool fetch_maxStamina;

    private bool fetch_healthCounter;
    private bool fetch_energyCounter;
    private bool fetch_staminaCounter;
    
    private bool _Fetch_healthInterval;
	private bool _Fetch_staminaInterval;
	private bool _Fetch_energyInterval;	
	
	/// <summary>
	/// The counters are doubles, so they can hold fractional amounts, while the matching intervals
	/// further down are ints.
	/// </summary>
	private double healthCounter;
	private double energyCounter;
	private double staminaCounter;
	
	public bool Fetch_cashInHand
	{
	get { return  fetch_cashInHand; }
	set { fetch_cashInHand = value; }
	}
	
	public bool Fetch_currentEnergy
	{
	get { return  fetch_currentEnergy; }
	set { fetch_currentEnergy = value; }
	}
	
	public bool Fetch_currentHealth
	{
	get { return  fetch_currentHealth; }
	set { fetch_currentHealth = value; }
	}
	
	public bool Fetch_currentStamina
	{
	get { return  fetch_currentStamina; }
	set { fetch_currentStamina = value; }
	}
	
	public bool Fetch_maxEnergy
	{
	get { return  fetch_maxEnergy; }
	set { fetch_maxEnergy = value; }
	}
	
	public bool Fetch_maxHealth
	{
	get { return  fetch_maxHealth; }
	set { fetch_maxHealth = value; }
	}
	
	public bool Fetch_maxStamina
	{
	get { return  fetch_maxStamina; }
	set { fetch_maxStamina = value; }
	}
	
    public bool Fetch_healthCounter
    {
        get { return fetch_healthCounter; }
        set { fetch_healthCounter = value; }
    }
    public bool Fetch_energyCounter
    {
        get { return fetch_energyCounter; }
        set { fetch_energyCounter = value; }
    }
    public bool Fetch_staminaCounter
    {
        get { return fetch_staminaCounter; }
        set { fetch_staminaCounter = value; }
    }
	public bool Fetch_healthInterval
	{
	get { return  _Fetch_healthInterval; }
	set { _Fetch_healthInterval = value; }
	}
	
	public bool Fetch_staminaInterval
	{
	get { return  _Fetch_staminaInterval; }
	set { _Fetch_staminaInterval = value; }
	}
	
	public bool Fetch_energyInterval
	{
	get { return  _Fetch_energyInterval; }
	set { _Fetch_energyInterval = value; }
	}
	
    /// <summary>
    /// The value is written before the check, so a negative input such as -2.5 is stored; the
    /// exception thrown for it is caught at once by the empty catch, so this setter never lets an
    /// exception reach the caller.
    /// </summary>
    public double HealthCounter
    {
        get { return healthCounter; }
        set
        {
            try
            {
            healthCounter= value;
            if (healthCounter < 0)
                {
                    throw new Exception("healthCounter missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
	
	/// <summary>
	/// Same assign-then-check pattern as HealthCounter: setting EnergyCounter to -1 leaves
	/// energyCounter at -1 with no error raised.
	/// </summary>
	public double EnergyCounter
    {
        get { return energyCounter; }
        set
        {
            try
            {
            energyCounter = value;
            if (energyCounter < 0)
                {
                    throw new Exception("energyCounter missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
    
    /// <summary>
    /// StaminaCounter follows the same pattern: 0 and positive values pass the check, and negative
    /// ones are kept without any error.
    /// </summary>
    public double StaminaCounter
    {
        get { return staminaCounter; }
        set
        {
            try
            {
            staminaCounter= value;
            if (staminaCounter < 0)
                {
                    throw new Exception("staminaCounter missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
	
    /// <summary>
    /// The current stats use the swallowed check too; setting CurrentEnergy to -3 stores -3, so
    /// readers must not assume a non-negative value.
    /// </summary>
    public int CurrentEnergy
    {
        get { return currentEnergy; }
        set
        {
            try
            {
            currentEnergy = value;
            if (currentEnergy < 0)
                {
                    throw new Exception("currentEnergy missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
    
	/// <summary>
	/// DefaultValue(-1) only describes a default to tools that read the attribute, such as some
	/// serializers; it does not initialise currentHealth, which starts at 0 like any int field.
	/// </summary>
	[System.ComponentModel.DefaultValue(-1)]
    public int CurrentHealth
    {
        get { return currentHealth; }
        set
        {
            try
            {
            currentHealth = value;
            if (currentHealth < 0)
                {
                    throw new Exception("currentHealth missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
    public int CurrentStamina
    {
        get { return currentStamina; }
        set
        {
            try
            {
            currentStamina = value;
            if (currentStamina < 0)
                {
                    throw new Exception("currentStamina missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
    
    /// <summary>
    /// MaxEnergy and MaxHealth assign directly with no negative check, unlike MaxStamina below; all
    /// three accept any int, but only MaxStamina runs the swallowed check.
    /// </summary>
    public int MaxEnergy
    {
        get { return maxEnergy; }
        set
        {
        maxEnergy = value;
        }
    }
    
    public int MaxHealth
    {
        get { return maxHealth; }
        set
        {
        maxHealth = value;
        }
    }
    public int MaxStamina
    {
        get { return maxStamina; }
        set
        {
            try
            {
            maxStamina= value;
            if (maxStamina < 0)
                {
                    throw new Exception("maxStamina missing...");
                }
            }
            catch (System.Exception )
            {																			
            }        
        }
    }
	/// <summary>
	/// The intervals are plain ints with no range check; zero or negative values are stored as
	/// given.
	/// </summary>
	private int _healthInterval;
		public int healthInterval
        {
            get { return _healthInterval; }
            set { _healthInterval = value; }
        }
		
		private int _staminaInterval;		
        public int staminaInterval
        {
            get { return _staminaInterval; }
            set { _staminaInterval = value; }
        }
		
		private int _energyInterval;
        public int energyInterval
        {
            get { return _energyInterval; }
            set { _energyInterval = value; }
        }
 
	
    private bool fetch_name;
    private bool fetch_gangId;
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

	public bool Fetch_name
	{
	get { return fetch_name; }
	set { fetch_name = value; }
	}

    public bool Fetch_gangId
    {
        get { return fetch_gangId; }
        set { fetch_gangId = value; }
    }

    

    /// <summary>
    /// GangId uses the swallowed negative check as well; because the field is a long, ids beyond
    /// the int range, e.g. 3000000000, fit without overflow.
    /// </summary>
    public long GangId
    {
        get { return gangId; }
        set
        {
        try
            { 
            gangId = value;
            if (gangId < 0)
                {
                    throw new Exception("gangId missing...");
                }
            }
            catch (System.Exception )
            {																			
            }
        }
    }
	
	/// <summary>
	/// imei has no matching Fetch_ flag and no check; the separate getByImei bool further down is
	/// only stored.
	/// </summary>
	public string imei
    {
        get { return _imei; }
        set { _imei = value; }
    }
	
	/// <summary>
	/// AppType repeats the assign-then-check pattern, while BuildType below assigns straight
	/// through, so only AppType checks for negative input.
	/// </summary>
	public int AppType
    {
        get { return appType; }
        set
        {
        try
        {
            appType = value;
            if (appType < 0)
            {
                throw new Exception("appType missing...");
            }
        }
        catch (System.Exception)
        {
        }
        }
    }
	
    
    private bool getByEamil;

    /// <summary>
    /// getByemail is a bool that starts false and that nothing in this class reads; it has no
    /// Fetch_ counterpart.
    /// </summary>
    public bool getByemail
    {
        get { return getByEamil; }
        set { getByEamil = value; }
    }
    
    private bool fetch_email;

    public bool Fetch_email
    {
        get { return fetch_email; }
        set { fetch_email = value; }
    }

    private bool fetch_password;
    public bool Fetch_password
    {
        get { return fetch_password; }
        set { fetch_password = value; }
    }

    public string Email
    {
        get { return email; }
        set { email = value; }
    }

    /// <summary>
    /// Passwrod stores and returns the password field exactly as given; the class applies no change
    /// to it.
    /// </summary>
    public string Passwrod
    {
        get { return password; }
        set { password = value; }
    }

   

    /// <summary>
    /// LastRequestedTime and the three per-stat request times below are separate DateTime values;
    /// setting one does not update the others, and unset ones read as DateTime.MinValue.
    /// </summary>
    public DateTime LastRequestedTime
    {
        get { return lastRequestedTime; }
        set { lastRequestedTime = value; }
    }
	
	private DateTime last_requestedtime_energy;
    public DateTime Last_requestedtime_energy
    {
        get { return last_requestedtime_energy; }
        set { last_requestedtime_energy = value; }
    }
	
	private DateTime last_requestedtime_stamina;
    public DateTime Last_requestedtime_stamina
    {
        get { return last_requestedtime_stamina; }
        set { last_requestedtime_stamina = value; }
    }
	
	private DateTime last_requestedtime_health;
    public DateTime Last_requestedtime_health
    {
        get { return last_requestedtime_health; }
        set { last_requestedtime_health = value; }
    }

    private bool fetch_lastRequestedTime;

    public bool Fetch_lastRequestedTime
    {
        get { return fetch_lastRequestedTime; }
        set { fetch_lastRequestedTime = value; }
    }

    private bool fetch_appType;

    public bool Fetch_appType
    {
        get { return fetch_appType; }
        set { fetch_appType = value; }
    }

    private bool fetch_buildType;

    public bool Fetch_buildType
    {
        get { return fetch_buildType; }
        set { fetch_buildType = value; }
    }
    
    public int BuildType {
		get { return buildType; }
		set { buildType = value; }
	}


    /// <summary>
    /// CashInHand is a double with no check, so negative or fractional amounts such as -12.5 are
    /// stored as given.
    /// </summary>
    public double CashInHand
    {
        get { return cashInHand; }
        set { cashInHand = value; }
    }
	
	/// <summary>
	/// killPoints is a long, so values beyond the int range fit; no negative check applies.
	/// </summary>
	private long _killPoints;
    public long killPoints
    {
        get { return _killPoints; }
        set { _killPoints = value; }
    }

    private bool fetch_killPoints;

    public bool Fetch_killPoints
    {
        get { return fetch_killPoints; }
        set { fetch_killPoints = value; }
    }
    
    /// <summary>
    /// Sessionid has no Fetch_ flag and no check; null is stored as is.
    /// </summary>
    private string sessionid;

    public string Sessionid
    {
        get { return sessionid; }
        set { sessionid = value; }
    }

    /// <summary>
    /// gold and experiencePoints are plain ints with no range check.
    /// </summary>
    private int _gold;

    public int gold
    {
        get { return _gold; }
        set { _gold = value; }
    }

    private bool fetch_gold;

    public bool Fetch_gold
    {
        get { return fetch_gold; }
        set { fetch_gold = value; }
    }

    private int _experiencePoints;

    public int experiencePoints
    {
        get { return _experiencePoints; }
        set { _experiencePoints = value; }
    }

    private bool fetch_experiencePoints;
    public bool Fetch_experiencePoints
    {
        get { return fetch_experiencePoints; }
        set { fetch_experiencePoints = value; }
    }

    private bool _getByImei;

    public bool getByImei
    {
        get { return _getByImei; }
        set { _getByImei = value; }
    }

    /// <summary>
    /// isLevelup is a stored bool with no Fetch_ flag; nothing in this class sets it from Level or
    /// experiencePoints.
    /// </summary>
    private bool _isLevelup;

    public bool isLevelup
    {
        get { return _isLevelup; }
        set { _isLevelup = value; }
    }
    /// <summary>
    /// discount_weapon_shown and avail_discount_weapon_shown are independent ints, each with its
    /// own Fetch_ flag; the class does not relate one to the other.
    /// </summary>
    private int _discount_weapon_shown;
	public int discount_weapon_shown
	{
	get { return  _discount_weapon_shown; }
	set { _discount_weapon_shown = value; }
	}
	
	private bool fetch_discount_weapon_shown;

    public bool Fetch_discount_weapon_shown
    {
        get { return fetch_discount_weapon_shown; }
        set { fetch_discount_weapon_shown = value; }
    }

	private int _avail_discount_weapon_shown;
    public int avail_discount_weapon_shown
{
	get { return  _avail_discount_weapon_shown; }
	set { _avail_discount_weapon_shown = value; }
	}

    private bool fetch_avail_discount_weapon_shown;

    public bool Fetch_avail_discount_weapon_shown
    {
        get { return fetch_avail_discount_weapon_shown; }
        set { fetch_avail_discount_weapon_shown = value; }
    }
	

    /// <summary>
    /// selectedchracterId and Level are plain ints; only selectedchracterId has a Fetch_ flag.
    /// </summary>
    private int _selectedchracterId;
     public int selectedchracterId
    {
         get { return _selectedchracterId; }
         set { _selectedchracterId = value; }
    }

     private bool _Fetch_selectedchracterId;
     public bool Fetch_selectedchracterId
     {
         get { return _Fetch_selectedchracterId; }
         set { _Fetch_selectedchracterId = value; }
     }
    private int _Level;
    public int Level
    {
        get { return _Level; }
        set { _Level = value; }
    }

    /// <summary>
    /// slotsList starts as an empty list, so adds work on a fresh object, but the setter accepts
    /// any list, including null, and stores the reference as given rather than copying it.
    /// </summary>
    private List<slotsBo> _slotsList = new List<slotsBo>();
    public List<slotsBo> slotsList
    {
        get { return _slotsList; }
        set { _slotsList = value; }
    }


    /// <summary>
    /// ispvpactive is an int, not a bool, so any int value is stored; the class gives no meaning to
    /// particular values.
    /// </summary>
    private int _ispvpactive;
    public int ispvpactive
    {
        get { return _ispvpactive; }
        set { _ispvpactive = value; }
    }

    private bool fetch_ispvpactive;
    public bool Fetch_ispvpactive
    {
        get { return fetch_ispvpactive; }
        set { fetch_ispvpactive = value; }
    }

    /// <summary>
    /// warwons and warlost are separate longs with their own flags; no total or ratio is derived
    /// here.
    /// </summary>
    private long _warwons;
    public long warwons
    {
        get { return _warwons; }
        set { _warwons = value; }
    }

    private bool fetch_warwons;
    public bool Fetch_warwons
    {
        get { return fetch_warwons; }
        set { fetch_warwons = value; }
    }

    private long _warlost;
    public long warlost
    {
        get { return _warlost; }
        set { _warlost = value; }
    }

    private bool fetch_warlost;
    public bool Fetch_warlost
    {
        get { return fetch_warlost; }
        set { fetch_warlost = value; }
    }



}
