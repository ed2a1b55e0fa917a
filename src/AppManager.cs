/*
 * Drives the app as a state machine: Awake caches the scene managers, Start picks NEW or START
 * from a first-boot flag in PlayerPrefs, and Update acts on the current state once per frame. Most
 * action states switch to WAITING before opening a dialog, a screenshot or a water change, and the
 * callbacks or other scripts move the public state back. Pausing registers local reminders and
 * resuming sets RESUME. In watch mode an interstitial is requested every 45 seconds spent in
 * NORMAL.
 */
using UnityEngine;

public class AppManager : MonoBehaviour {

	public GameObject player;
	public GameObject uiCanvas;
	public GameObject buttons;
	public GameObject texts;
	public GameObject watchEndButton;

	public GameObject modalDialogPrefab;

	public enum STATE{
		NONE,
		NEW,
		NEW_WAITING,
		START,
		RESUME,
		NORMAL,
		WAITING,
		CANT_UPDATE_WAITING,
		WATER_CHANGE,
		WATER_CHANGE_END,
		PICTURE,
		POOL_LV_UP,
		DIE,
		RESET
	}

	private GrowManager growManager;
	private WaterManager waterManager;
	private FoodManager foodManager;
	private Player playerClass;
	private AdManager adManager;

	private float updateIntervalCount;
	private bool isWatchMode;

	public bool isLangJa = true;


	private float AD_SHOW_INTERVAL_SEC = 45.0f;
	private string firstBootFlagSaveKey = "firstBootFlag";

	public STATE state{
		get;set;
	}

	void Awake()
	{
		// With vSync off, Application.targetFrameRate is honoured, which caps the loop at 60
		// frames per second.
		QualitySettings.vSyncCount = 0 ;
		Application.targetFrameRate = 60 ;

		// Forcing isLangJa here overrides any Inspector value, so every ternary below takes its
		// first text.
		isLangJa = true;

		this.growManager = FindObjectOfType<GrowManager>() ;
		this.waterManager = FindObjectOfType<WaterManager>() ;
		this.foodManager = FindObjectOfType<FoodManager>() ;
		this.playerClass = FindObjectOfType<Player>() ;
		this.adManager = FindObjectOfType<AdManager>() ;
	}
		
	void Start () {
		// GetInt returns 0 for a missing key, so only the first launch enters NEW, or the first
		// launch after RESET wipes PlayerPrefs.
		if (PlayerPrefs.GetInt (this.firstBootFlagSaveKey) != 1) {
			PlayerPrefs.SetInt (this.firstBootFlagSaveKey, 1);
			this.state = STATE.NEW;
		} else {
			this.state = STATE.START;
		}

		FindObjectOfType<BgmManager>().PlayCurrentBgm();
	}

	void Update () 
	{
		//処理中か否かの確認
		if (this.state != STATE.NORMAL) {
			// Any frame outside NORMAL clears the watch-mode timer, so the 45 seconds must pass in
			// one unbroken NORMAL stretch.
			this.updateIntervalCount = 0.0f;
		}

		switch (this.state) {
		case STATE.NEW:	//スタート。
			state = STATE.NORMAL;
			this.growManager.updatePlayerSizeOnly();
			this.growManager.updateDayText();
			this.waterManager.updateWaterColor();
			this.foodManager.updateFoodText();
			this.ShowNewDialog();
			break;

		case STATE.NORMAL:
			if (this.isWatchMode) {
				this.updateIntervalCount += Time.deltaTime;
				if (this.updateIntervalCount >= AD_SHOW_INTERVAL_SEC) {
					this.updateIntervalCount = 0.0f;
					this.ShowInterstitialAd();
				}
			}
			break;

		// START and RESUME share this branch. START also shows the growth dialog and the server
		// notice, while RESUME only resizes the player. With player type 0 the return leaves the
		// state as it is, so the whole branch, including the notification reset, reruns each frame
		// until a type is set.
		case STATE.START:
		case STATE.RESUME:	//「一旦閉じる」
			Notification.ResetAllLocalNotifications();

			//プレイヤータイプを取得して、タイプが0でなければ開始。
			if( FindObjectOfType<Player>().GetPlayerType () != 0 ) {
				if( this.waterManager.isAlive() && this.foodManager.isAlive() ) {
					if (this.state == STATE.START) {
						this.growManager.updatePlayerSizeAndDispDialog ();
						// The interstitial is shown only when CheckServerNotice reports false to
						// its callback.
						ServerNotice.Instance.CheckServerNotice(
							result => {
								if( !result ){
									this.adManager.ShowDialogAd(100);
								}
							});
					} else {
						this.growManager.updatePlayerSizeOnly ();
					}
					this.state = STATE.NORMAL;
					this.growManager.updateDayText();
					this.waterManager.updateWaterColor();
					this.foodManager.updateFoodText();
				}else{		//死亡
					this.waterManager.updateWaterColor();
					this.foodManager.updateFoodText();
					this.state = STATE.DIE;
				}

			} else {
				return ;
			}
			break;

		case STATE.WATER_CHANGE:			this.state = STATE.WAITING; this.waterManager.changeWater(); break;
		case STATE.WATER_CHANGE_END:		this._showWaterChangeEndDialog(); this.state = STATE.NORMAL; break;

		case STATE.PICTURE:					this.state = STATE.WAITING; this._takePicture(); break;

		case STATE.POOL_LV_UP:				this.state = STATE.WAITING; this._showPoolLvUpDialog(); break;

		case STATE.DIE:		//死亡
			uiCanvas.SetActive( false );
			player.SetActive( false );
			this.waterManager.updateWaterColor();
			this.foodManager.updateFoodText();
			// Switching state before the dialog opens makes this case run only once; the dialog's
			// callback then sets RESET.
			state = STATE.CANT_UPDATE_WAITING;
			this._showDieDialog (); 
			break;

		case STATE.RESET:
			// DeleteAll also removes the first-boot, review and BGM keys, so the reloaded scene
			// starts in NEW with BGM index 0.
			PlayerPrefs.DeleteAll();
			Application.LoadLevel(Application.loadedLevel);
			break;
		}
	}

	public void ShowNewDialog()
	{
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		// The second dialog opens from the first one's callback, so the two appear in order.
		DialogManager.Instance.ShowSubmitDialog( 
			isLangJa ? "来养育一只属于你自己的" + Define.DEFAULT_PLAYER_NAME + "吧"
			: "Grow your " + Define.DEFAULT_PLAYER_NAME + "!"
			, 
			isLangJa ? "养育方法非常简单。\n至少每4天给它喂食1次，每周清理1次就可以了。\n" + Define.DEFAULT_PLAYER_NAME + "每天都会一点点长大的。"
			: "Care of " + Define.DEFAULT_PLAYER_NAME + " is very easy.\nFeed your " + Define.DEFAULT_PLAYER_NAME + " once every four days and clean once a week.", 
			delegate(bool result) {

					DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
					DialogManager.Instance.ShowSubmitDialog(
					isLangJa ? "现在就来给它喂食看看吧。"
								: "First, Let's feed your " + Define.DEFAULT_PLAYER_NAME + ".", 
					isLangJa ? Define.DEFAULT_PLAYER_NAME + "肚子有些饿了。\n请给它喂食到吃饱为止。"
								: Define.DEFAULT_PLAYER_NAME + " looks a little hungry.\nFeed it until full.", 
					delegate(bool nextresult) {
						return ;
					});

				return ;
			});

		// These run at once, not after the dialogs close.
		waterManager.SetWaterClean();
		this.state = STATE.NORMAL;
	}

	// Alert after water changed
	private void _showWaterChangeEndDialog()
	{
		string bodyText = string.Empty;
		bodyText += isLangJa ? "这下干净多了！" : "Completed!";
		bodyText += "\n";
		bodyText += isLangJa ? "一个礼拜呢至少清理一次笼子。" : "Clean once a week.";
		GameObject.Instantiate (modalDialogPrefab)
			.GetComponent<ModalDialog> ()
			.Show (bodyText, () => {
			// When the modal closes, the player sees either the review prompt or an interstitial,
			// never both.
			if( !this._showReviewDialog() ){
				adManager.ShowInst( 1, 0.0f );
			}
		});
	}

	/// <summary>
	/// The prompt appears only if it was never answered, the day count is at least 7, and
	/// Random.Range(0, 2), which returns 0 or 1, gives 0, a one-in-two chance. True tells the
	/// caller that a dialog opened.
	/// </summary>
	private bool _showReviewDialog()
	{
		//ここからレビュー確認ダイアログ
		string reviewFlagName = "reviewFlag";
		if (PlayerPrefs.GetInt (reviewFlagName) != 0) {
			return false;
		}

		if (growManager.getDay () < 7) {
			return false;
		}

		if (UnityEngine.Random.Range (0, 2) != 0) {
			return false;
		}

		DialogManager.Instance.SetLabel(
			Define.REVIEW_DIALOG_SELECT_TEXT_1, 
			Define.REVIEW_DIALOG_SELECT_TEXT_2, 
			Define.REVIEW_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(Define.REVIEW_DIALOG_TITLE, Define.REVIEW_DIALOG_BODY, delegate(bool result) {
			//保存
			PlayerPrefs.SetInt ( reviewFlagName, 1 );
			// The flag was saved for either answer, so the prompt never returns; only a yes opens
			// the store page.
			if( result ){
				Application.OpenURL(Define.AN_STORE_URL);
			}
			return ;
		});

		return true;
	}

	private void _showDieDialog()
	{
		string playerName = playerClass.GetPlayerName ();

		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			isLangJa ? playerName + "到西天拜佛求经去了……\n擦干眼泪，让我们来养只新的" + Define.DEFAULT_PLAYER_NAME + "吧。"
				: "Your " + playerName + " has died.\nLet's grow the new one.", 
			delegate(bool result) {
					state = STATE.RESET;
				return ;
			});
	}

	void OnApplicationPause( bool pauseStatus )
	{
		Debug.Log ("OnApplicationPause:" + pauseStatus.ToString () );
		// Reminders are registered on pause, and resuming sets RESUME so the resume branch runs on
		// the next Update, except while the death dialog waits for RESET.
		if (pauseStatus) {
			this._registerLocalNotifications ();
		}else if (this.state != STATE.CANT_UPDATE_WAITING) {
			this.state = STATE.RESUME;
		}
	}

	private void _takePicture()
	{
		// Buttons are hidden so the screenshot leaves them out; the callback restores them and
		// returns to NORMAL.
		this.buttons.SetActive (false);

		ScreenShot.Instance.Take(delegate(string imagePath) {
			this.buttons.SetActive (true);
			string playerName = FindObjectOfType<Player> ().GetPlayerName ();
			// [p1] in the share text is replaced with the player's current name.
			SocialConnector.Share ((Define.SHARE_TEXT + "\n" + Define.SHARE_URL_TEXT).Replace ("[p1]", playerName), string.Empty, imagePath);
			this.state = STATE.NORMAL;
		});
	}

	private void _showPoolLvUpDialog()
	{
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(
			isLangJa ? "要换一个大点的笼子吗？" : "Do you want to change more big cage?"
			, isLangJa ? "（换好后，" + Define.DEFAULT_PLAYER_NAME + "看起来会更小些）" :  "(*" + Define.DEFAULT_PLAYER_NAME + " will look smaller than now.)",
			delegate(bool result) {
				if( result ){
					// On yes the state stays WAITING after incrementPoolLv; only a no returns to
					// NORMAL here.
					this.growManager.incrementPoolLv();
				}else{
					this.state = STATE.NORMAL;
				}
		});
	}

	private void _registerLocalNotifications()
	{
		string pName = playerClass.GetPlayerName ();

		//ローカル通知のセッティング（今セットしてるのは基本切っているので）
		Notification.ResetAllLocalNotifications();
		// flagIdx rises only when a notification is registered, so the ids run from 0 with no
		// gaps, up to 53 ids when all four timers are positive.
		int flagIdx = 0;

		//ローカル通知タスクの登録
		double timeInterval = this.foodManager.getHungryNoticeSeconds();
		if( timeInterval > 0 ) {
			string str1 = isLangJa ? pName + "想要吃东西。" : pName + " requests to feed.";
			Notification.RegisterLocalNotification(flagIdx++, timeInterval, str1 );
		}

		timeInterval = this.foodManager.getNearDeathHungryNoticeSeconds();
		if( timeInterval > 0 ) {
			string str2 = isLangJa ? "请快点给它喂食！　" + pName + "快要撑不住啦！" : "Feed now! " + pName + " is dying!";
			Notification.RegisterLocalNotification(flagIdx++, timeInterval, str2);
		}

		timeInterval = this.waterManager.getHalfWaterQualitySeconds();
		if( timeInterval > 0 ) {
			string str3 = isLangJa ? pName + "想要你清理一下笼子。" : pName + " requests to clean.";
			Notification.RegisterLocalNotification(flagIdx++, timeInterval, str3 );
		}

		timeInterval = this.waterManager.getNearDeathWaterQualitySeconds();
		if( timeInterval > 0 ) {
			string str4 = isLangJa ? "请快点给它清扫！　" + pName + "快要撑不住啦！" : "Clean now! " + pName + " is dying!";
			Notification.RegisterLocalNotification(flagIdx++, timeInterval, str4);
		}

		//最大の日まで登録しちゃう
		//1週間毎に思いだし通知
		for( int i = 2 ; i <= 50 ; i++ ){
			// Weekly reminders for i from 2 to 50, 49 in all. i = 2 gives 86400*7*2 = 1,209,600
			// seconds (14 days) and i = 50 gives 30,240,000 seconds (350 days), which still fits
			// in an int before widening to double.
			timeInterval = 86400*7 * i ;
			string str1 = isLangJa ? Define.DEFAULT_PLAYER_NAME + "的音容笑貌，请偶尔回想一下…" : "Remember " + Define.DEFAULT_PLAYER_NAME + "...";
			Notification.RegisterLocalNotification(flagIdx++, timeInterval, str1 );
		}
	}

	public void SetWatchMode( bool flag )
	{
		texts.SetActive(!flag);
		buttons.SetActive(!flag);
		watchEndButton.SetActive (flag);
		isWatchMode = flag;
		// Resetting the timer means the first watch-mode interstitial comes a full 45 seconds
		// after entering.
		updateIntervalCount = 0.0f;
		if(!flag)
		{

			string bodyText = string.Empty;
			bodyText += this.isLangJa ? "退出欣赏模式。" : "Exit watching mode.";
			GameObject.Instantiate (modalDialogPrefab)
				.GetComponent<ModalDialog> ()
				.Show (bodyText, () => {
				// Leaving watch mode shows an interstitial once the exit modal closes.
				adManager.ShowInst( 1, 0.0f );
			});
		}
	}


	public void QuitApp()
	{
		this._registerLocalNotifications ();
		Application.Quit();
	}

	private void ShowInterstitialAd()
	{
		// perCount 1 means each call reaches the show at once, since the count is already at least
		// 1.
		adManager.ShowInst( 1, 0.0f );
	}


}
