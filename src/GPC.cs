using UnityEngine;
using System.Collections.Generic;

public class GPC
{
	public const int NO_PATTERN_FOUND = -404;

	public static bool isDebugMode = false;
	public static int TUTORIAL_STEP_NUMBER = 0;

	public static bool isGameOver;

	// Character Item IDs
	public const string ID_PUNCH = "punch";
	public const string ID_KICK = "kick";
	public const string ID_DYNAMIC = "dynamic";

	// Item IDs
	public const string ID_ITEM1 = "item1";
	public const string ID_ITEM2 = "item2";
	public const string ID_ITEM3 = "item3";

	public static List<string> DUMMY_LIST = new List<string>() { "attack_1", "attack_2", "attack_3", "attack_4", "energy_1", "defense_1", "health_1", "energy_2" };

	public const float MAX_ENERGY = 30;
	public const int COIN_REWARD = 2;

	// AI CONFIG
	public const float AI_SEED_RANDOM = 5;								// higher is more random
	public const float AI_SEED_GREEDY = 1;								// lower is more greedy
	public const float AI_SEED_INTELLIGENT = 3;							// in between (medium)

	public const float PunchEnergyConsuption = 2f;
	public const float KickEnergyConsuption = 2f;

	public static bool inAppShowing = false;
	public const string T_GAMEPLAY = "Gameplay";

	private static Dictionary<string, int> rx;
	private static Dictionary<string, int> ry;
	private static Dictionary<string, int> rz;

	/// <summary>
	/// Only clears the game-over flag; the other static settings keep their values across rounds.
	/// </summary>
	public static void reset()
	{
		isGameOver = false;
	}

	public enum SceneName
	{
		SlotsGameplay,
		MainMenu,
	}

	// Character Animation Types
	public enum CAnim
	{
		Kick,
		Punch,
		Baseball,
		Knuckle,
		Revolver,
		M4,
		Grenade,
		Mace,
		Knife,
		Launcher,
		Axe,
		Brick,
		Chainsaw,
		Crossbow,
		Dynamite,
		Hammer,
		Helmet,
		Hockey,
		Molotov,
		Shuriken,
		Win,
		Die,
	}

	public enum ItemType
	{
		attack,
		defense,
		health,
		energy,
		coin,
		none
	}

	public enum User
	{
		Local,
		Opponent,
	}

    /// <summary>
    /// Any user other than Opponent counts as local.
    /// </summary>
    public static bool isOpponent(SpinnerScript spinner) {
        return spinner.currentUser == User.Opponent;
    }

	public enum EnergyConsumption
	{
		Fifteen = 15,
		TwentyOne = 21,
		TwentyEight = 28,
	}

	public enum Effects
	{
		POW
	}

	public enum AttackItemType 
	{
		Automatic,		// Case when you attack with baseball, gun, knife, gloves etc, 1 slot short type and unlimited hits
		Quantity,		// Case when you attack with granade, molotov, dynamit, crossbow, etc, 2 slot long type and depends on the quantity
		AttackValue,	// Case when you attack with bigger and stronger weapons like chainsaw, axe, mace, etc, 3 slot long and has inflicts fixed amount of damage
		None
	}

	
	/// <summary>
	/// Returns the starting health of a character
	/// </summary>
	public static float getCharacterHealth(string charId)
	{
		float returnValue = 0f;
		switch ( charId )
		{
		case "Character_01" :
			returnValue = 35f;
			break;
		case "Character_02" :
			returnValue = 50f;
			break;
		case "Character_03" :
			returnValue = 70f;
			break;
		case "Character_04" :
			returnValue = 80f;
			break;
		default :
			break;
		}
		return returnValue;
	}
	
	/// <summary>
	/// Unknown ids give 0 damage.
	/// </summary>
	public static float getPunchValue(string charId)
	{
		float returnValue = 0f;
		switch ( charId )
		{
		case "Character_01" :
			returnValue = 5f;
			break;
		case "Character_02" :
			returnValue = 3f;
			break;
		case "Character_03" :
			returnValue = 3f;
			break;
		case "Character_04" :
			returnValue = 3f;
			break;
		default :
			break;
		}
		return returnValue;
	}
	
	/// <summary>
	/// Unknown ids give 0 damage.
	/// </summary>
	public static float getKickValue(string charId)
	{
		float returnValue = 0f;
		switch ( charId )
		{
		case "Character_01" :
			returnValue = 3f;
			break;
		case "Character_02" :
			returnValue = 5f;
			break;
		case "Character_03" :
			returnValue = 6f;
			break;
		case "Character_04" :
			returnValue = 6f;
			break;
		default :
			break;
		}
		return returnValue;
	}

	/// <summary>
	/// Stored in PlayerPrefs under K_PlayCount so it survives sessions; defaults to 0 when never
	/// saved. Setting does not call PlayerPrefs.Save itself.
	/// </summary>
	public static int PlayCount
	{
		get
		{return PlayerPrefs.GetInt(K_PlayCount, 0);}
		set
		{PlayerPrefs.SetInt(K_PlayCount, value);}
	}

	public static string K_PlayCount = "PlayCount";
}
