// Stand-in for the Google Mobile Ads (AdMob) plugin's interstitial: no ad ever fills, so every
// load fails with AdFailedToLoadEventArgs and IsLoaded stays false.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public readonly string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (AdFailedToLoad != null)
				AdFailedToLoad(this, new AdFailedToLoadEventArgs() { Message = "No fill" });
		}

		public bool IsLoaded()
		{
			return false;
		}

		// Showing needs a loaded ad, which never comes.
		public void Show()
		{
			UnityEngine.Debug.LogWarning("Interstitial not loaded: " + adUnitId);
		}
	}
}
