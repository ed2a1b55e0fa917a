using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobBanner : MonoBehaviour {

	public string iOSAdId;
	public string anAdId;
	private BannerView bannerView;
	private bool isBannerShowing = false;
	private string adId = string.Empty;

	// Use this for initialization
	void Start () {
		// The Android ad id is used on every platform; iOSAdId is not read here.
		adId = this.anAdId;
		this.CreateBanner();
	}
	private void CreateBanner()
	{
		// Create a 320x50 banner at the bottom of the screen.
		this.bannerView = new BannerView( adId, AdSize.Banner, AdPosition.Bottom);

		AdRequest request;
		if (Define.DEBUG_MODE) {
			request = new AdRequest.Builder()
					.AddTestDevice ("SIMULATOR")
					.Build();
		} else {
			request = new AdRequest.Builder().Build();
		}
		// Load the banner with the request.
		this.bannerView.LoadAd(request);
		// The handler is attached after LoadAd, and isBannerShowing only becomes true once the
		// load event fires.
		this.bannerView.OnAdLoaded += AdShowed;
	}
	private void AdShowed (object sender, System.EventArgs e) {
		this.isBannerShowing = true;
	}

	public void ShowBanner()
	{
		if (this.isBannerShowing == true) {
			return;
		}
		this.bannerView.Show();
		this.isBannerShowing = true;
	}
	// hide banner when advertising view is closed
	public void HideBanner()
	{
		// HideBanner is a no-op until the banner has loaded, and again after one hide until the
		// next load event.
		if (this.isBannerShowing == false) {
			return;
		}
		this.bannerView.Hide();
		this.isBannerShowing = false;
	}
}
