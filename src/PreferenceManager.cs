/*
 * Static wrapper over Unity PlayerPrefs that saves player progress and settings under fixed string
 * keys. Most getters pass their own default for when the key is absent: 1 for the level counters,
 * the BASE_ constants for health, power and kill shots, and 0 or 1 for flags. Flags are stored as
 * ints and read back by comparing with 1. The XP level is not stored but computed: getXP_LEVEL
 * looks up the xp in a threshold table and, past the table's end, extends the thresholds with a
 * step that grows each level.
 */
using UnityEngine;

public class PreferenceManager
{

	/// <summary>
	/// This is a static field, not a const, so assigning a new string changes the key that
	/// HasRatedUs reads and writes.
	/// </summary>
	public static string Has_Rated_Us = "Has_Rated_Us";

	public const int RATE_US_COINS = 30;

	private const string K_XP = "experience";
	/// <summary>
	/// This key is read and written only through getXP_Prev and setXP_Prev, whose getter returns -1
	/// when the key is absent.
	/// </summary>
	private const string K_XP_Prev_Max = "experiencePrevAfter99";
	private const string K_XP_LEVEL = "experienceLEVEL";


	private const string K_Level= "Level";
	private const string K_Hunts="Hunts";
	private const string K_Random_Level= "RandomLevel";
	private const string K_Special_Level= "SpecialLevel";

	private const string K_AirGunRate1= "AirGunRate1";
	private const string K_AirGunRate2= "AirGunRate2";
	private const string K_AirGunRate3= "AirGunRate3";
	private const string K_AirGunRate4= "AirGunRate4";
	private const string K_AirGunRate5= "AirGunRate5";
	private const string K_AirGunCapacity= "AirGunCapacity";
	private const string K_AirGunReloadTime="AirGunReloadTime";
	private const string K_AirGunZoom="AirGunZoom";
	private const string K_AirGunStability="AirGunStability";
	private const string K_AirGunDamage="AirGunDamage";

	private const string K_AirGunCapacityLevel	= "AirGunCapacityLevel";
	private const string K_AirGunZoomLevel		= "AirGunZoomLevel";
	private const string K_AirGunStabilityLevel	= "AirGunStabilityLevel";
	private const string K_AirGunDamageLevel	= "AirGunDamageLevel";

	private const string K_GrenadeGunRate= "GrenadeGunRate";
	private const string K_GrenadeGunAttack= "GrenadeGunAttack";
	private const string K_HeadShot = "HeadShot";
	private const string K_KillShots = "KillShots";
	private const string K_DistanceShot = "DistanceShot";
	private const string K_UnTouchable = "Untouchable";

	private const string K_MinesLevel= "MinesLevel";
	private const string K_Atillary= "AtillaryLevel";
	private const string K_AirStrike= "AirStrikeLevel";
	private const string K_Invisiability= "InvisiabilityLevel";


	private const string K_PlayerCash= "PlayerCash";
	private const string K_PlayerCoins= "PlayerCoins";
	private const string K_PlayerHealth= "PlayerHealth";
	private const string K_PlayerPower= "PlayerPower";

	private const string K_SelectedGun="SelectedGun";
	private const string K_GunLockStatus="GunLocked";
	private const string K_GunUpGrading="GunUpgrading";
	private const string K_GameTutorial= "GameTutorial";
	private const string K_Level3Tutorial= "Level3Tutorial";

	private const string K_Level5Tutorial = "Level5Tutorial";

	private const string K_StoreTutorial= "StoreTutorial";

	public const string Has_LogIn = "Has_LogIn";

	public const string ADS_REMOVED = "Ads_Removed";

	/**********Airgun constants Starts***********/
	public const int BASE_AIR_GUN_ATTACK_1			= 5;
	public const int BASE_AIR_GUN_ATTACK_2			= 7;
	public const int BASE_AIR_GUN_ATTACK_3			= 10;
	public const int BASE_AIR_GUN_ATTACK_4			= 14;

	/// <summary>
	/// The tiered constants grow with the tier number, except the reload times, which drop by 0.5
	/// from 5 to 3.
	/// </summary>
	public const int BASE_AIR_GUN_RATE_1			= 70;
	public const int BASE_AIR_GUN_RATE_2			= 120;
	public const int BASE_AIR_GUN_RATE_3			= 200;
	public const int BASE_AIR_GUN_RATE_4			= 300;
	public const int BASE_AIR_GUN_RATE_5			= 450;

	public const int BASE_AIR_GUN_CAPACITY_1		= 40;
	public const int BASE_AIR_GUN_CAPACITY_2		= 55;
	public const int BASE_AIR_GUN_CAPACITY_3		= 75;
	public const int BASE_AIR_GUN_CAPACITY_4		= 100;
	public const int BASE_AIR_GUN_CAPACITY_5		= 130;

	public const float BASE_AIR_GUN_RELOAD_TIME_1	= 5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_2	= 4.5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_3	= 4f;
	public const float BASE_AIR_GUN_RELOAD_TIME_4	= 3.5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_5	= 3f;
	public const float STEP_RELOAD_UPDATE 			= 0.1f;

	/**********Airgun constants Ends***********/

	/**********Grenadegun constants Starts***********/
	public const int BASE_GRENADE_GUN_ATTACK		= 40;
	public const int BASE_GRENADE_GUN_RATE			= 10;
	/**********Grenadegun constants Ends***********/

	public const int BASE_CASH						= 1200;
	public const int BASE_COINS						= 24;
	/// <summary>
	/// BASE_HEALTH and BASE_POWER are the fallbacks for getPlayerHealth and getPlayerPower, so a
	/// fresh install reads 100 for each.
	/// </summary>
	public const int BASE_HEALTH					= 100;
	public const int BASE_POWER						= 100;
	public const int BASE_InvisiabilityLevel		= 1;
	public const int BASE_AirStrikeLevel			= 1;
	public const int BASE_AtillaryLevel				= 1;
	public const int BASE_MinesLevel				= 1;
	public const int BASE_HeadShot					= 0;
	public const int BASE_KillShot					= 0;
	public const int BASE_DistanceShot				= 0;
	public const int BASE_Untouchable				= 0;
	private const string K_Promo					= "PromoWeapon";

	private const string SOUND = "sound";
	private const string MUSIC = "music";
	private const string NOTIFICATION = "NOTIFICATION";

	private const string LEADERBOARDCOUNT = "LEADERBOARDCOUNT";
	/// <summary>
	/// This is the cap that ShouldShowLeaderboard compares its saved counter against.
	/// </summary>
	private const int leaderboardShowCount = 5;

	private const string GAME_CLOSE_TIME = "gameclosetime";

	/// <summary>
	/// This is the prefix of the keys that setGenericTimerValue and getGenericTimerValue build.
	/// </summary>
	private const string Fuel_VALUE_TAG = "adrenalineValue";

	private const string News_JSON_TAG = "NEWSJSON";

	public struct XP_DETAILS
	{
		public int level;
		public int xp;
		public int xpLimit;
	}

	/// <summary>
	/// Thresholds for each level: level i covers xp from entry i-1 up to, but not including, entry
	/// i. The first entry of -1 lets xp 0 land in level 1. The table has 100 entries, so it covers
	/// levels 1 to 99, and higher xp is handled by the loop in getXP_LEVEL.
	/// </summary>
	private static int[] MAX_XP_VALS = { -1, 2, 6, 15, 25, 35, 50, 65, 85, 105, 130, 155, 180, 210, 240, 270, 300, 335, 370, 405, 440, 475, 515, 555, 595, 635, 675, 715, 760, 805, 850, 895, 940, 985, 1030, 1080, 1130, 1180, 1230, 1280, 1330, 1380, 1430, 1485, 1540, 1595, 1650, 1705, 1760, 1815, 1870, 1925, 1990, 2055, 2120, 2185, 2250, 2315, 2380, 2445, 2510, 2575, 2650, 2725, 2800, 2875, 2950, 3025, 3100, 3175, 3250, 3325, 3400, 3485, 3570, 3655, 3740, 3825, 3910, 3995, 4080, 4165, 4250, 4335, 4420, 4505, 4600, 4695, 4790, 4885, 4980, 5075, 5170, 5265, 5360, 5455, 5550, 5645, 5740, 5835 };

	public static void setLevelNumber(int pLevelNumber)
	{
		PlayerPrefs.SetInt (K_Level,pLevelNumber);
	}
	public static int getLevelNumber()
	{
		// Returns 1, not 0, when nothing is saved, so level numbering starts at 1.
		return PlayerPrefs.GetInt (K_Level,1);
	}

	public static void setHuntsNumber(int pHuntsNumber)
	{
		PlayerPrefs.SetInt (K_Hunts,pHuntsNumber);
	}
	public static int getHuntsNumber()
	{
		return PlayerPrefs.GetInt (K_Hunts,1);
	}

	public static void setRandomLevelNumber(int pRandomLevelNumber)
	{
		PlayerPrefs.SetInt (K_Random_Level,pRandomLevelNumber);
	}
	public static int getRandomLevelNumber()
	{
		return PlayerPrefs.GetInt (K_Random_Level,1);
	}

	public static void setSpecialLevelNumber(int pSpecialLevelNumber)
	{
		PlayerPrefs.SetInt (K_Special_Level,pSpecialLevelNumber);
	}
	public static int getSpecialLevelNumber()
	{
		return PlayerPrefs.GetInt (K_Special_Level,1);
	}

	public static void setPlayerHealth(int pHealth)
	{
		PlayerPrefs.SetInt (K_PlayerHealth,pHealth);
	}
	public static int getPlayerHealth()
	{
		return PlayerPrefs.GetInt (K_PlayerHealth, BASE_HEALTH);
	}
	/// <summary>
	/// Adds the signed delta to the stored value, or to BASE_HEALTH if nothing is stored, and
	/// applies no upper or lower bound.
	/// </summary>
	public static void UpdatePlayerHealth(int pHealth)
	{
		setPlayerHealth (getPlayerHealth () + pHealth);
	}

	public static void setPlayerPower(int pPower)
	{
		PlayerPrefs.SetInt (K_PlayerPower,pPower);
	}
	public static int getPlayerPower()
	{
		return PlayerPrefs.GetInt (K_PlayerPower,BASE_POWER);
	}
	public static void UpdatePlayerPower(int pPower)
	{
		// Works like UpdatePlayerHealth: it reads the current value, adds the delta and writes the
		// result back, with no clamping.
		setPlayerPower (getPlayerPower () + pPower);
	}

	public static bool getGameTutorialShowin()
	{
		return PlayerPrefs.GetInt (K_GameTutorial, 0) == 1;
	}

	public static void setGameTutorialShown()
	{
		PlayerPrefs.SetInt (K_GameTutorial, 1);
	}

	public static bool getLevel3TutorialShowin()
	{
		return true;
	}

	public static void setLevel3TutorialShown()
	{
		PlayerPrefs.SetInt (K_Level3Tutorial, 1);
	}

	public static bool getLevel5TutorialShowin()
	{
		return true;
	}

	public static void setLevel5TutorialShown()
	{
		PlayerPrefs.SetInt (K_Level5Tutorial, 1);
	}

	public static bool getStoreTutorialShown()
	{
		return PlayerPrefs.GetInt (K_StoreTutorial, 0) == 1;
	}

	public static void setStoreTutorialShown()
	{
		PlayerPrefs.SetInt (K_StoreTutorial, 1);
	}

	public static bool getIsPromoShown()
	{
		return PlayerPrefs.GetInt (K_Promo, 0) == 1;
	}

	public static void setIsPromoShown()
	{
		PlayerPrefs.SetInt (K_Promo, 1);
	}

	public static bool HasRatedUs {
		get {
			return PlayerPrefs.GetInt (Has_Rated_Us, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (Has_Rated_Us, 1);
		}
	}

	public static bool HasLogIn {
		get {
			return PlayerPrefs.GetInt (Has_LogIn, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (Has_LogIn, 1);
		}
	}

	public static bool AdsRemoved {
		get {
			return PlayerPrefs.GetInt (ADS_REMOVED, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ADS_REMOVED, 1);
		}
	}

	public static bool getSoundStatus() {
		return PlayerPrefs.GetInt (SOUND, 1) == 1;
	}
	
	public static void setSoundStatus(bool flag) {
		PlayerPrefs.SetInt (SOUND, (flag) ? 1 : 0);
	}
	
	public static bool getMusicStatus() {
		return PlayerPrefs.GetInt (MUSIC, 1) == 1;
	}
	
	public static void setMusicStatus(bool flag) {
		PlayerPrefs.SetInt (MUSIC, (flag) ? 1 : 0);
	}
	
	public static bool getNotificationStatus() {
		return PlayerPrefs.GetInt (NOTIFICATION, 1) == 1;
	}
	
	public static void setNotificationStatus(bool flag) {
		PlayerPrefs.SetInt (NOTIFICATION, (flag) ? 1 : 0);
	}

	public static bool ShouldShowLeaderboard() {

		// The counter is saved on every call, so it keeps counting across sessions.
		int count = PlayerPrefs.GetInt (LEADERBOARDCOUNT,0);
		PlayerPrefs.SetInt (LEADERBOARDCOUNT, ++count);

		// The increment happens before this test, so the first four calls (counts 1 to 4) return
		// true and every call from the fifth on returns false.
		if(count < leaderboardShowCount) {
			return true;
		}
		else{
			return false;
		}
	}
	public static void setKillShot(int pKillShot)
	{
		PlayerPrefs.SetInt(K_KillShots,pKillShot);
	}
	public static void upgradeKillShots(int pKillshot)
	{
		// Adds to the stored total; when the key is absent, the base value of 0 is used.
		setKillShot (getKillShots () + pKillshot);
	}
	public static int getKillShots()
	{
		return PlayerPrefs.GetInt(K_KillShots,BASE_KillShot);
	}

	private static void setXP(int xp) {
		PlayerPrefs.SetInt (K_XP, xp);
	}

	public static int getXP() {
		return PlayerPrefs.GetInt (K_XP, 0);
	}

	private static void setXP_LEVEL(int lvl) {
		PlayerPrefs.SetInt (K_XP_LEVEL, lvl);
	}

	public static int getXP_LEVEL() {
		int xp, xpLim, xpMinLim;
		// This overload throws away the xp and bound out-values and returns only the level.
		return getXP_LEVEL (out xp, out xpLim, out xpMinLim);
	}

	public static int getXP_LEVEL(out int xp, out int xpLim, out int xpMinLim) {
		// The xp comes from Constants.getPlayerXp(), not from the K_XP value that getXP returns.
		xp = Constants.getPlayerXp ();
		for (int i = 0; i < MAX_XP_VALS.Length; i++) {
			// Example: for xp 10, the test first passes at i=3 (10 < 15), so the level is 3 with
			// bounds 6 and 15. For xp 0, the level is 1, and its lower bound of -1 is raised to 0.
			if(xp < MAX_XP_VALS[i]) {
				xpMinLim = MAX_XP_VALS[i-1];
				xpLim = MAX_XP_VALS[i];
				if(xpMinLim<0) xpMinLim = 0;
				return i;
			}
		}
		// Past the table, the last gap (5835 - 5740 = 95) is the starting step. Each new level
		// adds 110 more to the step.
		int val = MAX_XP_VALS[MAX_XP_VALS.Length-1];
		int val_prev = MAX_XP_VALS[MAX_XP_VALS.Length-2];
		int val_diff = val - val_prev;
		int add_val = 110;
		int level_start = 99;
		// As in the table, xp equal to a bound moves to the next level.
		while(xp >= val) {
			val_prev = val;
			// Example: xp 5900 takes one pass, so val becomes 5835 + 95 + 110 = 6040 and the level
			// is 100. The next bound would be 6040 + 205 + 110 = 6355.
			val = val + val_diff + add_val;
			val_diff = val - val_prev;
			level_start++;
		}
		xpLim = val;
		xpMinLim = val_prev;
		return level_start;
	}

	private static void setXP_Prev(int lvl) {
		PlayerPrefs.SetInt (K_XP_Prev_Max, lvl);
	}

	public static int getXP_Prev() {
		return PlayerPrefs.GetInt (K_XP_Prev_Max, -1);
	}

	public static void setGameCloseTime() {
	}

	public static System.DateTime getGameCloseTime() {
		return System.DateTime.MinValue;
	}


	public static void setEnergyValue(float value) {
	}
	
	public static float getEnergyValue() {
		return 0;
	}

	public static void setGenericTimerValue(string id, float value) {
		// The key joins the prefix, the text "Generic" and the id, so each id has its own float
		// that defaults to 0.
		PlayerPrefs.SetFloat (Fuel_VALUE_TAG + "Generic" + id, value);
	}

	public static float getGenericTimerValue(string id) {
		return PlayerPrefs.GetFloat (Fuel_VALUE_TAG + "Generic" + id, 0);
	}

	public static void SetNewsJSON(string json) {
		PlayerPrefs.SetString (News_JSON_TAG, json);
	}
	
	public static string GetNewsJSON() {
		// The default "[]" lets a JSON parser read an empty array when no news has been saved.
		return PlayerPrefs.GetString (News_JSON_TAG, "[]");
	}

	public static bool is2ndWin {
		get {
			// Key_2ndWin is a static field set by its initializer before the class is first used,
			// so this property sees it even though it is declared below.
			return PlayerPrefs.GetInt (Key_2ndWin, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt(Key_2ndWin, value ? 1 : 0);
		}
	}

	/// <summary>
	/// This is a mutable public static field, so changing it moves is2ndWin to a different
	/// PlayerPrefs key.
	/// </summary>
	public static string Key_2ndWin = "2ndWin";
}
