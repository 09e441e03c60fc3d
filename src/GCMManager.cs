/*
 * Links push registration between Unity and a Java class on Android. InitGCM calls that class's
 * static InitGCM. RegisterGCM sends a received registration ID to the server through
 * ServerCallHandler.RegisterGCMID, and the server's answer goes back to the same Java class as
 * success or failure. Each Java call happens only on Android; on other platforms a log line is
 * written instead.
 */
using UnityEngine;

public class GCMManager : MonoBehaviour {
	
	/// <summary>
	/// Renaming the object to its class name gives it a fixed, known name, and DontDestroyOnLoad
	/// keeps it alive across scene loads so it outlives the scene that created it.
	/// </summary>
	void Awake(){
		gameObject.name = GetType().Name;
		DontDestroyOnLoad(gameObject);
	}
	
	
	public static void InitGCM(){
		
		if(Application.platform == RuntimePlatform.Android){
			ServerCallHandler.PrintMessageInLog("Initializing GCM");
            using (AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject CurrentActivity = Player.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass pushManager = new AndroidJavaClass("com.velmevo.PushManager.MainActivity");
                pushManager.CallStatic("InitGCM");
            }
		}
		else{
			ServerCallHandler.PrintMessageInLog("Platform is not Android. GCM will not initialize.");
		}
	}
	
	void RegisterGCM(string regID){
		ServerCallHandler.PrintMessageInLog("Trying to reigster GCM on server with ID: " + regID);
		
		// Only Success counts as registered; every other status code goes to the failure path, so
		// the Java side hears back either way.
		ServerCallHandler.RegisterGCMID(this , regID , delegate(ServerConstants.ResponceStatusCodes code, string message){
			switch(code){
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("RegisterGCM Success: " + message);
				GCMRegisterSuccessCallback();
				break;
			default:
				ServerCallHandler.PrintMessageInLog("Network error for RegisterGCM: " + message);
				GCMRegisterFailedCallback();
				
				break;		
			}
		});
	}

    /// <summary>
    /// The success and failure callbacks differ only in the Java static method they call:
    /// GCMRegisterSuccessfull or GCMRegisterFailed.
    /// </summary>
    void GCMRegisterSuccessCallback()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ServerCallHandler.PrintMessageInLog("Initializing GCM");
            using (AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject CurrentActivity = Player.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass pushManager = new AndroidJavaClass("com.velmevo.PushManager.MainActivity");
                pushManager.CallStatic("GCMRegisterSuccessfull");
            }
        }
        else
        {
            ServerCallHandler.PrintMessageInLog("Platform is not Android. GCM will not initialize.");
        }

    }

    void GCMRegisterFailedCallback()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ServerCallHandler.PrintMessageInLog("Initializing GCM");
            using (AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject CurrentActivity = Player.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass pushManager = new AndroidJavaClass("com.velmevo.PushManager.MainActivity");
                pushManager.CallStatic("GCMRegisterFailed");
            }
        }
        else
        {
            ServerCallHandler.PrintMessageInLog("Platform is not Android. GCM will not initialize.");
        }
    }
}
