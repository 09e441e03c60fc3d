using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Session-wide values: the gang and slots cached at login, the weapons list (items and
/// characters by category, each WeaponInfo with this gang's owned count), the next fight's
/// opponent and the leaderboard's timers. No UI here.
/// </summary>
public class Constants {

	public enum Android_Scene {
		LOADING
	}

	public static Android_Scene Current_Scene;
	public static bool isAmazonBuild = false;
	/// <summary>
	/// Set when a fight ends, read by the main menu to reopen the leaderboard.
	/// </summary>
	public static bool isComingFromGameplay = false;

	public static gangBO CachedServerData_GangBO = new gangBO();
	public static List<slotsBo> CachedServerData_Slots = new List<slotsBo>();
	public static WeaponCategory CachedServerData_Weapons = new WeaponCategory();

	/// <summary>
	/// -1 is the bot; set from the fighters list or a news entry for an online fight.
	/// </summary>
	public static int Opponent_Gang_ID = -1;
	public static string Opponent_Selected_Character = "Character_01";
	public static userdataBo Opponent_Data;

	/// <summary>
	/// Seconds left in the leaderboard's day, week and month.
	/// </summary>
	public static double DailyTimer, WeeklyTimer, MonthlyTimer;

	/// <summary>
	/// The name ("Character_0N") of the gang's selected character; needs the weapons list.
	/// </summary>
	public static string SelectedCharacter {
		get { return getNameFromItemID(CachedServerData_GangBO.selectedchracterId); }
		set { CachedServerData_GangBO.selectedchracterId = (int)GetItemInfo(value).id; }
	}

	public static int getPlayerCoins() {
		return CachedServerData_GangBO.gold;
	}

	public static void setPlayerCoins(int coins) {
		CachedServerData_GangBO.gold = coins;
	}

	public static void decrementPlayerCoins(int coins) {
		CachedServerData_GangBO.gold -= coins;
	}

	public static int getPlayerXp() {
		return CachedServerData_GangBO.experiencePoints;
	}

	/// <summary>
	/// Null when no item or character of the weapons list has that name.
	/// </summary>
	public static WeaponInfo GetItemInfo(string name) {
		return FindItem(w => w.name == name);
	}

	public static string getNameFromItemID(int id) {
		WeaponInfo info = FindItem(w => w.id == id);
		return info != null ? info.name : null;
	}

	static WeaponInfo FindItem(System.Predicate<WeaponInfo> match) {
		foreach(List<WeaponInfo> list in CachedServerData_Weapons.weaponList.Values) {
			WeaponInfo info = list.Find(match);
			if(info != null)
				return info;
		}
		return null;
	}

	public static bool getIsItemUnLocked(string name) {
		WeaponInfo info = GetItemInfo(name);
		return info != null && info.count > 0;
	}

	/// <summary>
	/// One more owned, after the server confirmed the purchase.
	/// </summary>
	public static void setIsItemUnLocked(string name) {
		GetItemInfo(name).count++;
	}

	/// <summary>
	/// slot is the 1-based slot holding the item, or 0 when it is in none.
	/// </summary>
	public static bool getIsItemEquipped(string name, out int slot) {
		slotsBo s = CachedServerData_Slots.Find(x => x.Itemname == name);
		slot = s != null ? s.slot : 0;
		return s != null;
	}

	/// <summary>
	/// Puts the item in the 1-based slot, replacing what it held; saved with the next slots update.
	/// </summary>
	public static void setIsItemEquipped(string name, int slot) {
		slotsBo s = CachedServerData_Slots.Find(x => x.slot == slot);
		if(s == null) {
			s = new slotsBo() { slot = slot, gangId = CachedServerData_GangBO.GangId };
			CachedServerData_Slots.Add(s);
		}
		s.Itemname = name;
		s.itemId = (int)GetItemInfo(name).id;
	}
}
