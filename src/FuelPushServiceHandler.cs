/*
 * Bridges Unity app lifecycle events to a native Android push-notification class through JNI. When
 * the app is paused or quit and notifications are enabled in PreferenceManager, AppExit gathers
 * several countdown values and passes them to the Java side's static appExit. On start and on
 * every resume, AppResume calls its StopService instead. The component persists across scene
 * loads, and its two flags pace an ad shown on resume.
 */
using UnityEngine;
using System.Security.Cryptography;
public class FuelPushServiceHandler : MonoBehaviour {
	private const float INIT_TIME = 25.0f;
	
	private bool doneInit = false;
	private bool shownOnce = false;

	public static AndroidJavaObject fuelPushServiceApi;

	void Start() {
		DontDestroyOnLoad(this.gameObject);
		AndroidJNI.AttachCurrentThread();
		AppResume();			
	}

	void Update() {
		
	}

	/// <summary>
	/// App exit for multiple notifications
	/// </summary>
	/// <param name="timeToNotify">Time to notify in millis : milliseconds.</param>
	public void AppExit(int timeToNotify)
	{

		// Non-positive inputs are replaced with negative markers before crossing to Java: -2000
		// for the millisecond value and -2 for the others, so a timer at 0 or below is sent as -2,
		// never as 0.
		if (timeToNotify <= 0)
			timeToNotify = -2000;

		int staminaNotificationTime = (int)HealthManager.RemainingSeconds;
		if (staminaNotificationTime <= 0)
			staminaNotificationTime = -2;

		int dailyLoginNotificationTime = (int)Constants.DailyTimer;
		if (dailyLoginNotificationTime <= 0)
			dailyLoginNotificationTime = -2;

		int weeklyLoginNotificationTime = (int)Constants.WeeklyTimer;
		if (weeklyLoginNotificationTime <= 0)
			weeklyLoginNotificationTime = -2;

		int monthlyLoginNotificationTime = (int)Constants.MonthlyTimer;
		if (monthlyLoginNotificationTime <= 0)
			monthlyLoginNotificationTime = -2;

		// Each JNI wrapper is disposed by its using block; the static call passes six ints in a
		// fixed positional order that the Java method's signature must match.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) //calling the Unity player
		{
			using(  AndroidJavaObject  activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				
				using (AndroidJavaClass fuelPushServices = new AndroidJavaClass("com.velmevo.PushManager.MainActivity"))
					fuelPushServices.CallStatic("appExit", timeToNotify, 172800, staminaNotificationTime, dailyLoginNotificationTime,weeklyLoginNotificationTime,monthlyLoginNotificationTime);
			}
		}	
	}

	public void AppResume() {		

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) //calling the Unity player
		{
			using(  AndroidJavaObject  activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				
				using (AndroidJavaClass fuelPushServices = new AndroidJavaClass("com.velmevo.PushManager.MainActivity"))
					fuelPushServices.CallStatic("StopService");
			}			
		}		
	}

	void OnApplicationQuit ()
	{
		if(PreferenceManager.getNotificationStatus())
			AppExit ((int)(StaminaManager.RemainingSeconds*1000f));
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			if(PreferenceManager.getNotificationStatus())
				AppExit ((int)(StaminaManager.RemainingSeconds*1000f));
		} else {
			print ("OnApplicationResume");

			// A resume in the first 25 seconds of real time returns here, after StopService. No ad
			// is shown for it.
			if (Time.realtimeSinceStartup < INIT_TIME) {
				Debug.Log ("returning, realtime is : " + Time.realtimeSinceStartup);
				AppResume();
				return;
			}
			
			// For resumes after the 25-second window, the first only sets doneInit and the ad then
			// shows on alternating resumes: the second shows it, the third clears shownOnce, and
			// the fourth shows it again.
			if (!doneInit) {
				doneInit = true;
			} else if(!pauseStatus) {
				if (!shownOnce) {
					shownOnce = true;
					AdManager.ShowPHContent ("game_resume");
				} else {
					shownOnce = false;
				}
			}

			AppResume();
		}
	}
}
