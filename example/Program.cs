// The player's part: builds the game's one scene, runs its frames at 60 per second and turns each typed
// line into a press of the scene's buttons, then prints the Texts on screen.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Seeds the i-mobile stub's native ad list before the scene exists; that stub's getNativeAdData
// calls back only while the list holds ads.
IMobileSdkAdsUnityPlugin.nativeAds.Add(new IMobileNativeAdObject {
	AdTitle = "今天也来照顾你的宠物吧，每天都有新变化", AdDescription = "示例广告", AdSponserd = "广告主", AdImage = new Texture() });
// Run clears the scene list, builds it and keeps Scene.Build, which a LoadLevel reruns at the end
// of a frame.
Application.Run(Scene.Build);
// One second at the stub's fixed 1/60 s per frame, so each component's Awake and Start and the
// first one-frame waits run before the first print.
Scene.Frames(60);
Scene.Print();
string line;
while (!Application.isQuit && (line = System.Console.ReadLine()) != null) {
	string[] words = line.Trim().Split(' ');
	// Looked up anew for each line, since a reload replaces every scene object and an earlier
	// line's references would be left outside the scene.
	AppManager app = Object.FindObjectOfType<AppManager>();
	DialogManager dialog = DialogManager.Instance;
	// Instantiate appends each clone to the end of the scene list, so the last ModalDialog found
	// is the newest open one.
	ModalDialog modal = Object.FindObjectsOfType<ModalDialog>().LastOrDefault();
	switch (words[0]) {
	case "water": app.state = AppManager.STATE.WATER_CHANGE; break;
	case "picture": app.state = AppManager.STATE.PICTURE; break;
	case "pool": app.state = AppManager.STATE.POOL_LV_UP; break;
	case "watch": app.SetWatchMode(true); break;
	case "watchend": app.SetWatchMode(false); break;
	case "bgm": Scene.NextBgm(); break;
	case "quit": app.QuitApp(); break;
	case "yes":
	case "no":
	case "ok":
		// "ok" closes the newest modal if one is open; otherwise "ok" and "yes" answer true and
		// "no" false on the dialog panel, and with neither open nothing happens.
		if (words[0] == "ok" && modal != null) modal.OnClose();
		else if (dialog.panel.activeSelf) dialog.OnButton(words[0] != "no");
		break;
	case "pause": Application.Pause(true); break;
	case "resume": Application.Pause(false); break;
	// The argument is seconds: "wait 1.5" runs 1.5 × 60 = 90 frames.
	case "wait": Scene.Frames((int)(float.Parse(words[1]) * 60)); break;
	default: System.Console.WriteLine("? water picture pool watch watchend bgm quit yes no ok pause resume wait N"); break;
	}
	// Half a second after each command lets next-frame callbacks, one-frame coroutine waits and
	// short Invoke delays run before the print.
	Scene.Frames(30);
	Scene.Print();
}

public static class Scene
{
	static Text bgmLabel;

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.isQuit; i++) Application.Frame();
	}

	public static void Print()
	{
		// Only Texts under active objects that have some text are printed, so the hidden dialog
		// panel and empty labels are left out.
		foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty)) {
			System.Console.WriteLine("  " + t.gameObject.name + ": " + t.text);
		}
	}

	// The BGM button: next track, and its label.
	public static void NextBgm()
	{
		BgmManager bgm = Object.FindObjectOfType<BgmManager>();
		bgm.ProgressCurrentBgmIndex();
		bgm.PlayCurrentBgm();
		bgmLabel.text = "BGM " + bgm.GetCurrentBgmNoText();
	}

	static GameObject New(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// The child's activeInHierarchy follows the parent, so hiding Buttons, Texts or the canvas
		// hides their Texts from FindObjectsOfType.
		if (parent != null) go.transform.SetParent(parent.transform);
		return go;
	}

	static Text NewText(string name, GameObject parent, string text = "")
	{
		Text t = New(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static IMobileAdIds Ids(string spot)
	{
		return new IMobileAdIds { partnerId = "1000", mediaId = "2000", spotId = spot };
	}

	// The scene, with made-up ad ids.
	public static void Build()
	{
		// Taken out of the scene so its components never run; each dialog is an Instantiate copy
		// with its own ModalDialog and Text.
		GameObject modalPrefab = Object.Prefab(New("ModalDialog"));
		modalPrefab.AddComponent<ModalDialog>();
		modalPrefab.AddComponent<Text>();

		GameObject player = New("Player");
		player.AddComponent<Player>();
		GameObject ui = New("UICanvas");
		GameObject buttons = New("Buttons", ui);
		GameObject texts = New("Texts", ui);
		GameObject watchEnd = NewText("WatchEndButton", ui, "结束观赏").gameObject;
		watchEnd.SetActive(false);

		// AdManager first: its ad type arrives before the server notice asks for the dialog ad.
		GameObject managers = New("Managers");
		// Frame calls Awake and Start in the order components were added, which is what makes the
		// order above hold.
		AdManager ads = managers.AddComponent<AdManager>();
		AppManager app = managers.AddComponent<AppManager>();
		app.player = player;
		app.uiCanvas = ui;
		app.buttons = buttons;
		app.texts = texts;
		app.watchEndButton = watchEnd;
		app.modalDialogPrefab = modalPrefab;
		GrowManager grow = managers.AddComponent<GrowManager>();
		grow.player = player;
		grow.dayText = NewText("DayText", texts);
		grow.modalDialogPrefab = modalPrefab;
		managers.AddComponent<WaterManager>().waterImage = New("Water").AddComponent<Image>();
		managers.AddComponent<FoodManager>().foodText = NewText("FoodText", texts);
		managers.AddComponent<ServerNotice>();
		managers.AddComponent<ScreenShot>();
		managers.AddComponent<AudioSource>();
		AudioManager audio = managers.AddComponent<AudioManager>();
		BgmManager bgm = managers.AddComponent<BgmManager>();
		// Each name goes into BgmManager's list and becomes a clip name, since
		// AudioManager.PlayBgm finds the clip by that name.
		foreach (string name in new[] { "bgm_morning", "bgm_night" }) {
			bgm.bgmNameList.Add(name);
			audio.bgmClipList.Add(new AudioClip { name = name });
		}
		bgmLabel = NewText("BgmLabel", buttons, "BGM " + bgm.GetCurrentBgmNoText());

		GameObject dialogPanel = New("Dialog");
		// Kept on its own object, not under the panel, so hiding the panel leaves
		// DialogManager.Instance, a FindObjectOfType, able to find it.
		DialogManager dialog = New("DialogManager").AddComponent<DialogManager>();
		dialog.panel = dialogPanel;
		dialog.titleText = NewText("DialogTitle", dialogPanel);
		dialog.bodyText = NewText("DialogBody", dialogPanel);
		dialog.label1 = NewText("Button1", dialogPanel);
		dialog.label2 = NewText("Button2", dialogPanel);
		dialog.label3 = NewText("Button3", dialogPanel);
		dialogPanel.SetActive(false);

		// The tests find a "NendBanner(Clone)" in the scene when nend is chosen; a clone copies
		// the ids set on the prefab's component.
		ads.nendBannerPrefab = Object.Prefab(New("NendBanner"));
		ads.nendInstPrefab = Object.Prefab(New("NendInterstitial"));
		ads.nendInstPrefab.AddComponent<NendInterstitial>().AnNendIds = new NendAdIds { API_KEY = "nend-key", SPOT_ID = "101" };
		ads.imobileBannerPrefab = Object.Prefab(New("IMobileBanner"));
		ads.imobileBannerPrefab.AddComponent<IMobileBanner>().AnIMobileAdIds = Ids("301");
		ads.imobileInstPrefab = Object.Prefab(New("IMobileInterstitial"));
		ads.imobileInstPrefab.AddComponent<IMobileInterstitial>().AnIMobileAdIds = Ids("302");
		ads.admobBannerPrefab = Object.Prefab(New("AdmobBanner"));
		ads.admobBannerPrefab.AddComponent<AdmobBanner>().anAdId = "admob-banner";
		ads.admobInstPrefab = Object.Prefab(New("AdmobInterstitial"));
		ads.admobInstPrefab.AddComponent<AdmobInterstitial>().anAdId = "admob-interstitial";

		// A live object, unlike the prefabs; the tests show it gone and nativeAdObjList emptied
		// when the server does not pick imobile for native ads.
		GameObject nativeAd = New("NativeAd");
		IMobileNativeAd native = nativeAd.AddComponent<IMobileNativeAd>();
		native.AnIMobileAdIds = Ids("303");
		native.initDelaySec = 1.0f;
		native.isUseImageEffect = native.isUseTextEffect = true;
		native.bgImage = New("NativeAdBg", nativeAd).AddComponent<Image>();
		native.AdTitle = NewText("AdTitle", native.bgImage.gameObject);
		native.AdDescription = NewText("AdDescription", native.bgImage.gameObject);
		native.AdSponcered = NewText("AdSponsored", native.bgImage.gameObject);
		native.AdImage = New("AdImage", native.bgImage.gameObject).AddComponent<RawImage>();
		native.adImageUtScale = native.AdImage.gameObject.AddComponent<uTools.uTweenScale>();
		ads.nativeAdObjList.Add(nativeAd);
	}
}
