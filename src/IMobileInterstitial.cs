/*
 * Registers and starts a full-screen i-mobile spot with the Android ids on Start; Show then
 * displays that same spot, keyed by the spotId set in Start.
 */
using UnityEngine;

public class IMobileInterstitial : MonoBehaviour {

	public IMobileAdIds iOSIMobileAdIds;
	public IMobileAdIds AnIMobileAdIds;
	private IMobileAdIds ids = new IMobileAdIds();

	// Use this for initialization
	void Start () {
		// Android ids are always used.
		ids = this.AnIMobileAdIds;

		IMobileSdkAdsUnityPlugin.registerFullScreen( ids.partnerId , ids.mediaId , ids.spotId ) ;
		IMobileSdkAdsUnityPlugin.start( ids.spotId ) ;
	}

	public void Show()
	{
		IMobileSdkAdsUnityPlugin.show( ids.spotId ) ;
	}
}
