// Stand-in for the nend plug-in (NendUnityPlugin.AD, NendUnityPlugin.Common): prints what the phone would show.
using UnityEngine;

namespace NendUnityPlugin.Common { }

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		public static NendAdInterstitial Instance = new NendAdInterstitial();

		public void Load(string apiKey, string spotId) { Debug.Log("nend interstitial loaded: " + apiKey + " " + spotId); }
		public void Show() { Debug.Log("nend interstitial shown"); }
	}
}
