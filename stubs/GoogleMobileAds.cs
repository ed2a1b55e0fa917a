// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): prints what the phone would show; a load
// answers on the next frame, and a shown interstitial is closed on the next frame.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public event System.EventHandler OnAdLoaded;
		private string id;
		private AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.id = adUnitId; this.position = position; }
		public void LoadAd(AdRequest request)
		{
			Application.later.Add(() => {
				Debug.Log("AdMob banner " + id + " shown at " + position);
				if (OnAdLoaded != null) OnAdLoaded(this, System.EventArgs.Empty);
			});
		}
		public void Show() { Debug.Log("AdMob banner " + id + " shown"); }
		public void Hide() { Debug.Log("AdMob banner " + id + " hidden"); }
	}

	public class InterstitialAd
	{
		public event System.EventHandler OnAdClosed;
		private string id;
		private bool loaded;

		public InterstitialAd(string adUnitId) { this.id = adUnitId; }
		public void LoadAd(AdRequest request)
		{
			Debug.Log("AdMob interstitial " + id + " requested");
			Application.later.Add(() => loaded = true);
		}
		/// <summary>
		/// Turns true one frame after LoadAd, with no failure case; a real ad may fail to load and
		/// stay unloaded.
		/// </summary>
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			Debug.Log("AdMob interstitial " + id + " shown");
			Application.later.Add(() => {
				Debug.Log("AdMob interstitial " + id + " closed");
				if (OnAdClosed != null) OnAdClosed(this, System.EventArgs.Empty);
			});
		}
		public void Destroy() { Debug.Log("AdMob interstitial " + id + " destroyed"); }
	}
}
