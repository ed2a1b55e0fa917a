// Stand-in for the i-mobile plug-in (IMobileSdkAdsUnityPlugin, IMobileNativeAdObject): prints what the
// phone would show; native ad data is what the example or a test puts in nativeAds.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Static_250_300 }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Top }

	public static List<IMobileNativeAdObject> nativeAds = new List<IMobileNativeAdObject>();

	public static void registerInline(string partnerId, string mediaId, string spotId) { Debug.Log("i-mobile inline registered: " + partnerId + " " + mediaId + " " + spotId); }
	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { Debug.Log("i-mobile full screen registered: " + partnerId + " " + mediaId + " " + spotId); }
	public static void start(string spotId) { Debug.Log("i-mobile started: " + spotId); }
	public static void show(string spotId) { Debug.Log("i-mobile interstitial shown: " + spotId); }
	public static void show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool isLandscape)
	{
		Debug.Log("i-mobile banner shown: " + spotId + " " + type + " " + align + " " + valign);
	}
	/// <summary>
	/// spotId is ignored here: every spot gets the ads in nativeAds, while the real plug-in fetches
	/// ads for the given spot.
	/// </summary>
	public static void getNativeAdData(string spotId, System.Action<IMobileNativeAdObject[]> callback)
	{
		if (nativeAds.Count > 0) {
			IMobileNativeAdObject[] ads = nativeAds.ToArray();
			Application.later.Add(() => callback(ads));
		}
	}
}

public class IMobileNativeAdObject
{
	public string AdTitle, AdDescription, AdSponserd;
	public Texture AdImage;
	public GameObject clickListener;

	public void setClickListener(GameObject target)
	{
		clickListener = target;
		Debug.Log("i-mobile native ad click listener on " + target.name);
	}
}
