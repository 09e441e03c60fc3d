/*
 * Builds the request objects the client sends to its game server, one static factory per server
 * call. Each factory makes a new request and fills its call_params with the same four base entries
 * (build type 8, app type 2600, a page name naming the server script, and the device IMEI from
 * ServerConstants), then adds that call's own values under keys from RequestParamKeys. All
 * factories except login and registration also read the gang id from
 * Constants.CachedServerData_GangBO when they run, so that cached gang data must be filled before
 * they are used. No network call is made here; callers send the returned object.
 */
using System.Xml.Serialization;

using UnityEngine;




/// <summary>
/// Stateless factory class: each method returns a fresh request, so callers may change the returned
/// call_params without affecting later calls.
/// </summary>
public static class RequestBuilder
{
	#region PARAMTER_KEYS

	/// <summary>
	/// Parameter names as the server expects them; changing a string here changes the name sent by
	/// every factory that uses that key.
	/// </summary>
	public static class RequestParamKeys
	{
		public const string IMEI_Alias = "imeiNumber";
		public const string BuildTypeAlias = "buildType";
		public const string AppTypeAlias = "appType";
		public const string PageNameAlias = "PageName";
		public const string EmailAlias = "eid";
		public const string GangNameAlias = "name";
		public const string GangIDAlias = "gangId";
		public const string ItemIDAlias = "ItemId";
		public const string IsDiscountedAlias = "IsDiscounted";
		/// <summary>
		/// The refill type goes to the server under the plain name "Id", not a refill-specific
		/// name.
		/// </summary>
		public const string RefillTypeAlias = "Id";
		public const string SyncEnergyAlias = "CurrentEnergy";
		public const string SyncHealthAlias = "CurrentHealth";
		public const string SyncStaminaAlias = "CurrentStamina";
		/// <summary>
		/// Sent as 0 by a plain sync and as 1 by mission start and mission complete; see those
		/// factories.
		/// </summary>
		public const string SyncMissionStartStatusAlias = "missionStart";
		public const string SyncMissionTypeAlias = "missionType";
		public const string SyncMissionIDAlias = "missionID";
		public const string MissionCompleteKillPointsAlias = "KillPointsGained";
		public const string MissionCompleteXPPointsAlias = "ExperiencePointsGained";
		public const string MissionCompleteCashAlias = "CashGained";
		public const string MissionCompleteGoldAlias = "GoldGained";
		public const string MissionCompleteResultsAlias = "gangfightResult";
		public const string LeaderboardTypeAlias = "leaderBoardCategory";
		public const string InAppSignatureAlias = "signature";
		public const string InAppJSONDataAlias = "jsonData";
		public const string InAppActionTypeAlias = "actionType";
		public const string InAppOrderIDAlias = "orderId";
		public const string InAppMarketAlias = "market";
		public const string EquipCallTypeAlias = "calltype";
		public const string EquipCallSlotsAlias = "AllSlots";
		public const string OpponentGangIDAlias = "opponentGangid";
		public const string GCMRegisterationIDAlias = "registrationid";
		public const string NewsIDAlias = "newsId";
	}

	#endregion

	#region AUTH


	/// <summary>
	/// Login needs no gang id, only the base entries, so it can run before any gang data is cached.
	/// The `call_params = { ... }` form adds entries to the collection the request constructor
	/// already created rather than replacing it.
	/// </summary>
	public static request GetLoginRequestObject()
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_login.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE}
			}
		};
	}

	/// <summary>
	/// Registration sends the email and gang name exactly as given; nothing here checks them for
	/// null or empty values.
	/// </summary>
	public static request GetRegistrationRequestObject(string email, string gangName)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.PageNameAlias,"gwslot_register.aspx"},
				{RequestParamKeys.EmailAlias,email},
				{RequestParamKeys.GangNameAlias,gangName},
			}
		};
	}


	#endregion

	#region Change Name

	/// <summary>
	/// Sends the new name along with the gang id read from the cache at call time, so the rename
	/// applies to whichever gang is cached when this runs.
	/// </summary>
	public static request GetChangeNameRequestObject (string gangName)
	{
		return new request ()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.PageNameAlias,"gwslot_changeName.aspx"},
				{RequestParamKeys.GangNameAlias,gangName},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
			}
		};
	}

	#endregion

	#region WEAPONS AND FIGHTERS FETCH (IMPORTANT)

	/// <summary>
	/// Asks the server for the weapon list of the cached gang; it differs from the fighter list
	/// request only in the page name.
	/// </summary>
	public static request GetWeaponsRequestObject()
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_getweaponsList.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
			}
		};
	}

	/// <summary>
	/// Same parameters as the weapon list request, sent to the fighter list page.
	/// </summary>
	public static request GetFightersRequestObject()
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_getFighterlist.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},

			}
		};
	}


	#endregion

	#region PURCHASE WEAPON AND REFILL

	/// <summary>
	/// The discount flag is passed as an int, unchanged, under "IsDiscounted"; its allowed values
	/// are not checked here.
	/// </summary>
	public static request GetWeaponsPurchaseRequestObject(int itemID, int discounted)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_store.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.ItemIDAlias,itemID},
				{RequestParamKeys.IsDiscountedAlias,discounted}
			}
		};
	}



	/// <summary>
	/// The refill type goes under the key "Id"; any int is accepted.
	/// </summary>
	public static request GetRefillPurchaseRequestObject(int refillType)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_AvailstatsRefill.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.RefillTypeAlias,refillType}
			}
		};
	}

	#endregion

	#region SYNC AND MISSION START , MISSION COMPLETE

	/// <summary>
	/// Plain stat sync: missionStart is fixed to 0 and the current energy, health and stamina are
	/// sent as given.
	/// </summary>
	public static request GetSyncRequestObject(int energy, int health, int stamina)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_sync.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.SyncMissionStartStatusAlias,0},
				{RequestParamKeys.SyncEnergyAlias, energy},
				{RequestParamKeys.SyncHealthAlias,health},
				{RequestParamKeys.SyncStaminaAlias,stamina}
			}
		};
	}

	/// <summary>
	/// Uses the same page as the plain sync but sets missionStart to 1 and adds the opponent gang
	/// id; that flag is the only difference in the base sync fields.
	/// </summary>
	public static request GetMissionStartRequestObject(int energy, int health, int stamina, int opponentGangID)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_sync.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.SyncMissionStartStatusAlias,1},
				{RequestParamKeys.SyncEnergyAlias, energy},
				{RequestParamKeys.SyncHealthAlias,health},
				{RequestParamKeys.SyncStaminaAlias,stamina},
				{RequestParamKeys.OpponentGangIDAlias,opponentGangID},
			}
		};
	}

	/// <summary>
	/// Reports a finished fight: the same stat fields as a sync with missionStart 1, plus rewards,
	/// the opponent id and the result. Cash is the only double parameter; the other rewards are
	/// ints.
	/// </summary>
	public static request GetMissionCompleteRequestObject
		(int energy,
		 int health,
		 int stamina,
		 int killPoints,
		 int xp,
		 int gold,
		 double cash,
		 int opGangID,
		 bool won)
	{
		// Entries are added one by one instead of in an initializer so that the result entry can
		// be chosen by the if below.
		request request = new request();

		request.call_params.Add(RequestParamKeys.BuildTypeAlias,8);
		request.call_params.Add(RequestParamKeys.AppTypeAlias,2600);
		request.call_params.Add(RequestParamKeys.PageNameAlias,"gwslot_MissionCompleted.aspx");
		request.call_params.Add(RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE);
		request.call_params.Add(RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId);
		request.call_params.Add(RequestParamKeys.SyncMissionStartStatusAlias,1);
		request.call_params.Add(RequestParamKeys.SyncEnergyAlias, energy);
		request.call_params.Add(RequestParamKeys.SyncHealthAlias,health);
		request.call_params.Add(RequestParamKeys.SyncStaminaAlias,stamina);
		request.call_params.Add(RequestParamKeys.MissionCompleteKillPointsAlias,killPoints);
		request.call_params.Add(RequestParamKeys.MissionCompleteXPPointsAlias,xp);
		request.call_params.Add(RequestParamKeys.MissionCompleteGoldAlias,gold);
		request.call_params.Add(RequestParamKeys.MissionCompleteCashAlias,cash);
		request.call_params.Add(RequestParamKeys.OpponentGangIDAlias,opGangID);
		// Turns the bool into the int the server gets: won = true adds gangfightResult 1, won =
		// false adds gangfightResult 0. Exactly one result entry is added either way.
		if(won == true)
		{
			request.call_params.Add(RequestParamKeys.MissionCompleteResultsAlias,1);
		}
		else
		{
			request.call_params.Add(RequestParamKeys.MissionCompleteResultsAlias,0);
		}

		return request;
	}

	#endregion

	#region LEADERBOARD

	/// <summary>
	/// The leaderboard category is passed as an int and sent under "leaderBoardCategory" without
	/// any range check.
	/// </summary>
	public static request GetLoadLeaderboardRequestObject(int leaderboardType)
	{
		return new request()
		{
			call_params = 
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_LeadersBoard.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.LeaderboardTypeAlias,leaderboardType}
			}
		};
	}

	#endregion

	#region INAPP

	/// <summary>
	/// Sends purchase data for server-side checking; the market is fixed to "google", and the JSON
	/// data, signature and order id are passed as given.
	/// </summary>
	public static request GetInAppVerifyRequestObject(int actionType, string jsonData, string signature,string orderID)
	{
		return new request()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_InappGoldPurchase.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.InAppMarketAlias,"google"},
				{RequestParamKeys.InAppActionTypeAlias,actionType},
				{RequestParamKeys.InAppJSONDataAlias,jsonData},
				{RequestParamKeys.InAppSignatureAlias,signature},
				{RequestParamKeys.InAppOrderIDAlias,orderID}
			}
		};
	}

	#endregion

	#region EQUIP_SLOTS

	/// <summary>
	/// The slots go as one string under "AllSlots"; any format inside that string is set by the
	/// caller, not built here.
	/// </summary>
	public static request GetUpdateEquippedSlotsRequestObject
		(int calltype, string slots)
	{
		return new request()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_equipedSlots.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.EquipCallTypeAlias,calltype},
				{RequestParamKeys.EquipCallSlotsAlias,slots},
			}
		};
	}


	#endregion

	#region GCM Registration
	/// <summary>
	/// Sends the push registration id for the cached gang under "registrationid".
	/// </summary>
	public static request GetRegisterGCMRequestObject
		(string regID)
	{
		return new request()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_updateRegistrationId.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.GCMRegisterationIDAlias,regID},
			}
		};
	}

	#endregion

	#region NEWS

	/// <summary>
	/// Fetches news for the given id; the delete factory below uses the same parameters and differs
	/// only in page name.
	/// </summary>
	public static request GetNewsRequestObject
		(int newsID)
	{
		return new request()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_getNewsUpdates.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.NewsIDAlias,newsID},
			}
		};
	}


	/// <summary>
	/// Same parameters as the news fetch, sent to the delete page, so the same newsID value names
	/// the item to remove.
	/// </summary>
	public static request GetDeleteNewsRequestObject
		(int newsID)
	{
		return new request()
		{
			call_params =
			{
				{RequestParamKeys.BuildTypeAlias,8},
				{RequestParamKeys.AppTypeAlias,2600},
				{RequestParamKeys.PageNameAlias,"gwslot_deleteNewsUpdates.aspx"},
				{RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE},
				{RequestParamKeys.GangIDAlias,Constants.CachedServerData_GangBO.GangId},
				{RequestParamKeys.NewsIDAlias,newsID},
			}
		};
	}

	#endregion

}
