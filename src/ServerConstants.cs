using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// The game server's address, the device id sent as IMEI, the reply codes and the JSON helpers.
/// </summary>
public class ServerConstants {

	/// <summary>
	/// Points at this machine; the environment variable GAME_SERVER_URL overrides it.
	/// </summary>
	public static string SERVER_URL = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";

	public static string IMEI_VALUE {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// The server answers with one of these names; NetworkError is the client's own, for no reply
	/// or one it can't read.
	/// </summary>
	public enum ResponceStatusCodes {
		Success,
		NotEnoughStamina,
		NotEnoughHealth,
		StoreNotEnoughGold,
		Failed,
		NetworkError
	}

	public static T GetValueFromJSON<T>(string json) {
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static string GetJSONFromObjectNoEncryption(object obj) {
		return JsonConvert.SerializeObject(obj);
	}
}
