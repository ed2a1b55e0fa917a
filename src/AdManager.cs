/*
 * Fetches a JSON ad config at startup and spawns the matching banner and interstitial prefabs.
 * GetJson passes either the parsed AdTypeData or a default one to OnAdTypeDataLoaded, which stores
 * it and runs InitBanner, InitInst and SetNativeAd in that order. ShowInst and ShowDialogAd both
 * end in ShowInstNow, which shows the interstitial component that InitInst stored.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class AdManager : MonoBehaviour
{
	public GameObject nendBannerPrefab;
	public GameObject nendInstPrefab;

	public GameObject imobileBannerPrefab;
	public GameObject imobileInstPrefab;

	public GameObject admobBannerPrefab;
	public GameObject admobInstPrefab;

	/// <summary>
	/// Counts ShowInst calls since the last display; ShowInstNow resets it to 0 whether or not an
	/// ad was actually shown.
	/// </summary>
	private int interstitialShowCount;

	private NendInterstitial nendInst;
	private IMobileInterstitial imobileInst;
	private AdmobInterstitial admobInst;

	public System.Collections.Generic.List<GameObject> nativeAdObjList = new System.Collections.Generic.List<GameObject>();

	private AdTypeData adTypeData = new AdTypeData();

	private void Start()
	{
		StartCoroutine(GetJson(OnAdTypeDataLoaded));
	}



	private void InitBanner()
	{
		Debug.Log("InitBanner:" + adTypeData.banner_type);
		switch(adTypeData.banner_type)
		{
		case "nend":	Instantiate(nendBannerPrefab);		break;
		case "imobile":	Instantiate(imobileBannerPrefab);	break;
		case "admob":	Instantiate(admobBannerPrefab);		break;
		// Any unrecognised banner_type falls back to the nend banner, and InitInst falls back the
		// same way.
		default:		Instantiate(nendBannerPrefab);		break;
		}
	}


	private void InitInst()
	{
		Debug.Log("InitInst:" + adTypeData.inst_type);
		switch(adTypeData.inst_type)
		{
		case "nend":
			{
				var nendObj = Instantiate(nendInstPrefab);	
				nendInst = nendObj.GetComponent<NendInterstitial>();
				break;
			}
		case "imobile":
			{
				var imobileObj = Instantiate(imobileInstPrefab);
				imobileInst = imobileObj.GetComponent<IMobileInterstitial>();
				break;
			}
		case "admob":
			{
				var admobObj = Instantiate(admobInstPrefab);
				admobInst = admobObj.GetComponent<AdmobInterstitial>();
				break;
			}
		default:
			{
				var nendObj = Instantiate(nendInstPrefab);	
				nendInst = nendObj.GetComponent<NendInterstitial>();
				break;
			}
		}
	}


	private void SetNativeAd()
	{
		switch(adTypeData.nativead_type)
		{
		case "imobile":	break;
		// For any type but imobile, the native ad objects are deactivated and the list is emptied,
		// so a later pass finds nothing to hide.
		default:
			foreach( var adObj in nativeAdObjList ){
				adObj.SetActive( false );
			}
			nativeAdObjList.Clear();
			return;
		}
	}

	public void ShowDialogAd( int per = 100 )
	{
		// Random.Range with ints excludes the upper bound and gives 0 to 99, so per 100 always
		// shows and per 30 shows on 30 of the 100 values.
		if( Random.Range( 0, 100 ) < per ){
			ShowInstNow();
		}
	}


	public void ShowInst( int perCount = 1, float delay = 0.0f)
	{
		interstitialShowCount++;
		// With perCount 3, the first two calls only count and the third schedules the show;
		// further calls made before the delayed show resets the counter schedule it again.
		if( interstitialShowCount >= perCount ){
			Invoke("ShowInstNow", delay);
		}
	}


	IEnumerator GetJson(System.Action<AdTypeData> callback)
	{
		WWW www = new WWW (Define.SERVER_ADTYPE_URL);
		yield return www;
		if (www.error == null && IsJson (www.text) && www.text != "[]") {
			AdTypeData data = JsonMapper.ToObject<AdTypeData> (www.text);
			callback (data);
		} else {
			Debug.Log( www.error );
			AdTypeData data = new AdTypeData ();
			callback (data);
		}
	}
	bool IsJson(string input)
	{
		input = input.Trim ();
		return input.StartsWith ("{") && input.EndsWith ("}")
			|| input.StartsWith ("[") && input.EndsWith ("]");
	}


	private void OnAdTypeDataLoaded(AdTypeData _adTypeData)
	{
		adTypeData = _adTypeData;

		Debug.Log(adTypeData.ToString() );

		InitBanner();
		InitInst();
		SetNativeAd();
	}


	private void ShowInstNow()
	{
		switch(adTypeData.inst_type)
		{
		case "nend":
			if( nendInst != null ){
				nendInst.Show();
			}
			break;
		case "imobile":
			if( imobileInst != null ){
				imobileInst.Show();
			}
			break;
		case "admob":
			if( admobInst != null ){
				admobInst.Show();
			}
			break;
		default:
			if( nendInst != null ){
				nendInst.Show();
			}
			break;
		}
		interstitialShowCount = 0;
	}
}
