using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Code = ServerConstants.ResponceStatusCodes;

/// <summary>
/// Sends RequestBuilder's requests to the server with WWW, each in a coroutine on the MonoBehaviour
/// passed in, and answers the callback with the reply's code and the server's message (NetworkError
/// and the error text when no reply came). Replies update the cached gang and slots, the coins
/// (raising cashValuesChanged when the gold changed) and the health and stamina managers.
/// </summary>
public static class ServerCallHandler {

	public static event Action cashValuesChanged;

	public static void PrintMessageInLog(string message) {
		Debug.Log(message);
	}

	#region AUTH

	/// <summary>
	/// Finds or makes the gang of this device; caches it with its slots and sets health and stamina.
	/// </summary>
	public static void Login(MonoBehaviour mono, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetLoginRequestObject(), (code, message, reply) => {
			if(code == Code.Success) {
				userdataBo data = Read<userdataBo>(reply, "userdata");
				Constants.CachedServerData_Slots = data.slotsList;
				SetGang(reply, data.objGang);
				HealthManager.SetHealthValues(data.objGang.CurrentHealth, data.objGang.MaxHealth, data.objGang.healthInterval);
				StaminaManager.SetStaminaValues(data.objGang.CurrentStamina, data.objGang.MaxStamina, data.objGang.staminaInterval);
			}
			callback(code, message);
		});
	}

	/// <summary>
	/// Email and gang name; success turns the gang's online fights on.
	/// </summary>
	public static void Register(MonoBehaviour mono, string email, string gangName, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetRegistrationRequestObject(email, gangName), (code, message, reply) => {
			SetGang(reply, null);
			callback(code, message);
		});
	}

	#endregion

	/// <summary>
	/// Items and characters by category, each with this gang's owned count, into
	/// Constants.CachedServerData_Weapons.
	/// </summary>
	public static void GetWeaponsList(MonoBehaviour mono, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetWeaponsRequestObject(), (code, message, reply) => {
			if(code == Code.Success)
				Constants.CachedServerData_Weapons = Read<WeaponCategory>(reply, "weapons");
			callback(code, message);
		});
	}

	/// <summary>
	/// The other gangs with online fights on, and their number.
	/// </summary>
	public static void GetFightersList(MonoBehaviour mono, Action<Code, string, List<fightersBo>, int> callback) {
		Send(mono, RequestBuilder.GetFightersRequestObject(), (code, message, reply) => {
			if(code == Code.Success)
				callback(code, message, Read<List<fightersBo>>(reply, "fighters"), int.Parse(reply["total"]));
			else
				callback(code, message, null, 0);
		});
	}

	/// <summary>
	/// Buys an item or a character; the callback gets the item id.
	/// </summary>
	public static void BuyWeapon(MonoBehaviour mono, int itemID, Action<Code, string, int> callback) {
		Send(mono, RequestBuilder.GetWeaponsPurchaseRequestObject(itemID, 0), (code, message, reply) => {
			SetGang(reply, null);
			callback(code, message, itemID);
		});
	}

	/// <summary>
	/// Refill type 1 health, 3 stamina. The callers fill the bar and take the coins themselves on
	/// success, so the reply's gang is not cached here.
	/// </summary>
	public static void BuyRefill(MonoBehaviour mono, int refillType, Action<Code, string, int> callback) {
		Send(mono, RequestBuilder.GetRefillPurchaseRequestObject(refillType), (code, message, reply) => {
			callback(code, message, refillType);
		});
	}

	#region SYNC

	public static void SyncEnergyHealthStamina(MonoBehaviour mono, float energy, float health, float stamina) {
		Send(mono, RequestBuilder.GetSyncRequestObject(Mathf.RoundToInt(energy), Mathf.RoundToInt(health), Mathf.RoundToInt(stamina)), (code, message, reply) => {
			SetGang(reply, null);
			PrintMessageInLog("Sync: " + code + " " + message);
		});
	}

	/// <summary>
	/// The server checks stamina and health, spends the fight's stamina and answers the opponent's
	/// gang and slots (empty for the bot).
	/// </summary>
	public static void SyncMissionStart(MonoBehaviour mono, float energy, float health, float stamina, int opponentGangID, Action<Code, string, userdataBo> callback) {
		Send(mono, RequestBuilder.GetMissionStartRequestObject(Mathf.RoundToInt(energy), Mathf.RoundToInt(health), Mathf.RoundToInt(stamina), opponentGangID), (code, message, reply) => {
			userdataBo opponent = null;
			if(code == Code.Success) {
				opponent = Read<userdataBo>(reply, "userdata");
				SetGang(reply, null);
				StaminaManager.SetStaminaValues(Constants.CachedServerData_GangBO.CurrentStamina);
			}
			callback(code, message, opponent);
		});
	}

	public static void SyncMissionComplete(MonoBehaviour mono, float energy, float health, float stamina, int killPoints, int xp, int gold, double cash, int opponentGangID, bool won, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetMissionCompleteRequestObject(Mathf.RoundToInt(energy), Mathf.RoundToInt(health), Mathf.RoundToInt(stamina), killPoints, xp, gold, cash, opponentGangID, won), (code, message, reply) => {
			SetGang(reply, null);
			callback(code, message);
		});
	}

	#endregion

	#region EQUIP

	public static void UpdateEquippedSlots(MonoBehaviour mono, List<slotsBo> slots, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetUpdateEquippedSlotsRequestObject(1, ServerConstants.GetJSONFromObjectNoEncryption(slots)), (code, message, reply) => {
			if(code == Code.Success)
				Constants.CachedServerData_Slots = Read<List<slotsBo>>(reply, "slots");
			callback(code, message);
		});
	}

	public static void UpdateEquippedCharacter(MonoBehaviour mono, int characterID, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetUpdateEquippedSlotsRequestObject(2, characterID.ToString()), (code, message, reply) => {
			callback(code, message);
		});
	}

	#endregion

	/// <summary>
	/// Leaderboard of the type (1 day, 2 week, 3 month) and the leaderboard news; also sets the
	/// timers in Constants.
	/// </summary>
	public static void LoadLeaderboard(MonoBehaviour mono, int leaderboardType, Action<Code, string, LeaderBoard, List<LeaderBoardNewsBo>> callback) {
		Send(mono, RequestBuilder.GetLoadLeaderboardRequestObject(leaderboardType), (code, message, reply) => {
			if(code != Code.Success) {
				callback(code, message, null, null);
				return;
			}
			LeaderBoard board = Read<LeaderBoard>(reply, "leaderboard");
			Constants.DailyTimer = board.dailyRemainingSeconds;
			Constants.WeeklyTimer = board.WeeklyRemainingSeconds;
			Constants.MonthlyTimer = board.MonthlyRemainingSeconds;
			callback(code, message, board, Read<List<LeaderBoardNewsBo>>(reply, "news"));
		});
	}

	#region NEWS

	/// <summary>
	/// The gang's news newer than newsID, each with the minutes since it happened.
	/// </summary>
	public static void GetNewsList(MonoBehaviour mono, int newsID, Action<Code, string, List<NewsBO>> callback) {
		Send(mono, RequestBuilder.GetNewsRequestObject(newsID), (code, message, reply) => {
			callback(code, message, code == Code.Success ? Read<List<NewsBO>>(reply, "news") : null);
		});
	}

	/// <summary>
	/// Deletes the gang's news up to and including newsID.
	/// </summary>
	public static void DeleteNews(MonoBehaviour mono, int newsID) {
		Send(mono, RequestBuilder.GetDeleteNewsRequestObject(newsID), (code, message, reply) => {
			PrintMessageInLog("DeleteNews: " + code + " " + message);
		});
	}

	#endregion

	public static void RegisterGCMID(MonoBehaviour mono, string regID, Action<Code, string> callback) {
		Send(mono, RequestBuilder.GetRegisterGCMRequestObject(regID), (code, message, reply) => {
			callback(code, message);
		});
	}

	/// <summary>
	/// A paid purchase and its signature; the server credits the product's gold once per order.
	/// </summary>
	public static void VerifyInAppPurchase(MonoBehaviour mono, Purchase purchase, string signature, Action<Code, string, InAppResponseBO> callback) {
		Send(mono, RequestBuilder.GetInAppVerifyRequestObject(1, ServerConstants.GetJSONFromObjectNoEncryption(purchase), signature, purchase.orderId), (code, message, reply) => {
			SetGang(reply, null);
			callback(code, message, code == Code.Success ? Read<InAppResponseBO>(reply, "inapp") : null);
		});
	}

	#region TRANSPORT

	static T Read<T>(Dictionary<string, string> reply, string key) {
		return ServerConstants.GetValueFromJSON<T>(reply[key]);
	}

	/// <summary>
	/// Caches the gang (given, or the reply's "gang" when there is one) and raises cashValuesChanged
	/// when its gold differs from the cached gold.
	/// </summary>
	static void SetGang(Dictionary<string, string> reply, gangBO gang) {
		if(gang == null && reply != null && reply.ContainsKey("gang"))
			gang = Read<gangBO>(reply, "gang");
		if(gang == null)
			return;
		bool goldChanged = gang.gold != Constants.CachedServerData_GangBO.gold;
		Constants.CachedServerData_GangBO = gang;
		if(goldChanged && cashValuesChanged != null)
			cashValuesChanged();
	}

	static void Send(MonoBehaviour mono, request req, Action<Code, string, Dictionary<string, string>> onReply) {
		mono.StartCoroutine(SendRoutine(req, onReply));
	}

	/// <summary>
	/// Posts every parameter as a form field to the server's page; the reply is a
	/// FinalServerResponse whose "status" entry is a ResponseStatus (a code name and messages).
	/// </summary>
	static IEnumerator SendRoutine(request req, Action<Code, string, Dictionary<string, string>> onReply) {
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, object> param in req.call_params)
			form.AddField(param.Key, Convert.ToString(param.Value, CultureInfo.InvariantCulture));
		WWW www = new WWW(ServerConstants.SERVER_URL + req.call_params[RequestBuilder.RequestParamKeys.PageNameAlias], form);
		yield return www;

		Code code = Code.NetworkError;
		string message = www.error;
		Dictionary<string, string> reply = null;
		if(www.error == null) {
			try {
				reply = ServerConstants.GetValueFromJSON<FinalServerResponse>(www.text).ServerResponse.Response;
				ResponseStatus status = ServerConstants.GetValueFromJSON<ResponseStatus>(reply["status"]);
				code = (Code)Enum.Parse(typeof(Code), status.status);
				message = string.Join(" ", new List<string>(status.info.Values).ToArray());
			}
			catch(Exception e) {
				code = Code.NetworkError;
				message = "Unreadable reply: " + e.Message;
				reply = null;
			}
		}
		onReply(code, message, reply);
	}

	#endregion
}
