// Stand-in for the Tapstream SDK (install tracking): on Android, Create hands the account to the
// SDK's Java class through the Java bridge, as the Unity plugin does, so the call is recorded.
using UnityEngine;

public class Tapstream
{
	// The SDK's options; the game sets none of them.
	public class Config
	{
	}

	public static void Create(string accountName, string developerSecret, Config config)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		using (AndroidJavaClass sdk = new AndroidJavaClass("com.tapstream.sdk.Tapstream"))
			sdk.CallStatic("create", accountName, developerSecret);
	}
}
