/*
 * Registers an inline i-mobile spot with the Android ids, starts it and shows the Static_250_300
 * ad type, aligned center and top, with isLandscape false.
 */
using UnityEngine;

public class IMobileBanner : MonoBehaviour {

	public IMobileAdIds iOSIMobileAdIds;
	public IMobileAdIds AnIMobileAdIds;
	private IMobileAdIds ids = new IMobileAdIds();

	// Use this for initialization
	void Start () {
		bool isLandscape = false;

		// The Android ids are used regardless of platform.
		ids = this.AnIMobileAdIds;

		// The three plugin calls are keyed by the same spotId, in register, start, show order.
		IMobileSdkAdsUnityPlugin.registerInline( ids.partnerId , ids.mediaId , ids.spotId ) ;
		IMobileSdkAdsUnityPlugin.start( ids.spotId ) ;

		IMobileSdkAdsUnityPlugin.show(
			ids.spotId ,
			IMobileSdkAdsUnityPlugin.AdType.Static_250_300 ,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.Center ,
			IMobileSdkAdsUnityPlugin.AdValignPosition.Top ,
			isLandscape
		) ;
	}

	private bool IsMajorIPhoneDevice()
	{
		//640x1136 iPhone5S 
		if (Screen.width  == 640 && Screen.height  == 1136) {
			return true;
		}
		//750x1334 iPhone6 
		if (Screen.width  == 750 && Screen.height  == 1334) {
			return true;
		}
		//1080x1920 初期のアンドロイド端末
		if (Screen.width  == 1080 && Screen.height  == 1920) {
			return true;
		}
		return false;
	}

}
