/*
 * Drives the game through the stub engine and checks it with asserts on scene objects, UI texts,
 * AppManager's state and the lines in Debug.lines. Serve points both server URLs at files in the
 * test's temp folder. Start launches the app on the current save. Ago moves a saved care time back
 * by some days to fake the passing of time. Test parallelization is off because the stub's scene,
 * log, settings and native ad list are static and shared by every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new phone: an empty save, and the server's answers read from files.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty temp folder for
	/// PlayerPrefs and the screenshot.
	/// </summary>
	string dir = Directory.CreateTempSubdirectory().FullName;
	DialogManager dialog { get { return DialogManager.Instance; } }
	AppManager app { get { return Object.FindObjectOfType<AppManager>(); } }
	AdManager ads { get { return Object.FindObjectOfType<AdManager>(); } }

	public GameTests()
	{
		Application.persistentDataPath = dir;
		// Neither body starts with "{", so no notice is shown, and as the ad type test shows, the
		// ad type falls back to nend.
		Serve("[]", "[]");
		Debug.lines.Clear();
		IMobileSdkAdsUnityPlugin.nativeAds.Clear();
	}

	void Serve(string adType, string notice)
	{
		File.WriteAllText(dir + "/adtype.json", adType);
		File.WriteAllText(dir + "/notice.json", notice);
		Define.SERVER_ADTYPE_URL = "file://" + dir + "/adtype.json";
		Define.SERVER_NOTICE_URL = "file://" + dir + "/notice.json";
	}

	void Start(int frames = 5)
	{
		Application.Run(Scene.Build);
		Scene.Frames(frames);
	}

	// A living pet, past the first start's dialogs.
	void StartAgain()
	{
		// The first launch sets up the save; the second, on the same save, tells day 1 in a modal,
		// which is closed here.
		Start();
		Start();
		Modal().OnClose();
		Scene.Frames(2);
		Debug.lines.Clear();
	}

	void Ago(string key, double days)
	{
		// Saves the tick count of that many days ago: Ago(key, 4.01) puts the moment 0.01 days
		// past FoodManager's four-day limit.
		PlayerPrefs.SetString(key, System.DateTime.Now.AddDays(-days).Ticks.ToString());
	}

	int Logged(string start)
	{
		return Debug.lines.Count(l => l.StartsWith(start));
	}

	string TextOf(string name)
	{
		// Single throws unless exactly one active Text has the name, so a hidden or duplicated
		// label fails the test.
		return Object.FindObjectsOfType<Text>().Single(t => t.gameObject.name == name).text;
	}

	ModalDialog Modal()
	{
		return Object.FindObjectsOfType<ModalDialog>().SingleOrDefault();
	}

	[Fact]
	public void FirstStartShowsTheTutorialAndCleansTheWater()
	{
		Start();
		Assert.StartsWith("来养育", dialog.titleText.text);
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
		WaterManager water = Object.FindObjectOfType<WaterManager>();
		// The first launch saves the clean time as now, so the rest rate is 1 and Lerp gives
		// exactly cleanColor.
		Assert.Equal(water.cleanColor, water.waterImage.color);
		dialog.OnButton(true);
		Assert.StartsWith("现在就来给它喂食", dialog.titleText.text);
	}

	[Fact]
	public void LaterStartTellsTheDayOnceAndShowsTheNoticeOrElseTheDialogAd()
	{
		Start();
		Serve("[]", "{\"title\":\"T\",\"body\":\"B\"}");
		// The second launch shows the server's notice and the day-1 modal but no dialog ad; the
		// third, with no notice, shows the dialog ad and no modal, since day 1 was already told.
		Start();
		Assert.Equal("T", dialog.titleText.text);
		Assert.Equal("今天是第1天，又长大了一点！", TextOf("ModalDialog(Clone)"));
		Assert.Equal(1, Logged("Notifications cleared"));
		Assert.Equal(0, Logged("nend interstitial shown"));
		Assert.Equal(AppManager.STATE.NORMAL, app.state);

		Serve("[]", "[]");
		Start();
		Assert.False(dialog.panel.activeSelf);
		Assert.Null(Modal());
		Assert.Equal(1, Logged("nend interstitial shown"));
	}

	[Fact]
	public void DeathShowsTheDialogAndOkStartsANewPet()
	{
		Start();
		Ago("LAST_FEED_TIME_SAVE_KEY", 4.01);
		Start();
		Assert.False(app.uiCanvas.activeSelf);
		Assert.False(app.player.activeSelf);
		Assert.Contains("到西天", dialog.bodyText.text);
		// A pause and resume while the death dialog is open must leave it answerable: true then
		// starts a new pet with the tutorial.
		Application.Pause(true);
		Application.Pause(false);
		Scene.Frames(3);
		dialog.OnButton(true);
		Scene.Frames(3);
		Assert.StartsWith("来养育", dialog.titleText.text);
		Assert.True(Object.FindObjectOfType<FoodManager>().isAlive());
	}

	[Fact]
	public void FoodLastsFourDaysAndWaterSevenWithRemindersAtHalfAndADayBefore()
	{
		Start();
		FoodManager food = Object.FindObjectOfType<FoodManager>();
		WaterManager water = Object.FindObjectOfType<WaterManager>();
		Ago("LAST_FEED_TIME_SAVE_KEY", 3.99);
		Ago("LAST_CLEAN_TIME_SAVE_KEY", 6.99);
		Assert.True(food.isAlive() && water.isAlive());
		// Half of four days is 2, so the hunger reminder is (2 − 3.99) days = −1.99 × 86400 s,
		// with one second of slack for the clock.
		Assert.InRange(food.getHungryNoticeSeconds(), -1.99 * 86400 - 1, -1.99 * 86400 + 1);
		// Near death is a day before the end: (7 − 1 − 6.99) = −0.99 days, in seconds.
		Assert.InRange(water.getNearDeathWaterQualitySeconds(), -0.99 * 86400 - 1, -0.99 * 86400 + 1);
		Ago("LAST_FEED_TIME_SAVE_KEY", 4.01);
		Ago("LAST_CLEAN_TIME_SAVE_KEY", 7.01);
		Assert.False(food.isAlive() || water.isAlive());
		food.updateFoodText();
		// Past the limit the rest rate clamps to 0, and Ceiling(0) shows 0%.
		Assert.Equal("饱食度 0%", TextOf("FoodText"));
	}

	// Closes the water change's dialog; true when the review prompt came instead of an interstitial.
	bool ChangeWater()
	{
		Debug.lines.Clear();
		app.state = AppManager.STATE.WATER_CHANGE;
		// Two frames after the change, the state is back to NORMAL with the change's modal open.
		Scene.Frames(2);
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
		Modal().OnClose();
		Scene.Frames(2);
		Assert.Equal(dialog.panel.activeSelf ? 0 : 1, Logged("nend interstitial shown"));
		return dialog.panel.activeSelf;
	}

	[Fact]
	public void WaterChangeAsksForAReviewOnceFromDaySeven()
	{
		StartAgain();
		for (int i = 0; i < 10; i++) Assert.False(ChangeWater());
		Ago("BIRTH_TIME_SAVE_KEY", 6);
		// Birth six days back makes today day 7; the prompt may take several changes to come, and
		// more than 30 fails the test.
		int tries = 0;
		while (!ChangeWater()) Assert.True(++tries < 30);
		Assert.Equal(Define.REVIEW_DIALOG_TITLE, dialog.titleText.text);
		dialog.OnButton(true);
		Assert.Equal(1, Logged("OpenURL: " + Define.AN_STORE_URL));
		for (int i = 0; i < 10; i++) Assert.False(ChangeWater());
	}

	[Fact]
	public void PictureHidesTheButtonsAndSharesTheScreenshot()
	{
		StartAgain();
		app.state = AppManager.STATE.PICTURE;
		// One frame hides the buttons for the screenshot; two more bring them back once the file
		// is written and shared.
		Scene.Frames(1);
		Assert.False(app.buttons.activeSelf);
		Scene.Frames(2);
		Assert.True(app.buttons.activeSelf);
		Assert.True(File.Exists(dir + "/screenshot.png"));
		// The share line carries the text with the default pet name in place of [p1], the share
		// URL and the screenshot's path.
		Assert.Equal(1, Logged("Share: 我的宠物又长大了！\n" + Define.SHARE_URL_TEXT + "  " + dir + "/screenshot.png"));
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
	}

	[Fact]
	public void BiggerPoolMakesThePetSmallerAndNoKeepsIt()
	{
		StartAgain();
		Ago("BIRTH_TIME_SAVE_KEY", 3);
		app.state = AppManager.STATE.POOL_LV_UP;
		Scene.Frames(1);
		dialog.OnButton(true);
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
		// Birth 3 days back is day 4, and pool level 1 divides by 2: (0.9 + 0.4) / 2 = 0.65.
		Assert.Equal(1.3f / 2, app.player.transform.localScale.x, 4);
		app.state = AppManager.STATE.POOL_LV_UP;
		Scene.Frames(1);
		dialog.OnButton(false);
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
		Assert.Equal(1, PlayerPrefs.GetInt("POOL_LV_SAVE_KEY"));
	}

	[Fact]
	public void PauseRegistersTheRemindersStillAheadAndResumeGoesBackToNormal()
	{
		StartAgain();
		Application.Pause(true);
		Assert.Equal(53, Logged("Notification "));
		// With fresh care times the first reminder is hunger at half of four days, 172800 s; the
		// stub's (long) cast drops the fraction already elapsed, logging 172799.
		Assert.Equal(1, Logged("Notification 0 in 172799s: 宠物想要吃东西。"));
		Debug.lines.Clear();
		Ago("LAST_FEED_TIME_SAVE_KEY", 2.5);
		Application.Pause(true);
		Assert.Equal(52, Logged("Notification "));
		// Feeding 2.5 days back puts the half-way point behind, so one fewer reminder is
		// registered and id 0 is the near-death one: (4 − 1 − 2.5) × 86400 = 43200 s, logged as
		// 43199.
		Assert.Equal(1, Logged("Notification 0 in 43199s: 请快点给它喂食！"));
		Application.Pause(false);
		Assert.Equal(AppManager.STATE.RESUME, app.state);
		Scene.Frames(1);
		Assert.Equal(AppManager.STATE.NORMAL, app.state);
	}

	[Fact]
	public void WatchModeShowsAnInterstitialEvery45SecondsAndOnLeaving()
	{
		StartAgain();
		app.SetWatchMode(true);
		Assert.False(app.texts.activeSelf || app.buttons.activeSelf);
		Assert.True(app.watchEndButton.activeSelf);
		// 45 s is 2700 frames: 10 frames before that nothing is shown, and 10 frames after it one
		// interstitial is.
		Scene.Frames(45 * 60 - 10);
		Assert.Equal(0, Logged("nend interstitial shown"));
		Scene.Frames(20);
		Assert.Equal(1, Logged("nend interstitial shown"));
		app.SetWatchMode(false);
		// Leaving watch mode opens a modal, and once it is closed a second interstitial has been
		// shown.
		Modal().OnClose();
		Scene.Frames(2);
		Assert.Equal(2, Logged("nend interstitial shown"));
	}

	[Fact]
	public void QuitRegistersTheRemindersAndQuits()
	{
		StartAgain();
		app.QuitApp();
		Assert.Equal(53, Logged("Notification "));
		Assert.True(Application.isQuit);
	}

	[Fact]
	public void BgmCyclesThroughTheTracksAndOffAndIsKept()
	{
		Start();
		AudioSource source = Object.FindObjectOfType<AudioSource>();
		Assert.Equal("bgm_morning", source.clip.name);
		Scene.NextBgm();
		Assert.Equal("BGM 2", TextOf("BgmLabel"));
		Assert.Equal("bgm_night", source.clip.name);
		Scene.NextBgm();
		Assert.Equal("BGM OFF", TextOf("BgmLabel"));
		Assert.False(source.isPlaying);
		Start();
		Assert.Equal("BGM OFF", TextOf("BgmLabel"));
		Assert.False(Object.FindObjectOfType<AudioSource>().isPlaying);
		Scene.NextBgm();
		Assert.Equal("BGM 1", TextOf("BgmLabel"));
		Assert.True(Object.FindObjectOfType<AudioSource>().isPlaying);
	}

	[Fact]
	public void AdTypeFromTheServerPicksTheAdsAndFallsBackToNend()
	{
		Serve("{\"banner_type\":\"admob\",\"inst_type\":\"imobile\",\"nativead_type\":\"imobile\"}", "[]");
		Start();
		Assert.Equal(1, Logged("AdMob banner admob-banner shown at Bottom"));
		Assert.Equal(1, Logged("i-mobile started: 302"));
		Assert.Single(ads.nativeAdObjList);
		// A "[]" body, an HTML body and a failed fetch all fall back to nend, with the native ad
		// removed.
		foreach (string body in new[] { "[]", "<html>", null }) {
			Serve(body ?? "", "[]");
			// For the null case the ad type comes from an http address on localhost instead of the
			// file, and the asserts expect the same nend fallback.
			if (body == null) Define.SERVER_ADTYPE_URL = "http://localhost:1/adtype.json";
			Debug.lines.Clear();
			Start();
			Assert.Contains(Object.scene, go => go.name == "NendBanner(Clone)");
			Assert.Equal(1, Logged("nend interstitial loaded: nend-key 101"));
			Assert.Empty(ads.nativeAdObjList);
			Assert.Null(Object.FindObjectOfType<IMobileNativeAd>());
		}
	}

	[Fact]
	public void ShowInstShowsEveryPerCountCallsAfterTheDelay()
	{
		StartAgain();
		// The first ShowInst(2, 1.0) counts one call of two and shows nothing, even after 70
		// frames.
		ads.ShowInst(2, 1.0f);
		Scene.Frames(70);
		Assert.Equal(0, Logged("nend interstitial shown"));
		ads.ShowInst(2, 1.0f);
		Scene.Frames(59);
		Assert.Equal(0, Logged("nend interstitial shown"));
		// The second call shows after its one second: not at 59 frames, but by 61.
		Scene.Frames(2);
		Assert.Equal(1, Logged("nend interstitial shown"));
		ads.ShowInst(2, 0.0f);
		ads.ShowDialogAd(0);
		Scene.Frames(2);
		Assert.Equal(1, Logged("nend interstitial shown"));
		ads.ShowDialogAd(100);
		// The third ShowInst only counts, and ShowDialogAd(0) shows nothing; ShowDialogAd(100)
		// shows at once, without a frame passing.
		Assert.Equal(2, Logged("nend interstitial shown"));
	}

	[Fact]
	public void AdmobBannerLoadsHidesAndShowsAgain()
	{
		Serve("{\"banner_type\":\"admob\"}", "[]");
		Start();
		AdmobBanner banner = Object.FindObjectOfType<AdmobBanner>();
		banner.HideBanner();
		banner.HideBanner();
		Assert.Equal(1, Logged("AdMob banner admob-banner hidden"));
		banner.ShowBanner();
		// The load logged "shown at Bottom", which also matches the "shown" prefix, so 2 means one
		// load and one Show; the second Hide logged nothing.
		Assert.Equal(2, Logged("AdMob banner admob-banner shown"));
	}

	[Fact]
	public void AdmobInterstitialShowsAndIsRequestedAgainWhenClosed()
	{
		Serve("{\"inst_type\":\"admob\"}", "[]");
		Start();
		ads.ShowInst();
		Scene.Frames(3);
		Assert.Equal(1, Logged("AdMob interstitial admob-interstitial shown"));
		Assert.Equal(1, Logged("AdMob interstitial admob-interstitial destroyed"));
		// The stub closes the shown ad on the next frame; the close destroys it and requests a new
		// one, the second request after the launch's.
		Assert.Equal(2, Logged("AdMob interstitial admob-interstitial requested"));
	}

	[Fact]
	public void IMobileBannerIsRegisteredStartedAndShownAtTheTop()
	{
		Serve("{\"banner_type\":\"imobile\"}", "[]");
		Start();
		Assert.Equal(new[] { "i-mobile inline registered: 1000 2000 301", "i-mobile started: 301", "i-mobile banner shown: 301 Static_250_300 Center Top" },
			Debug.lines.Where(l => l.Contains("301")));
	}

	[Fact]
	public void IMobileInterstitialIsRegisteredOnStartAndShown()
	{
		Serve("{\"inst_type\":\"imobile\"}", "[]");
		Start();
		Assert.Equal(new[] { "i-mobile full screen registered: 1000 2000 302", "i-mobile started: 302" }, Debug.lines.Where(l => l.Contains("302")));
		Object.FindObjectOfType<IMobileInterstitial>().Show();
		Assert.Equal(1, Logged("i-mobile interstitial shown: 302"));
	}

	[Fact]
	public void NativeAdCutsTheTitleTypesItAndBouncesTheImage()
	{
		Texture image = new Texture();
		IMobileSdkAdsUnityPlugin.nativeAds.Add(new IMobileNativeAdObject {
			AdTitle = "12345678901234567890", AdDescription = "D", AdSponserd = "S", AdImage = image });
		Serve("{\"nativead_type\":\"imobile\"}", "[]");
		Start(55);
		IMobileNativeAd ad = Object.FindObjectOfType<IMobileNativeAd>();
		Assert.False(ad.bgImage.gameObject.activeSelf);
		Scene.Frames(30);
		Assert.True(ad.bgImage.gameObject.activeSelf);
		// 30 frames into the display the title is still being typed out, at most three characters
		// so far.
		Assert.Matches("^12?3?$", ad.AdTitle.text);
		Assert.InRange(ad.AdImage.transform.localScale.x, 0.01f, 0.99f);
		Scene.Frames(90);
		// The 20-character title is cut to its first 11 characters plus an ellipsis.
		Assert.Equal("12345678901…", ad.AdTitle.text);
		Assert.Equal(1, ad.AdImage.transform.localScale.x);
		Assert.Equal(new[] { "D", "S" }, new[] { ad.AdDescription.text, ad.AdSponcered.text });
		Assert.Same(image, ad.AdImage.texture);
		Assert.Same(ad.AdImage.gameObject, IMobileSdkAdsUnityPlugin.nativeAds[0].clickListener);
	}

	[Fact]
	public void NendInterstitialLoadsOnStartAndShows()
	{
		Start();
		Assert.Equal(1, Logged("nend interstitial loaded: nend-key 101"));
		Object.FindObjectOfType<NendInterstitial>().Show();
		Assert.Equal(1, Logged("nend interstitial shown"));
	}
}
