/*
 * Shows one i-mobile native ad in UI fields after a delay. Update counts time until initDelaySec
 * and then calls Init once. Init registers and starts the Android spot and asks for native ad
 * data. The callback fills the title, description, sponsor and image from the first ad, optionally
 * plays a bounce-in scale and a typing effect on the title, and binds clicks to the image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class IMobileNativeAd : MonoBehaviour {

	public Image bgImage;
	public Text AdTitle;
	public Text AdDescription;
	public Text AdSponcered;
	public RawImage AdImage;
	public int maxTitleLen = 12;


	public uTools.uTweenScale adImageUtScale;

	public bool isUseImageEffect;
	public bool isUseTextEffect;

	public float initDelaySec;
	public IMobileAdIds iOSIMobileAdIds;
	public IMobileAdIds AnIMobileAdIds;
	private IMobileAdIds ids = new IMobileAdIds();
	private bool isInit;
	private float initDelayTimer;

	void Awake () {
		// Outside debug mode the background stays hidden until an ad arrives.
		if( !Define.DEBUG_MODE ) {
			bgImage.gameObject.SetActive(false);
		}
	}

	void Update () 
	{
		if( isInit ) {
			return;
		}

		initDelayTimer += Time.deltaTime;
		if( initDelayTimer >= initDelaySec ) {
			Init();
		}
	}

	void Init()
	{
		// Setting the flag first stops Update from calling Init again while the data request is
		// pending.
		isInit = true;

		ids = this.AnIMobileAdIds;

		IMobileSdkAdsUnityPlugin.registerInline( ids.partnerId , ids.mediaId , ids.spotId ) ;
		IMobileSdkAdsUnityPlugin.start( ids.spotId ) ;

		System.Action<IMobileNativeAdObject[]>	callback = (IMobileNativeAdObject[] adArray) =>
		{
			IMobileNativeAdObject ad = adArray[0];
			bgImage.gameObject.SetActive(true);
			string titleText = ad.AdTitle;
			// With maxTitleLen 12, a 15-character title keeps 11 characters plus the ellipsis, 12
			// in total.
			if( titleText.Length > maxTitleLen ){
				titleText = titleText.Substring(0, maxTitleLen - 1 );	//-1は"…"の為に
				titleText = titleText + "…";
			}
			AdTitle.text = titleText;
			AdDescription.text = ad.AdDescription;
			AdSponcered.text = ad.AdSponserd;
			AdImage.texture = ad.AdImage;
			if( isUseImageEffect ){
				this.PlayImageUtScale();
			}
			if( isUseTextEffect ){
				StartCoroutine( this.PlayTextAnimation() );
			}
			ad.setClickListener( AdImage.gameObject );
		};

		IMobileSdkAdsUnityPlugin.getNativeAdData( ids.spotId , callback ) ;
	}


	private void PlayImageUtScale()
	{
		if( adImageUtScale != null ){
			adImageUtScale.Reset();
			adImageUtScale.duration = 0.7f ;
			adImageUtScale.from = 	new Vector3( 0.0f, 0.0f, 0.0f ) ;
			adImageUtScale.to = 	new Vector3( 1.0f, 1.0f, 1.0f ) ;
			adImageUtScale.easeType = uTools.EaseType.easeOutBounce ;
			adImageUtScale.Play( uTools.PlayDirection.Forward ) ;
		}
	}


	private IEnumerator PlayTextAnimation( )
	{
		float timer = 0.0f;
		// 文字列の表示数.
		int textNum = 1;
		// テキストの全文保管.
		string allText = AdTitle.text;
		// 表示文字を格納.
		string dispText = string.Empty;
		AdTitle.text = string.Empty;
		// 指定した文字数が表示されていない場合継続します.
		while( true )
		{
			timer += Time.deltaTime;

			// 待ち時間ごとに文字を増やす
			if( timer > 0.1f )
			{
				// A character is added once more than 0.1 seconds have built up, so a 12-character
				// title fills in over about 1.2 seconds.
				AdTitle.text = allText.Substring(0, textNum);
				timer = 0;
				// 文字を一文字増やす.
				textNum++;
				if( textNum > allText.Length ){
					yield break;
				}

			}
			// 1フレーム待つ.
			yield return null;
		}
	}
}
