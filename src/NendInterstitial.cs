using UnityEngine;

using NendUnityPlugin.AD;
using NendUnityPlugin.Common;


public class NendInterstitial : MonoBehaviour
{
	public NendAdIds iOSNendIds;
	public NendAdIds AnNendIds;

	// Use this for initialization
	void Start ()
	{
		// Android ids are always used.
		NendAdIds ids = this.AnNendIds;

		NendAdInterstitial.Instance.Load (ids.API_KEY, ids.SPOT_ID);
	}
	
	public void Show()
	{
		// Show is called on the shared plugin instance and depends on the Load in Start having
		// been issued.
		NendAdInterstitial.Instance.Show ();
	}
}
