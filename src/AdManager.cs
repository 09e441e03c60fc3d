using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitials through AdMob and placement content ("PH content"). Both ad networks are
/// stand-ins that never have an ad, so each request only logs what happened.
/// </summary>
public class AdManager {

	const string INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-interstitial";
	static InterstitialAd interstitial;

	public static void RequestAdMobInterstitial() {
		interstitial = new InterstitialAd(INTERSTITIAL_AD_UNIT_ID);
		interstitial.AdLoaded += delegate {
			Debug.Log("AdManager: interstitial loaded");
		};
		interstitial.AdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs args) {
			Debug.Log("AdManager: interstitial failed to load: " + args.Message);
		};
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Shows the interstitial only when one has loaded; either way the next one is requested.
	/// </summary>
	public static void ShowAdmonInterstitial() {
		if(interstitial != null && interstitial.IsLoaded()) {
			Debug.Log("AdManager: showing interstitial");
			interstitial.Show();
		}
		else {
			Debug.Log("AdManager: no interstitial loaded");
		}
		RequestAdMobInterstitial();
	}

	public static void ShowPHContent(string placement) {
		PHContentRequest request = new PHContentRequest(placement);
		request.NoContent += delegate {
			Debug.Log("AdManager: no content for placement " + placement);
		};
		Debug.Log("AdManager: content request for placement " + placement);
		request.Send();
	}
}
