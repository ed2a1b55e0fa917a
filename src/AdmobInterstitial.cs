/*
 * Loads an AdMob interstitial for the Android unit id on Start and shows it only once it has
 * loaded. Closing it destroys the ad and requests a new one, so each show is followed by a fresh
 * load.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobInterstitial : MonoBehaviour {

	public string iOSAdId;
	public string anAdId;
	private string adId;
	private InterstitialAd interstitial;

	void Start () {
		adId = this.anAdId;
		this.RequestInterstitial();
	}

	public void Show()
	{
		if (this.interstitial.IsLoaded()) {
			this.interstitial.Show();
		}
	}

	private void RequestInterstitial()
	{
		// add Inter Instance.
		this.interstitial = new InterstitialAd(adId);

		AdRequest request;
		if (Define.DEBUG_MODE) {
			request = new AdRequest.Builder()
				.AddTestDevice ("SIMULATOR")
				.Build();
		} else {
			request = new AdRequest.Builder().Build();
		}
		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);
		this.interstitial.OnAdClosed += HandleAdClosed;
	}

	// Re-request ad load after show ad finished
	private void HandleAdClosed (object sender, System.EventArgs e) {
		// Each reload creates a new InterstitialAd with its own OnAdClosed subscription.
		this.interstitial.Destroy();
		this.RequestInterstitial();
	}
}
