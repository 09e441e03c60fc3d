using UnityEngine;

/// <summary>
/// Analytics event flows: each flow is a string holding its events in order, joined by "_". The
/// analytics service is a stand-in: logging an event writes the flow to the log with Debug.Log.
/// </summary>
public class GAEventLogger {

	public static string MainGameFlow = "";
	public static string RegistrationFlow = "";
	public static string EquipWeaponTutorialFlow = "";
	public static string EquipCharacterFlow = "";
	public static string GameplayTutorialFlow = "";

	public static void AppendEvent(ref string flow, string eventName) {
		flow += (flow.Length > 0 ? "_" : "") + eventName;
	}

	/// <summary>
	/// screen names where the event happened, e.g. "SplashScreen".
	/// </summary>
	public static void AppendAndLogEvent(ref string flow, string eventName, string screen = null) {
		AppendEvent(ref flow, eventName);
		Debug.Log("GAEvent: " + (screen != null ? screen + ": " : "") + flow);
	}

	public static void ResetEventFlow(ref string flow) {
		flow = "";
	}
}
