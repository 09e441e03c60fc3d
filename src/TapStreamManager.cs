/*
 * Survives scene loads and creates the Tapstream SDK once in Start with a default config, skipping
 * it in Amazon builds.
 */
using UnityEngine;
public class TapStreamManager : MonoBehaviour {
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
	// Use this for initialization
	void Start () {
        if (!Constants.isAmazonBuild)
        {
            Tapstream.Config config = new Tapstream.Config();
            Tapstream.Create("YOUR_TAPSTREAM_ACCOUNT_NAME", "YOUR_TAPSTREAM_SDK_SECRET", config);
        }
	}
}
