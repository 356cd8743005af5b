/*
 * Runs the game's main controller: on start it loads the JSON save from PlayerPrefs, or starts the
 * tutorial for a new game. It then moves food, shop-order and loan timers forward by the time
 * spent offline and sets up graphics, orientation, time of day and scene objects. Each frame
 * Update ticks the same timers and animates textures, and OnGUI draws the HUD, the menu tree and a
 * central window whose title and body are helpText[0] and helpText[1], with buttons from
 * helpTextOption. Menu entries reach methods here by SendMessage name. OnApplicationQuit writes
 * the state back once per cycle, guarded by cSave, and can schedule local notifications.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine.Purchasing;
using Assets.SimpleAndroidNotifications;
using UnityEngine.Advertisements;

[System.Serializable]
public class Cont : MonoBehaviour {
	/// <summary>
	/// Time-of-day setups indexed by cTime. SetTime turns on only the lights and objects of the
	/// chosen entry, and its colour and window material drive the GUI tint and the window view.
	/// </summary>
	public Times[] times;
	/// <summary>
	/// Root of the menu tree drawn by MenuRenderer. Several nested entries are addressed by fixed
	/// paths elsewhere in this class to relabel, recolour or hide them.
	/// </summary>
	public MenuAction[] menuButtons;
	/// <summary>
	/// Scripted dialogs started by index through EventStart. Some of their texts and answer labels
	/// are filled in here just before they open.
	/// </summary>
	public ActionEvents[] actionEvents;
	/// <summary>
	/// Whole persistent game state. OnApplicationQuit serializes it with JsonUtility under the "pl"
	/// key, and Start reads it back.
	/// </summary>
	public GameData data;
	public Player player;
	public GameObject[] highLevelGraphics;
	public GameObject[] otherLevelGraphics;
	/// <summary>
	/// Static handle to the live controller, assigned at the top of Start and null before that.
	/// </summary>
	[System.NonSerialized] public static Cont use;
	bool save;
	public Renderer windowRenderer;
	public bool guiStat;
	/// <summary>
	/// Only its alpha is animated, by the GUIStat coroutine, between 0 and 1.
	/// </summary>
	public Color guiColor = new Color(1f, 1f, 1f, 0f);
	/// <summary>
	/// Tint multiplied into GUI colours. Update recomputes it every frame from the time of day, the
	/// lamp and night vision.
	/// </summary>
	public Color currectColor;
	public Vector2 cCurrect;
	public int customGUI;
	/// <summary>
	/// A value of -1 makes Start pick day or night from the clock hour; any other value is used as
	/// the starting index into times.
	/// </summary>
	public int cTime;
	public Renderer cloud;
	[System.NonSerialized]
	public static float guiUnit;
	public GUISkin skin;
	public GUISkin skinTr;
	/// <summary>
	/// Index 0 is the window title and index 1 its body. An empty title means no central window is
	/// open, which many checks in Update and OnGUI rely on.
	/// </summary>
	public string[] helpText;
	string cActionName;
	string cActionAbout;
	public GUIStyle TextStyle = new GUIStyle();
	public Poster[] posters;
	/// <summary>
	/// While -1 the game is not placing posters. Otherwise it holds the image index being placed.
	/// </summary>
	public int cPoster = -1;
	/// <summary>
	/// cPosterPlace is the slot picked last. oldPosterPlace is the slot that already showed the
	/// chosen image when placement began, or -1.
	/// </summary>
	int cPosterPlace = -1;
	int oldPosterPlace = -1;
	public Door door;
	public lampTurn lTurn;
	public ShopComputer shopComputer;
	public BedInteraction bedObject;
	public AudioSource musicSource;
	public CatController catObject;
	public int[] eatPrices;
	public GameObject[] eatObj;
	public GameObject eatBag;
	public Texture[] pillowTex;
	public GameObject[] pillows;
	public GameObject pillowArm;
	public float[] pillowCoof;
	public Component nightVision;
	public Light nightVisionLight;
	public Texture[] guiTex;
	public Font[] fonts;
	public bool sleepStat;
	bool nvStat;
	public bool menu;
	public bool shop;
	public bool loaded;
	bool ignorePause;
	public GameObject[] specialObjects;
	public bool bigOptionButton;
	public bool blockButton;
	public MainEvent[] tutorial;
	public string testSave;
	public ChildEvent[] defaultOption;
	public ScreenOrientation[] orientations;
	bool buttonClick;
	bool cSave;
	/// <summary>
	/// Money change still waiting to be applied by running Purchase coroutines. A positive value is
	/// still to be deducted, a negative one still to be credited.
	/// </summary>
	int cPurchase;
	bool snowStat;
	float knockPingPong;
	/// <summary>
	/// Set once the loan timer expires and the loan was not lost. It stays set until DoorOpen pays
	/// the loan out, so Loan's expiry branch runs only once.
	/// </summary>
	bool loanEnd;
	/// <summary>
	/// Open menu levels, -1 for none. submenu indexes menuButtons and submenu2 indexes that entry's
	/// submenu.
	/// </summary>
	int submenu = -1;
	int submenu2 = -1;
	/// <summary>
	/// Buttons under the central window. Update compares it by reference with defaultOption to
	/// decide whether the back key is allowed.
	/// </summary>
	ChildEvent[] helpTextOption;
	/// <summary>
	/// Pending shop order with the least time left, found each Update. A fresh Item means no order.
	/// </summary>
	Item cOrder = new Item();
	/// <summary>
	/// x is the target height of the central window and y its animated current height. Window
	/// contents are drawn only once the two are equal.
	/// </summary>
	Vector2 windowY;
	int tutorialNum = -1;
	/// <summary>
	/// 0 shows no text field, 1 edits data.name and 2 edits data.catName in the central window.
	/// </summary>
	int selectName;
	/// <summary>
	/// Row count passed to GetWindowSize, at least 4 in effect. It sets the central window height
	/// and the vertical placement of its buttons.
	/// </summary>
	int windowSize = 4;
	Texture cTex;
	string[] allLang;
	/// <summary>
	/// Font scale per language, set by ResetFont and applied in Update to every GUI font size.
	/// </summary>
	float fontCoof = 1;
	bool backButton;
	bool backStat;
	bool push;
	/// <summary>
	/// Quality level 0 to 2. It is also the index into QualitySettings.names for the menu label.
	/// </summary>
	int levelGraphics;
	int cOrient;
	/// <summary>
	/// Coroutine so that the daily gift and the music start can wait until the end of the first
	/// frame, after all the synchronous setup below.
	/// </summary>
	public virtual IEnumerator Start () {
		use = this;
		Caching.CleanCache();
		Application.targetFrameRate = 60;
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		SetOption(null);
		ResetFont ();
		// Clock hour, used only when cTime is -1. A value inside times[0].hours x..y inclusive
		// selects entry 0, otherwise entry 1.
		var time = TimeCont.use.time[2];
		// When time[1] is at most 59 or at least 335, other cloud and window textures are used and
		// snowStat is set. That flag keeps the cloud visible in daytime and makes Update scroll it
		// vertically as well.
		if (TimeCont.use.time[1] <= 59 || TimeCont.use.time[1] >= 335){
			cloud.material.SetTexture("_MainTex", guiTex[8]);
			times[0].winMaterial.SetTexture("_MainTex", guiTex[12]);
			snowStat = true;
		}
		else{
			cloud.material.SetTexture("_MainTex", guiTex[13]);
			times[0].winMaterial.SetTexture("_MainTex", guiTex[11]);
		}
		// Without a stored preference the quality level defaults to 1.
		if (PlayerPrefs.HasKey("levelGraphics"))
			levelGraphics = PlayerPrefs.GetInt("levelGraphics");
		else
			levelGraphics = 1;
		SetGraphics();
		GraphicsButtonText();
		// ChangeOrientation(0) applies the stored index without writing it back, because it saves
		// only when the step is positive.
		cOrient = PlayerPrefs.GetInt("orientation");
		ChangeOrientation(0);
		if (cTime == -1)
			if (times[0].hours.x <= time && times[0].hours.y >= time)
				SetTime(0);
			else
				SetTime(1);
		else SetTime(cTime);
		// This local shadows the field of the same name and holds the JSON string. A non-empty
		// testSave replaces whatever was stored.
		var save = PlayerPrefs.GetString("pl");
		if (testSave != string.Empty)
			save = testSave;
		if (save != string.Empty) {
			data = (GameData)JsonUtility.FromJson(save, typeof(GameData));
			print(save);
			loaded = true;
			//Restored
			data.pillowTimer = Restore(data.pillowTimer, shopComputer.item[0].item.Length);
			data.shop = Restore(data.shop, shopComputer.item.Length);
			data.shop[0].items = Restore(data.shop[0].items, shopComputer.item[0].item.Length);
			data.shop[1].items = Restore(data.shop[1].items, shopComputer.item[1].item.Length);
			data.shop[2].items = Restore(data.shop[2].items, shopComputer.item[2].item.Length);
			data.events = Restore(data.events, GetComponent<EventsCont>().events.Length);
			// GetSleepStat reads lampStat[0] and lampStat[1], so a missing or empty array is
			// replaced by two false entries.
			if (data.lampStat == null || data.lampStat != null && data.lampStat.Length == 0)
				data.lampStat = new bool[2];
			}
		else {
			// New game: any product whose save value is positive is re-applied without a reload,
			// and then the tutorial starts.
			for (var p = 0;p < Purchaser.use.products.Length; p++)
				if (Purchaser.use.products[p].save > 0) {
					Donate(Purchaser.use.products[p].donateNum, false);
					print(Purchaser.use.products[p].name);
				}
			Tutorial();
		}
		catObject.gameObject.SetActive(data.cat);
		// The lamp is lit only at night, and always at night for a new game whatever data.lamp
		// holds.
		lTurn.Lamp((data.lamp || !loaded) && cTime == 1);
		// Offline seconds are taken off the food timer, clamped to 0..600, where 600 is the full
		// delay set in EatYes. Example: timer 500 with 1000 s offline gives -500, clamped to 0, so
		// the food is ready.
		if (data.eat.order) {
			data.eat.timer -= TimeCont.use.diffInSeconds;
			if (data.eat.timer < 0)
				data.eat.timer = 0;
			if (data.eat.timer > 600)
				data.eat.timer = 600;
		}
		for (var s = 0; s < data.shop.Length; s++)
			for (var i = 0; i < data.shop[s].items.Length; i++)
				if (data.shop[s].items[i].order) {
					// Same offline step for every open shop order, clamped to 0 and to that shop's
					// leadTime.
					data.shop[s].items[i].timer -= TimeCont.use.diffInSeconds;
					if (data.shop[s].items[i].timer < 0)
						data.shop[s].items[i].timer = 0;
					if (data.shop[s].items[i].timer > shopComputer.item[s].leadTime)
						data.shop[s].items[i].timer = shopComputer.item[s].leadTime;
				}
		// The loan timer is not clamped. A negative value is treated by Update as expired.
		if (data.loan.num != 0)
			data.loan.timer -= TimeCont.use.diffInSeconds;
		eatObj[data.cEat].SetActive(data.eat.stat);
		// data.pillow is 1-based, with 0 meaning no pillow. A pillow the player no longer owns is
		// dropped.
		if (data.pillow > 0)
			if (!data.shop[0].items[data.pillow - 1].stat)
				data.pillow = 0;
		PosterReset();
		PillowReset();
		// When the saved action was 3, the offline seconds also count toward the current pillow's
		// timer, as Update does per frame while cAction2 is 3.
		if (data.action == 3 && data.pillow != 0)
			data.pillowTimer[data.pillow - 1] += TimeCont.use.diffInSeconds;
		GetSleepStat();
		specialObjects[0].SetActive(TimeCont.use.time[1] >= 301 && TimeCont.use.time[1] <= 305);
		specialObjects[1].SetActive(TimeCont.use.time[1] <= 7 || TimeCont.use.time[1] >= 357);
		if (Purchaser.use.IsInitialized())
			StartCoroutine(Purchaser.use.GetProduct());
		else
			Purchaser.use.InitializePurchasing(true);
		// Visibility of platform-specific menu entries. menuButtons[4] is hidden except in the
		// editor.
		menuButtons[4].hide = !Application.isEditor;
		menuButtons[2].submenu[4].hide = Application.platform != RuntimePlatform.IPhonePlayer;
		menuButtons[0].submenu[4].submenu[2].hide = Application.platform != RuntimePlatform.Android;
		actionEvents[5].@event.answer[0].name = Localization.GetText(188) + SpaceCheck() + "10₽" ;
		actionEvents[7].@event.text = Localization.GetText(199) + "\n" + Localization.GetText(216);
		// data.Stage holds a code saved by Donate or RestartRevil before a reload. It is applied
		// once here without a reload and then cleared. For code 7, Donate calls Revil, which,
		// unless more than half a second has passed since load, reaches its Stage 7 branch while
		// Stage is still 7.
		if (data.Stage > 0) {
			Donate(data.Stage, false);
			data.Stage = 0;
		}
		if (data.nootrop < 0)
			data.nootrop = 0;
		cActionName = string.Empty;
		// With notifications on, Push(3) cancels everything scheduled at the last save while the
		// game is running; OnApplicationQuit schedules them again.
		push = PlayerPrefs.GetInt("push") == 1;
		if (push) Push(3);
		yield return new WaitForEndOfFrame();
		// The daily streak is checked only for an existing save with a living player.
		if (loaded && !player.dead)
			GiftEveryDay();
		// On the first run there is no "sound" key. Sound() then finds the music stopped, starts
		// it and stores 1.
		if (!PlayerPrefs.HasKey("sound"))
			Sound();
		else if (PlayerPrefs.GetInt("sound") == 1)
			musicSource.Play();
	}
	//Restored
	public object[] Restore(object[] v, int num) {
		if (v == null)
			v = new object[num];
		if (v.Length < num) {
			var o = v;
			v = new object[num];
			for (var i = 0; i < num; i++)
				if (i < o.Length)
					v[i] = o[i];
				else
					v[i] = new object();
			print("Restored Object");
		}
		return v;
	}
	/// <summary>
	/// Generic form of the padding above. Example: a saved array of 3 with num 5 keeps its 3
	/// elements and gets 2 new T() at indexes 3 and 4.
	/// </summary>
	public T[] Restore<T>(T[] v, int num) where T : new() {
		if (v == null)
			v = new T[num];
		if (v.Length < num) {
			var o = v;
			v = new T[num];
			for (var i = 0; i < num; i++)
				if (i < o.Length)
					v[i] = o[i];
				else
					v[i] = new T();
			print("Restored Object");
		}
		return v;
	}
	/// <summary>
	/// Nothing happens when time[1] equals oldTime[1]. Exactly one step up extends the streak and
	/// pays a reward, and any other change resets giftNum to 0, since the else belongs to the inner
	/// if.
	/// </summary>
	public virtual void GiftEveryDay() {
		if (TimeCont.use.time[1] != TimeCont.use.oldTime[1])
		if (TimeCont.use.time[1] == TimeCont.use.oldTime[1] + 1) {
			data.giftNum += 1;
			// The streak wraps after ten days, so day 11 counts as 1 again.
			if (data.giftNum > 10)
				data.giftNum = 1;
			// Reward grows 25 per streak day. Example: giftNum 4 gives 25 + 100 = 125, and every
			// third day also adds one nootrop.
			var m = 25 + data.giftNum * 25;
			helpText[0] = Localization.GetText(201) + ": " + data.giftNum;
			helpText[1] = Localization.GetText(202) + "\n";
			if (data.giftNum % 3 == 0) {
				helpText[1] += Localization.GetText(205) + "\n";
				data.nootrop += 1;
			}
			helpText[1] += string.Format(Localization.GetText(203), m);
			if (data.giftNum % 3 != 0)
				helpText[1] += "\n" + Localization.GetText(204);
			// A negative amount makes Purchase add money gradually instead of taking it.
			StartCoroutine(Purchase(-m));
			}
		else
			data.giftNum = 0;
	}
	public virtual void ResetFont () {
		// Languages not listed here keep the previous font and scale.
		if (Localization.use.saveName == "Русский" || Localization.use.saveName == "English") {
			TextStyle.font = fonts[0];
			fontCoof = 1;
		}
		else if (Localization.use.saveName == "German") {
			TextStyle.font = fonts[1];
			fontCoof = 0.8f;
		}
		else if (Localization.use.saveName == "Japanese") {
			TextStyle.font = fonts[2];
			fontCoof = 0.9f;
		}
		skin.font = TextStyle.font;
		skinTr.font = TextStyle.font;
	}
	/// <summary>
	/// Enables the lights and objects of entry v only, and none at all when levelGraphics is 0. It
	/// then sets ambient light and window material and switches the lamp.
	/// </summary>
	public virtual void SetTime (int v) {
		cTime = v;
		for (var t = 0; t < times.Length; t++) {
			for (var i = 0; i < times[t].lights.Length; i++)
				times[t].lights[i].gameObject.SetActive(t == v && levelGraphics != 0);
			for (var i = 0; i < times[t].objs.Length; i++)
				times[t].objs[i].SetActive(t == v && levelGraphics != 0);
		}
		RenderSettings.ambientLight = times[v].dirLight;
		windowRenderer.material = times[v].winMaterial;
		// In daytime the lamp is forced off. At night it is turned on unless the player's cAction2
		// is 3.
		if (v == 0)
			lTurn.Lamp(false);
		else if (player.cAction2 != 3)
			lTurn.Lamp(true);
		cloud.gameObject.SetActive(v == 1 || snowStat);
	}
	/// <summary>
	/// Level 2 shows the high-detail objects and hides the others; levels 0 and 1 do the opposite.
	/// </summary>
	public virtual void SetGraphics () {
		for (var i = 0; i < highLevelGraphics.Length; i++)
			highLevelGraphics[i].SetActive(levelGraphics == 2);
		for (var i = 0; i < otherLevelGraphics.Length; i++)
			otherLevelGraphics[i].SetActive(levelGraphics != 2);
		QualitySettings.SetQualityLevel(levelGraphics);
	}
	/// <summary>
	/// Cycles 0, 1, 2, 0. SetTime runs again because whether time-of-day lights show depends on the
	/// level.
	/// </summary>
	public virtual void ChangeGraphics() {
		if (levelGraphics < 2)
			levelGraphics += 1;
		else
			levelGraphics = 0;
		PlayerPrefs.SetInt("levelGraphics", levelGraphics);
		QualitySettings.SetQualityLevel(levelGraphics);
		SetGraphics();
		SetTime(cTime);
		GraphicsButtonText();
	}
	public virtual void GraphicsButtonText() {
		menuButtons[0].submenu[4].submenu[1].name = Localization.GetText(223) + ":" + SpaceCheck() + QualitySettings.names[levelGraphics];
	}
	/// <summary>
	/// Steps the index by v and wraps to 0 past the end. Index 0 is labelled as auto rotation,
	/// other indexes by the applied orientation.
	/// </summary>
	public virtual void ChangeOrientation(int v) {
		cOrient += v;
		if (cOrient >= orientations.Length)
			cOrient = 0;
		if (v > 0) PlayerPrefs.SetInt("orientation", cOrient);
		Screen.orientation = orientations[cOrient];
		menuButtons[0].submenu[4].submenu[2].name = Localization.GetText(228) + ":" + SpaceCheck();
		if (cOrient == 0)
			menuButtons[0].submenu[4].submenu[2].name += "Auto Rotation";
		else
			menuButtons[0].submenu[4].submenu[2].name += Screen.orientation;
	}
	public virtual void Update () {
		// Integer division: a height of 1080 gives 135 and 1000 gives 125.
		guiUnit = Screen.height / 8;
		// The window grows at 25 guiUnit per second and shrinks at 10. Example: guiUnit 135 at 60
		// fps opens by about 56 pixels per frame.
		windowY.y = Mathf.MoveTowards( windowY.y, windowY.x, 
			guiUnit * Time.deltaTime * (windowY.x > windowY.y ? 25 : 10));
		GetSleepStat();
		guiStat = helpText[0] == string.Empty && !menu && !shop;
		// Example: guiUnit 135 with fontCoof 1 gives (int)33.75 = 33 for text and 31 for buttons.
		TextStyle.fontSize = (int)(25 * fontCoof * guiUnit/100);
		skin.button.fontSize = (int)(23 * fontCoof * guiUnit/100);
		skin.label.fontSize = skin.button.fontSize;
		skin.box.fontSize = skin.button.fontSize;
		// Back is available when the window shows only the default buttons, the menu is open, or a
		// window asked for backButton, and never once the player is dead.
		backStat = (helpTextOption == defaultOption || menu || backButton) && !player.dead;
		// Escape walks back through windows and menus, but inside the shop with the menu closed it
		// goes to the shop's own back step.
		if (backStat && Input.GetKeyDown(KeyCode.Escape))
			if (!shop || menu)
				Back();
			else
				shopComputer.ShopBack();
		// Cloud offset advances 0.05 per second and wraps past 1, about 20 seconds a loop. With
		// snowStat it also runs 0.3 per second vertically.
		if (cTime == 1 || snowStat) {
			var v = cloud.material.mainTextureOffset;
			v.x += Time.deltaTime * 0.05f;
			cloud.material.mainTextureOffset = v;
			if (cloud.material.mainTextureOffset.x > 1) {
				v = cloud.material.mainTextureOffset;
				v.x = 0;
      			cloud.material.mainTextureOffset = v;
			}
			if (snowStat) {
				v = cloud.material.mainTextureOffset;
				v.y += Time.deltaTime * 0.3f;
      			cloud.material.mainTextureOffset = v;
				if (cloud.material.mainTextureOffset.y > 1) {
					v = cloud.material.mainTextureOffset;
					v.y = 0;
      				cloud.material.mainTextureOffset = v;
				}
			}
		}
		// At night a lit lamp turns night vision off. Night vision gives green highlights, and the
		// dark case dims the text and tint.
		if (cTime == 1) {
			((MonoBehaviour)nightVision).enabled = nvStat;
			nightVisionLight.enabled = nvStat;
			if (data.lamp) {
				TextStyle.normal.textColor = new Color(0.9f,0.9f,0.9f);
				currectColor = new Color(0.85f, 0.85f, 0.85f);
				nvStat = false;
			}
			else if (nvStat) {
				TextStyle.normal.textColor = new Color(0.8f,0.8f,0.8f);
				currectColor = new Color(0, 1, 0);
			}
			else {
				TextStyle.normal.textColor = new Color(0.7f,0.7f,0.7f);
				currectColor = new Color(0.65f, 0.65f, 0.65f);
			}
		}
		else {
			TextStyle.normal.textColor = Color.white;
			currectColor = TextStyle.normal.textColor;
		}
		// While the camera scrolls, the window texture shifts against camera x. Example: x -3.75
		// gives offset 0.2 and x 3.25 gives 0.0.
		if (CameraCont.use.scrollStat) {
			var v = times[cTime].winMaterial.mainTextureOffset;
			v.x = 0.2f - (CameraCont.use.transform.position.x + 3.75f) / 35;
      		times[cTime].winMaterial.mainTextureOffset = v;
		}
		else {
			var v = times[cTime].winMaterial.mainTextureOffset;
			v.x = 0;
      		times[cTime].winMaterial.mainTextureOffset = v;
		}
		if (menu) {
			if (push) menuButtons[0].submenu[4].submenu[0].textColor = Color.green; else menuButtons[0].submenu[4].submenu[0].textColor = Color.white;
			if (data.autoMode) menuButtons[0].submenu[3].textColor = Color.green; else menuButtons[0].submenu[3].textColor = Color.white;
			if (musicSource.isPlaying) menuButtons[0].submenu[0].textColor = Color.green; else menuButtons[0].submenu[0].textColor = Color.white;
		}
		if (data.eat.order && data.eat.timer > 0)
			data.eat.timer -= Time.deltaTime;
		// PingPong over 0.1 moves the door between 0 and -0.01 on z. OnGUI reuses knockPingPong to
		// shake the knock icon.
		if (data.doorEvent != 0) {
			knockPingPong = Mathf.PingPong(Time.time, 0.1f);
			var v = door.transform.localPosition;
			v.z = -knockPingPong * 0.1f;
			door.transform.localPosition = v;
		}
		// When the loan timer runs out Loan() runs once; loanEnd blocks repeats until the door
		// settles the loan, or until it is lost.
		if (data.loan.num != 0)
			if (data.loan.timer > 0)
				data.loan.timer -= Time.deltaTime;
			else if (!loanEnd)
				Loan();
		if (data.speedTime > 0)
			data.speedTime -= Time.deltaTime;
		// Open orders count down to 0. cOrder takes the first order met while its own timer is 0,
		// as for a fresh Item, and after that any order with a smaller timer.
		for (var s = 0; s < data.shop.Length; s++)
			for (var i = 0; i < data.shop[s].items.Length; i++)
				if (data.shop[s].items[i].order) {
					if (data.shop[s].items[i].timer > 0)
						data.shop[s].items[i].timer -= Time.deltaTime;
					else
						data.shop[s].items[i].timer = 0;
					if (data.shop[s].items[i].timer < cOrder.timer || cOrder.timer == 0)
						cOrder = data.shop[s].items[i];
				}
		if (player.cAction2 == 3 && data.pillow != 0)
			data.pillowTimer[data.pillow - 1] += Time.deltaTime;
		// Dead() runs on every frame in which the player is dead and no window is open.
		if (player.dead && helpText[0] == string.Empty)
			Dead();
		// Cleared every frame so the next pause or quit writes a new save.
		cSave = false;
	}
	public virtual void GetSleepStat () {
		// && binds tighter than ||. Daytime counts as sleeping when the window is closed. Night
		// counts when the lamp is off, unless the player is in action 3 with lampStat[0] or action
		// 2 with lampStat[1].
		sleepStat = !data.windowOpen && cTime == 0 || (cTime == 1 && !data.lamp && 
			!(player.cAction == 3 && data.lampStat[0] || player.cAction == 2 && data.lampStat[1]));
	}
	/// <summary>
	/// Fades guiColor alpha at 5 per second, about 0.2 s for a full fade. player.guiStat turns on
	/// as a fade-in starts and off only after a fade-out ends.
	/// </summary>
	public virtual IEnumerator GUIStat (bool v) {
		if (v)
			player.guiStat = true;
		while (guiColor.a < 1 && v != false) {
			guiColor.a += Time.deltaTime * 5;
			yield return new WaitForEndOfFrame();
		}
		while (guiColor.a > 0 && !v) {
			guiColor.a -= Time.deltaTime * 5;
			yield return new WaitForEndOfFrame();
		}
		player.guiStat = v;
	}
	/// <summary>
	/// Splits seconds into days, hours and minutes and joins the nonzero parts with commas. Seconds
	/// appear only when all three are zero. Example: 90061 gives day 1, hour floor(25.02 - 24) = 1
	/// and minute floor(1501.02 - 60 - 1440) = 1, so all three parts are shown.
	/// </summary>
	public virtual string TextTimer (float v) {
		string s = null;
		var day = Mathf.Floor(v / 60 / 60 / 24);
		var hour = Mathf.Floor(v / 60 / 60 - day * 24);
		var minute = Mathf.Floor(v / 60 - hour * 60 - day * 24 * 60);
		var stat = false;
		if (day > 0) {
			s += day + SpaceCheck() + TextCase(day, Localization.GetArray(27, ";"));
			stat = true;
		}
		if (hour > 0) {
			if (stat)
				s += "," + SpaceCheck();
			s += hour + SpaceCheck() + TextCase(hour, Localization.GetArray(28, ";"));
			stat = true;
		}
		if (minute > 0) {
			if (stat)
				s += "," + SpaceCheck();
			s += minute + SpaceCheck() + TextCase(minute, Localization.GetArray(29, ";"));
			stat = true;
		}
		if (!stat){
			float i = Mathf.Floor(v - minute * 60 - hour * 60 * 60 - day * 24 * 60 * 60);
			s += i + SpaceCheck() + TextCase(i, Localization.GetArray(30, ";"));
		}
		s += ".";
		return s;
	}
	/// <summary>
	/// Reduces n above 14 to its last digit and picks one of three word forms: v[0] for 1, v[1] for
	/// 2 to 4, v[2] otherwise. Examples: 21 gives v[0], 23 gives v[1], 12 gives v[2], and 0 gives
	/// v[2].
	/// </summary>
	public virtual string TextCase (float n, string[] v) {
		var d = 0;
		while (n > 14) {
			d = (int)Mathf.Floor(n / 10);
			n -= d * 10;
		}
		return n == 1 ? v[0] : n > 1 && n < 5 ? v[1] : v[2];
	}
	public virtual string SpaceCheck () {
		// Japanese text is joined without spaces.
		return Localization.use.saveName == "Japanese" ? string.Empty : " ";
	}
	public virtual void ResetGUIColor () {
		guiColor.r = 0;
		guiColor.g = 0;
		guiColor.b = 0;
	}
	/// <summary>
	/// Draws the window background tinted by SetCGUIColor. Taller windows push the title lower:
	/// above height/2.25 the offset is 0.525 guiUnit, above height/2.5 it is 0.2025, otherwise
	/// 0.15.
	/// </summary>
	public virtual void RenderWindow (Vector2 pos, Vector2 size, float a, string t) {
		SetCGUIColor(a);
		GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), guiTex[14]);
		float multiTitle = 0.15f;
		if (size.y > Screen.height / 2.25f)
			multiTitle *= 3.5f;
		else if (size.y > Screen.height / 2.5f)
			multiTitle *= 1.35f;
		GUI.color = Color.white;
		var c = GUI.color;
		c.a = a;
		GUI.color = c;
		if (t != string.Empty)
			GUI.Label(new Rect(pos.x, pos.y + guiUnit * multiTitle, size.x, guiUnit), t, TextStyle);
		// Alpha is restored to 1 so later GUI calls in the same OnGUI pass draw opaque.
		c = GUI.color;
		c.a = 1;
		GUI.color = c;
	}
	/// <summary>
	/// Combines the time-of-day GUI colour with currectColor. In daytime the given alpha is raised
	/// by half, so 0.75 becomes 1.125.
	/// </summary>
	public virtual void SetCGUIColor(float a) {
		GUI.color = times[cTime].guiColor;
		GUI.color *= currectColor;
		if (cTime == 0)
			a *= 1.5f;
		var c = GUI.color;
		c.a = a;
		GUI.color = c;
	}
	/// <summary>
	/// A null argument restores the default buttons.
	/// </summary>
	public virtual void SetOption (ChildEvent[] v) {
		if (v != null)
			helpTextOption = v;
		else
			helpTextOption = defaultOption;
	}
	/// <summary>
	/// With wait 0 the clearing is put off to the end of the frame. With any other value nothing
	/// yields, so StartCoroutine runs the whole body at once and callers can write new helpText
	/// straight after it.
	/// </summary>
	public virtual IEnumerator ResetText (int wait) {
		if (wait == 0) 
			yield return new WaitForEndOfFrame();
		helpText[0] = string.Empty;
		helpText[1] = string.Empty;
		helpTextOption = defaultOption;
		bigOptionButton = false;
		selectName = 0;
		windowSize = 4;
		cTex = null;
		backButton = false;
		// The animated height is reset only when no menu is open, so closing a window over the
		// menu does not replay the menu's opening animation.
		if (!menu) {
			windowY.x = 0;
			windowY.y = 0;
		}
	}
	public virtual void ResetText () {
		StartCoroutine(ResetText(0));
	}
	public virtual void SetEventOption (int winSize, bool bButton) {
		windowSize = winSize;
		backButton = bButton;
	}
	public virtual void SetTex (Texture v) {
		cTex = v;
	}
	public virtual void GUICurrent (Vector3 v, Vector2 s) {
		// The screen point keeps the camera's bottom-origin y, and s is added to both axes.
		Vector2 pos = Camera.main.WorldToScreenPoint(v);
		cCurrect = new Vector2(pos.x + s.x, pos.y + s.y);
	}
    /// <summary>
    /// An aboutNum of 0 keeps the previous about text instead of clearing it.
    /// </summary>
    public virtual void SetAction (Action v) {
		if (v != null) {
			cActionName = Localization.GetText(v.nameNum);
			if (v.aboutNum != 0)
				cActionAbout = Localization.GetText(v.aboutNum);
		}
		else {
			cActionName = string.Empty;
			cActionAbout = string.Empty;
		}
	}
	public virtual void SetAction (int v1, int v2) {
		cActionName = Localization.GetText(v1);
		cActionAbout = Localization.GetText(v2);
	}
	public virtual void SetAction (string v1, string v2) {
		cActionName = v1;
		cActionAbout = v2;
	}
	/// <summary>
	/// Adds v to the shared pending amount and drains it into data.money one step per frame. Above
	/// 1000 a step takes 255 and then, still above 50, another 25; above 50 it takes 25, otherwise
	/// 1. The sign c makes negative amounts pay out. Example: Purchase(-75) credits 25 in the first
	/// frame, then 1 per frame for 50 frames.
	/// </summary>
	public virtual IEnumerator Purchase (int v) {
		cPurchase += v;
		var c = 1;
        if (v < 0) c = -1;
		while (c * cPurchase > 0) {
			if (c * cPurchase > 1000) {
				data.money -= 255 * c;
				cPurchase -= 255 * c;
				}
			if (c * cPurchase > 50) {
				data.money -= 25 * c;
				cPurchase -= 25 * c;
				}
			else {
				data.money -= 1 * c;
				cPurchase -= 1 * c;
				}
			yield return new WaitForEndOfFrame();
		}
	}
	/// <summary>
	/// ResetText(1) finishes before the error text is written, so the new text stays.
	/// </summary>
	public virtual void Error (string v) {
		StartCoroutine(ResetText(1));
		helpText[0] = Localization.GetText(65);
		helpText[1] = v;
	}
	/// <summary>
	/// With no order pending it offers food n for ordering. Otherwise it reports the time left or
	/// that the food is ready.
	/// </summary>
	public virtual void EatOrder (int n) {
		if (!data.eat.order)
			EatEvent(n, 129);
		else {
			StartCoroutine(ResetText(1));
			helpText[0] = Localization.GetText(67);
			if (data.eat.timer > 0)
				helpText[1] = Localization.GetText(68) + "\n" + Localization.GetText(111) + SpaceCheck() + TextTimer((float)data.eat.timer);
			else
				helpText[1] = string.Format(Localization.GetText(69), Localization.GetText(97));
		}
	}
	/// <summary>
	/// Food not yet at home is ordered. Food at home can be eaten only while the player's cAction
	/// is 2.
	/// </summary>
	public virtual void EatSelect(int v) {
		if (!data.eat.stat)
			EatOrder(v);
		else if (player.cAction == 2)
			EatEvent(data.cEat, 82);
	}
	public virtual void EatEvent (int v, int tNum) {
		StartCoroutine(ResetText(1));
		var s = Localization.GetText(shopComputer.co.actions[2].actions[v].nameNum);
		// When offering to eat, only the first word of the food name is kept as the title.
		if (tNum == 82)
			s = s.Split(' ')[0];
		actionEvents[0].@event.name = s;
		actionEvents[0].@event.text = Localization.GetText(shopComputer.co.actions[2].actions[v].aboutNum) + "\n" + Localization.GetText(tNum) + "?";
		// The confirm answer carries the food index in messageNum.
		actionEvents[0].@event.answer[0].messageNum = v;
		EventStart(0);
		// Set after EventStart so the window opened by the event keeps its back button.
		backButton = true;
	}
	public virtual void EatFalse() {
		eatObj[data.cEat].SetActive(false);
		eatBag.SetActive(false);
		data.eat.stat = false;
	}
	/// <summary>
	/// Food at home is eaten. Otherwise it is ordered if affordable, with a 600 s timer and a
	/// gradual charge, and event 10 opens if not.
	/// </summary>
	public virtual void EatYes (int v) {
		if (data.eat.stat) {
			ResetText();
			player.eatSprite.sprite = eatObj[data.cEat].GetComponent<SpriteRenderer>().sprite;
			EatFalse();
			StartCoroutine(player.Eat());
		}
		else if (data.money >= eatPrices[v]) {
			data.eat.order = true;
			data.eat.timer = 600;
			data.cEat = v;
			StartCoroutine(Purchase(eatPrices[v]));
			EatOrder(0);
		}
		else
			EventStart(10);
	}
	public virtual IEnumerator UseSpice () {
		player.eatSprite.sprite = player.spice;
		EatFalse();
		// cEat becomes the count of food actions, one past the last food index.
		data.cEat = shopComputer.co.actions[2].actions.Length;
		StartCoroutine(player.Eat());
		// The effects arrive 5 seconds after the eating animation starts.
		yield return new WaitForSeconds(5);
		helpText[0] = Localization.GetText(70);
		helpText[1] =	 string.Format(Localization.GetText(71), "\n");
		data.events[6] = 1;
		player.PlusStateFromCurrent(-50, 2);
		StartCoroutine(EventsCont.use.CloseDoor(6));
	}
	/// <summary>
	/// Delivers every order whose timer reached 0. A shop 0 item becomes the held pillow, a shop 1
	/// item opens poster placement, and a shop 2 item sets cUse to 1. Then it runs any door event,
	/// pays out an expired loan, and after one second leaves ready food as a bag.
	/// </summary>
	public virtual IEnumerator DoorOpen () {
		for (var s = 0; s < data.shop.Length; s++)
			for (var i = 0; i < data.shop[s].items.Length; i++)
				if (data.shop[s].items[i].order && data.shop[s].items[i].timer <= 0) {
					if (s == 0) {
						// pillowTex is indexed by item, and data.pillow stores the item index plus
						// one.
						data.pillow = i + 1;
						pillowArm.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex[i]);
						pillowArm.SetActive(true);
						player.arm[0].SetActive(false);
						player.arm[1].SetActive(false);
						}
					else if (s == 1)
						Posters(i, true);
					else if (s == 2)
						data.shop[2].cUse = 1;
					data.shop[s].items[i].stat = true;
					data.shop[s].items[i].order = false;
					data.shop[s].items[i].timer = 0;
					cOrder = new Item();
				}
		if (data.doorEvent > 0) {
			// doorEvent is 1-based into EventsCont events. It is cleared one frame after the event
			// starts.
			EventsCont.use.events[data.doorEvent - 1].Start();
			yield return new WaitForEndOfFrame();
			data.doorEvent = 0;
		}
		if (data.loan.num != 0 && loanEnd) {
			// loanEnd set with num still nonzero means the loan expired and was not lost. Its win
			// amount is credited, and the state is cleared.
			StartCoroutine(Purchase(-EventsCont.use.loans[data.loan.num - 1].win));
			data.loan.num = 0;
			loanEnd = false;
		}
		if (data.eat.order && data.eat.timer <= 0) {
			yield return new WaitForSeconds(1);
			eatBag.SetActive(true);
			data.eat.order = false;
			data.eat.stat = true;
		}
	}
	public virtual void DoorKnockText() {
		helpText[0] = Localization.GetText(72);
		helpText[1] = Localization.GetText(73) + SpaceCheck() + Localization.GetText(26);
	}
	/// <summary>
	/// Before expiry it shows the time left. On the first expired call, a roll from Random.Range(0,
	/// 100), which is 0 to 99, above the loan's coof loses it. Example: coof 70 loses on 71 to 99,
	/// 29 chances in 100. A kept loan waits at the door.
	/// </summary>
	public virtual void Loan () {
		helpText[0] = Localization.GetText(74);
		if (data.loan.timer > 0)
			helpText[1] = string.Format(Localization.GetText(75), TextTimer(data.loan.timer) + "\n");
		else {
			if (!loanEnd) {
				loanEnd = true;
				data.loan.timer = 0;
				if (UnityEngine.Random.Range(0, 100) > EventsCont.use.loans[data.loan.num - 1].coof) {
					helpText[1] = Localization.GetText(76);
					if (data.loan.num == 1)
						helpText[1] += "\n" + Localization.GetText(77);
					else
						helpText[1] += "\n" + Localization.GetText(78);
					data.loan.num = 0;
					loanEnd = false;
				}
			}
			if (data.loan.num != 0)
				helpText[1] = Localization.GetText(79) + "\n" + string.Format(Localization.GetText(69), string.Empty);
			// Recorded on every expired call, whether the loan was kept or lost.
			data.lastEventDay = TimeCont.use.time[1];
		}
	}
	public virtual void OnGUI () {
		GUI.skin = skinTr;
		// Default label of the top-right button, replaced further down when a window or the menu
		// is open.
		string menuButtonText = Localization.GetText(80);
		// Top-centre panel for the current action. Tapping it shows the action's description, and
		// while cAction2 is 1 with no speed boost it adds the speed buttons.
		if (cActionName != string.Empty) {
			RenderWindow(new Vector2(Screen.width/2 - guiUnit,
				-guiUnit * 1.4f), new Vector2(guiUnit * 2, guiUnit * 2), 0.75f, string.Empty);
			if (!blockButton && GUI.Button(new Rect(Screen.width/2 - guiUnit * 0.9f, 
				0, 
				guiUnit * 0.5f, guiUnit * 0.5f), string.Empty)) {
				StartCoroutine(ResetText(1));
				helpText[0] = cActionName;
				helpText[1] = cActionAbout;
				if (player.cAction2 == 1 && data.speedTime <= 0)
					CreateSpeedButtons();
			}
			GUI.DrawTexture( new Rect(Screen.width/2 - guiUnit, -guiUnit * 0.1f, 
				guiUnit * 0.7f, guiUnit * 0.7f), guiTex[6]
			);
			GUI.Label(new Rect(Screen.width/2 - guiUnit * 0.85f, 
				guiUnit * 0.125f, 
				guiUnit * 2, guiUnit), cActionName, TextStyle);
			if (player.cAction2 == 1)
				DoubleButton(new Vector2(Screen.width/2 + guiUnit * 0.45f, guiUnit * 0.05f));
		}
		// Money panel in the top-left corner, shown only with a positive balance. Tapping it opens
		// event 5.
		if (data.money > 0) {
			RenderWindow(new Vector2(-guiUnit * 0.9f,
			-guiUnit * 1.4f), new Vector2(guiUnit * 2, guiUnit * 2), 0.75f, string.Empty);
			var cR = new Rect(0, 0, guiUnit, guiUnit * 0.55f);
			if (!blockButton){
				GUI.skin = skinTr;
				if (GUI.Button(cR, string.Empty))
					EventStart(5);
			}
			GUI.DrawTexture(cR, guiTex[15]);
			GUI.skin = skin;
			GUI.Label(new Rect(0, 
				guiUnit * 0.14f, 
				guiUnit * 0.9f, guiUnit), data.money + " ₽");
		}
		GUI.skin = skin;
		// Poster placement uses three bottom buttons in thirds of the width: confirm once a slot
		// is picked, remove, and cancel. Cancel exits without saving, so PosterReset restores the
		// saved layout.
		if (cPoster != -1) {
			RenderWindow(new Vector2(Screen.width/2 - guiUnit, -guiUnit * 1.4f), new Vector2(guiUnit * 2, guiUnit * 2), 0.75f, string.Empty);
			GUI.Label(new Rect(Screen.width/2 - guiUnit, guiUnit * 0.125f, guiUnit * 2, guiUnit), Localization.GetText(174), TextStyle);
			if (cPosterPlace != -1 && GUI.Button(new Rect(0, Screen.height - guiUnit/2, Screen.width/3 , guiUnit/2), Localization.GetText(3)))
				Posters(-1, true);
			// The image is taken off its old slot, and a different picked slot falls back to its
			// saved image. The result is then saved and the textures reloaded.
			if (oldPosterPlace != -1 && GUI.Button(new Rect(Screen.width/3, Screen.height - guiUnit/2, Screen.width/3 , guiUnit/2), Localization.GetText(61))) {
				posters[oldPosterPlace].imageNum = -1;
				if (oldPosterPlace != cPosterPlace)
					posters[cPosterPlace].imageNum = data.posters[cPosterPlace] - 1;
				posters[oldPosterPlace].SetTexture(null);
				Posters(-1, true);
				PosterReset();
			}
			if (GUI.Button(new Rect(Screen.width/3*2, Screen.height - guiUnit/2, Screen.width/3 , guiUnit/2), Localization.GetText(81)))
				Posters(-1, false);
		}
		// The title is drawn at once, but body and buttons wait until the height animation ends.
		if (helpText[0] != string.Empty) {
			var myCeiling = RenderCenterWindow(windowSize, helpText[0]);
			if (windowY.x == windowY.y) {
				GUI.Label(new Rect(Screen.width/2 - guiUnit * 1.5f, myCeiling, guiUnit * 3, Screen.height), helpText[1], TextStyle);
				var howWidth = 0f;
				var pos = new Vector2();
				// Top of the optional picture: screen centre plus a quarter unit per window row,
				// minus half a unit per button and 1.7 units.
				var ay = Screen.height/2 + windowSize * guiUnit * 0.25f - ((helpTextOption.Length * 0.5f) + 1.7f) * guiUnit;
				// Big buttons are stacked, each 3.5 units wide. Otherwise several buttons share
				// 3.5 units side by side, and a single button is 2 units wide.
				if (bigOptionButton) {
					howWidth = 3.5f;
					if (helpTextOption.Length < 3)
						ay -= helpTextOption.Length * 0.25f * guiUnit;
				}
				else if (helpTextOption.Length > 1)
					howWidth = 3.5f / helpTextOption.Length;
				else
					howWidth = 2;
				if (cTex != null)
					GUI.DrawTexture(new Rect(Screen.width/2 - guiUnit, ay, guiUnit * 2, guiUnit * 2), cTex);
				for (var i = 0; i < helpTextOption.Length; i++) {
					// Side-by-side buttons start one width left of centre and step one width
					// right. Example: two buttons of 1.75 units sit at centre-1.75 and centre.
					if (i == 0 || bigOptionButton)
						if (helpTextOption.Length == 1 || bigOptionButton)
							pos.x = Screen.width/2 - guiUnit * howWidth * 0.5f;
						else
							pos.x = Screen.width/2 - guiUnit * howWidth;
					else
						pos.x = Screen.width/2 - guiUnit * howWidth + guiUnit * howWidth * i;
					// The button row mirrors the content top about the screen middle, giving
					// height minus myCeiling. Example: height 1080, guiUnit 135, 4 rows: myCeiling
					// is 405, so buttons sit at y 675.
					pos.y = -(myCeiling - Screen.height/2) + Screen.height/2;
					// Stacked buttons climb half a unit each, so the last one stays at the base
					// line.
					if (bigOptionButton)
						pos.y += (i - helpTextOption.Length + 1) * guiUnit * 0.5f;
					if (helpTextOption[i].nameNum != 0)
						helpTextOption[i].name = Localization.GetText(helpTextOption[i].nameNum);
					if (helpTextOption[i].font != null)
						GUI.skin.font = helpTextOption[i].font;
					if (GUI.Button(new Rect(pos.x, pos.y, 
						guiUnit * howWidth, guiUnit*0.5f), helpTextOption[i].name)) {
							EventsCont.use.ChildEventStart(helpTextOption[i]);
					}
					// The length and null checks are repeated because a click handler can replace
					// helpTextOption during the loop.
					if (helpTextOption != null && i < helpTextOption.Length && helpTextOption[i].font != null)
						ResetFont();
				}
				if (selectName > 0) {
					skin.textField.fontSize = (int)(23 * fontCoof * guiUnit/100);
					if (selectName == 1)
						data.name = GUI.TextField(new Rect(Screen.width/2 - guiUnit * 1.5f, Screen.height/2, guiUnit * 3, guiUnit * 0.4f), data.name);
					else if (selectName == 2)
						data.catName = GUI.TextField(new Rect(Screen.width/2 - guiUnit * 1.5f, Screen.height/2, guiUnit * 3, guiUnit * 0.4f), data.catName);
				}
				// Tutorial step 1 shows the player's state icons in a row under the text.
				if (tutorialNum == 1) {
					for (var i = 0; i < player.states.Length; i++)
						GUI.DrawTexture(
						new Rect(Screen.width/2 - guiUnit * 0.6f + i * guiUnit * 0.4f, Screen.height/2 + guiUnit * 0.15f, guiUnit * 0.4f, guiUnit * 0.4f),
						player.states[i].tex);	
				}
			}
		}
		else if (!menu) {
			if (!shop) {
				// In the dark at night, bottom buttons toggle night vision and click the lamp.
				if (cTime == 1 && !data.lamp && cPoster == -1 && sleepStat) {
					if (GUI.Button(new Rect(0, Screen.height - guiUnit/2, guiUnit * 2.2f , guiUnit/2), Localization.GetText(175)))
						nvStat = !nvStat;
					if (GUI.Button(new Rect(Screen.width - guiUnit * 2, Screen.height - guiUnit/2, guiUnit * 2, guiUnit/2), Localization.GetText(176)))
						lTurn.gameObject.SendMessage("Click", Vector3.zero);
				}
				// Door status icons stack 0.4 units apart for a knock, food, the soonest order and
				// a loan. Icons still waiting are grey, and ready ones are clamped inside the
				// right screen edge.
				if (data.eat.order || cOrder.order || data.doorEvent != 0 || data.loan.num != 0) {
					var pos = new Vector2();
					GUICurrent (door.transform.position, new Vector2(-guiUnit * 0.2f, 2.5f * guiUnit));
					var nx = GUI.color;
					pos.x = cCurrect.x;
					if (data.doorEvent != 0) {
						pos.x = cCurrect.x;
						if (pos.x > Screen.width - guiUnit * 0.45f)
							pos.x = Screen.width - guiUnit * 0.45f;
						if (pos.x < Screen.width && GUI.Button(new Rect(pos.x - knockPingPong * guiUnit, 
						cCurrect.y, guiUnit * 0.35f, guiUnit * 0.35f), guiTex[9]))
							DoorKnockText();
						pos.y += guiUnit * 0.4f;
					}
					if (data.eat.order) {
						pos.x = cCurrect.x;
						if (data.eat.timer > 0)
							GUI.color = Color.gray;
						else if (pos.x > Screen.width - guiUnit * 0.45f)
							pos.x = Screen.width - guiUnit * 0.45f;
						if (pos.x < Screen.width && GUI.Button(new Rect(pos.x, 
						cCurrect.y + pos.y, guiUnit * 0.35f, guiUnit * 0.35f), player.states[0].tex))
							EatOrder(0);
						GUI.color = nx;
						pos.y += guiUnit * 0.4f;
					}
					if (cOrder.order) {
						pos.x = cCurrect.x;
						if (cOrder.timer > 0)
							GUI.color = Color.gray;
						else if (pos.x > Screen.width - guiUnit * 0.45f)
							pos.x = Screen.width - guiUnit * 0.45f;
						if (pos.x < Screen.width && GUI.Button(new Rect(pos.x, 
						cCurrect.y + pos.y, guiUnit * 0.35f, guiUnit * 0.35f), guiTex[7]))
							COrderInfo();
						pos.y += guiUnit * 0.4f;
					}
					if (data.loan.num != 0) {
						pos.x = cCurrect.x;
						if (data.loan.timer > 0)
							GUI.color = Color.gray;
						else if (pos.x > Screen.width - guiUnit * 0.45f)
							pos.x = Screen.width - guiUnit * 0.45f;
						if (pos.x < Screen.width && GUI.Button(new Rect(pos.x, 
						cCurrect.y + pos.y, guiUnit * 0.35f, guiUnit * 0.35f), guiTex[10]))
							Loan();
						}
					player.GUICurrent();
					}
					GUI.color = Color.white;
				}
			}
		else {
			// submenu and submenu2 pick which level of the menu tree is drawn.
			if (submenu == -1)
				MenuRenderer (menuButtons, menuButtonText);
			else if (submenu2 == -1)
				MenuRenderer (menuButtons[submenu].submenu, menuButtons[submenu].name);
			else
				MenuRenderer (menuButtons[submenu].submenu[submenu2].submenu, menuButtons[submenu].submenu[submenu2].name);
		}
		if (helpText[0] != string.Empty || menu)
			menuButtonText = Localization.GetText(81);
		// Back panel in the top-right corner. When a window is fully open with the menu or
		// backButton set, an extra back arrow is drawn beside the window's top.
		if (backStat) {
			RenderWindow(new Vector2(Screen.width - guiUnit * 1.1f, 
			-guiUnit * 1.4f), new Vector2(guiUnit * 2, guiUnit * 2), 0.75f, string.Empty);
			if (menu || backButton)
					if (helpText[0] != string.Empty && windowY.x == windowY.y)
					BackButton(GetWindowSize(windowSize).x);
			if (GUI.Button(new Rect(Screen.width - guiUnit * 1.025f, 
				guiUnit * 0.025f, 
				guiUnit, guiUnit/2), menuButtonText))
					Back();
		}
	}
	public virtual void BackButton (float y) {
		if (GUI.Button(new Rect(Screen.width/2 - guiUnit * 1.75f, 
			y - guiUnit * 0.7f, 
			guiUnit * 0.5f, guiUnit * 0.5f), guiTex[1]))
				Back();	
	}
	/// <summary>
	/// Shows the soonest order's status. With more than 12 hours left and at least one nootrop, it
	/// offers a button that calls NootropSkipDay, with the default button second.
	/// </summary>
	public virtual void COrderInfo () {
		helpText[0] = Localization.GetText(84);
		if (cOrder.timer > 0) {
			helpText[1] = string.Format(Localization.GetText(96), TextTimer((float)cOrder.timer) + "\n");
			if (cOrder.timer > 12 * 60 * 60 && data.nootrop > 0) {
				windowSize = 5;
				bigOptionButton = true;
				helpTextOption = new ChildEvent[2];
				helpTextOption[1] = defaultOption[0];
				helpTextOption[0] = CreateButton(UseNootropText("1/" + Localization.GetArray(27, ";")[0]), 0, "NootropSkipDay", 0);
			}
		}
		else
			helpText[1] = string.Format(Localization.GetText(69), Localization.GetText(98));
	}
	/// <summary>
	/// Two buttons open events 3 and 4, with the default button last; their labels come from text
	/// numbers 180 and 181.
	/// </summary>
	public virtual void CreateSpeedButtons() {
		windowSize = 6;
		bigOptionButton = true;
		helpTextOption = new ChildEvent[3];
		helpTextOption[2] = defaultOption[0];
		helpTextOption[0] = CreateButton(string.Empty, 180, "EventStart", 3);
		helpTextOption[1] = CreateButton(string.Empty, 181, "EventStart", 4);
		backButton = true;
	}
	/// <summary>
	/// OnGUI replaces name with localized text whenever nameNum is nonzero, so pass one or the
	/// other. message and messageNum are what ChildEventStart receives on click.
	/// </summary>
	public virtual ChildEvent CreateButton (string n, int nNum, string m, int mNum) {
		var o = new ChildEvent();
		o.name = n;
		o.nameNum = nNum;
		o.message = m;
		o.messageNum = mNum;
		o.answer = string.Empty;
		return o;
	}
	/// <summary>
	/// Speed indicator labelled X1, or X2 in orange while a boost runs. Tapping it shows the time
	/// left or opens event 3. The button is drawn, and consumes the tap, even when blockButton is
	/// set.
	/// </summary>
	public virtual void DoubleButton(Vector2 v) {
		GUI.skin = skinTr;
		skinTr.button.fontSize = skin.button.fontSize;
		var text = "X1";
		var r = new Rect(v.x, v.y, guiUnit * 0.4f, guiUnit * 0.4f);
		SetCGUIColor(GUI.color.a);
		GUI.DrawTexture(r, guiTex[16]);
		if (data.speedTime > 0){
			GUI.color = new Color(1f, 0.72f, 0f, GUI.color.a);
			text = "X2";
			}
		else if (cTime == 0)
			GUI.color = Color.white * 0.9f;
		if (GUI.Button(r, text) && !blockButton)
			if (data.speedTime > 0)
				SpeedInfo(178);
			else
				EventStart(3);
		GUI.color = Color.white;
		GUI.skin = skin;
	}
	/// <summary>
	/// Closes in order: an open window, then the inner submenu, then the outer one, and last
	/// toggles the whole menu.
	/// </summary>
	public virtual void Back () {
		if (helpText[0] != string.Empty)
			ResetText();
		else if (submenu >= 0)
			if (submenu2 >= 0)
				submenu2 = -1;
			else
				submenu = -1;
		else {
			menu = !menu;
			windowY.x = 0;
			windowY.y = 0;
		}
	}
	/// <summary>
	/// Only visible entries count toward the window height. Rows are 0.6 units apart. An entry with
	/// about text gets a "?" button and a 3-unit main button; entries without it get 3.5 units.
	/// </summary>
	public virtual void MenuRenderer (Action[] v, string title) {
		var i = 0;
		var c = v.Length;
		for (i = 0; i < v.Length; i++)
			if (v[i].hide)
				c--;
		var myCeiling = RenderCenterWindow(c, title);
		if (windowY.x == windowY.y) {
			BackButton(myCeiling);
			var buttonWidth = 0f;
			var k = 0;
			for (i = 0; i < v.Length; i++)
				if (!v[i].hide) {
					buttonWidth = guiUnit * 3;
					if (v[i].font != null)
						GUI.skin.font = v[i].font;
					if (v[i].hide)
						GUI.skin.button.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
					else
						GUI.skin.button.normal.textColor = v[i].textColor * currectColor;
					if (v[i].aboutNum != 0) {
						if (GUI.Button(new Rect(Screen.width/2 + guiUnit * 1.25f, myCeiling + guiUnit * 0.6f * k, 
							guiUnit * 0.5f, guiUnit * 0.5f), "?")) {
								helpText[0] = Localization.GetText(v[i].nameNum);
								helpText[1] = Localization.GetText(v[i].aboutNum);
							}
						}
					else
						buttonWidth += guiUnit * 0.5f;
					if (v[i].nameNum != 0)
						v[i].name = Localization.GetText(v[i].nameNum);
					if (GUI.Button(new Rect(Screen.width/2 - guiUnit * 1.75f, myCeiling + guiUnit * 0.6f * k, 
						buttonWidth, guiUnit * 0.5f), v[i].name)) {
							// The message goes to the entry's controller, which defaults to this
							// object, with messageNum as argument.
							if (v[i].message != string.Empty){
								if (v[i].controller == null)
									v[i].controller = this.gameObject;
								v[i].controller.SendMessage(v[i].message, v[i].messageNum);
								}
							// i counts hidden entries too, so the stored submenu index matches the
							// position in the full array.
							if (v[i].nextSelect != 0)
								if (submenu == -1)
									submenu = i;
								else
									submenu2 = i;
							if (v[i].eventsNum != 0)
								EventStart(v[i].eventsNum);
							}
							if (v[i].font != null)
								ResetFont();
							GUI.skin.button.normal.textColor = currectColor;
					k += 1;
						}
					}
		}
	/// <summary>
	/// Sets the target height to half a unit per row plus 2 units, draws the window at the current
	/// animated height, and returns the content top.
	/// </summary>
	public virtual float RenderCenterWindow (int v, string title) {
		var s = GetWindowSize(v);
		windowY.x = s.y * guiUnit * 0.5f + guiUnit * 2;
		RenderWindow(new Vector2(Screen.width/2 - guiUnit * 2, Screen.height/2 - windowY.y / 2),
		new Vector2(guiUnit * 4, windowY.y), 1, title);
		return s.x;
	}
	/// <summary>
	/// Returns the content top y and the row count, at least 4. Example: 6 rows gives y = height/2
	/// - 1.5 units and a 5-unit window.
	/// </summary>
	public virtual Vector2 GetWindowSize(int v) {
		var k = 4;
		var y = Screen.height/2 - guiUnit;
		if (v > k) {
			k = v;
			y -= (k - 4)/4f*guiUnit;
		}
		return new Vector2(y, k);
	}
	/// <summary>
	/// Turning off TimeCont and the player makes OnApplicationQuit skip saving, since it requires
	/// player.enabled, so the deleted save is not written back during the reload.
	/// </summary>
	public virtual void Reset () {
		PlayerPrefs.DeleteKey("pl");
		PlayerPrefs.DeleteKey("date");
		save = false;
		TimeCont.use.enabled = false;
		player.enabled = false;
		Application.LoadLevel(0);
	}
	public virtual void Stat () {
		helpText[0] = Localization.GetText(90);
		helpText[1] = Localization.GetText(99) + SpaceCheck() + data.name + "\n" + Localization.GetText(100) + SpaceCheck() + TextTimer((float)data.allTime);
	}
	public virtual void OpenSite (int v) {
		if (v == 1)
			Application.OpenURL("http://studio.example");
		else if (v == 2)
			Application.OpenURL("https://vk.com/studio_example");
		else
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.lifesimulator");
	}
	public virtual void SelectName () {
		selectName = 1;
	}
	public virtual void GetCNootrop () {
		actionEvents[4].@event.answer[2].name = Localization.GetText(82) + " ("+ Localization.GetText(184) + SpaceCheck() + data.nootrop + ")";
	}
	/// <summary>
	/// Only with no boost running: one nootrop gives 86400 s, one day, of speed boost and adds 25
	/// to state 1.
	/// </summary>
	public virtual void UseNootrop() {
		StartCoroutine(ResetText(1));
		helpText[0] = Localization.GetText(177);
		if (data.speedTime <= 0) {
			if (data.nootrop > 0) {
				data.nootrop -= 1;
				data.speedTime += 86400;
				StartCoroutine(player.PlusStates(1, 25));
				SpeedInfo(178);
				helpText[1] += "\n" + string.Format(Localization.GetText(192), Localization.GetText(15), "25%");
			}
			else
				helpText[1] = Localization.GetText(185);
		}
		else
			helpText[1] = Localization.GetText(186);
	}
	public virtual void SpeedInfo (int v) {
		StartCoroutine(ResetText(1));
		helpText[0] = Localization.GetText(177);
		helpText[1] = Localization.GetText(v) + "\n" + Localization.GetText(227) + SpaceCheck() + TextTimer(data.speedTime);
	}
	/// <summary>
	/// Fills the death dialog with total play time and offline time, and labels the revive answer
	/// with a cost of 3 nootrops.
	/// </summary>
	public virtual void Dead () {
		actionEvents[8].@event.text =	Localization.GetText(102) + SpaceCheck() + TextTimer((float)data.allTime) + "\n" + Localization.GetText(193) + SpaceCheck() + TextTimer((float)TimeCont.use.diffInSeconds);
		actionEvents[9].@event.answer[2].name = UseNootropText("3");
		EventStart(8);
	}
	public virtual string UseNootropText(string v) {
		return Localization.GetText(82) + SpaceCheck() + Localization.GetText(181) + SpaceCheck() + "(" + v + " - " + Localization.GetText(184) + SpaceCheck() + data.nootrop + ")";
	}
	/// <summary>
	/// Takes one day off the soonest order and one nootrop, then redraws the order info.
	/// </summary>
	public virtual void NootropSkipDay () {
		cOrder.timer -= 86400;
		data.nootrop -= 1;
		StartCoroutine(ResetText(1));
		COrderInfo();
	}
	public virtual void RevilWithNootrop () {
		if (data.nootrop >= 3) {
			data.nootrop -= 3;
			RestartRevil();
		}
	}
	/// <summary>
	/// With revives left or infinite revives, and more than half a second since load, the game
	/// reloads via RestartRevil. When Start later replays Stage 7 here, the branch below sets every
	/// state to 259200, charges half the money and uses one revive. Otherwise event 9 opens.
	/// </summary>
	public virtual void Revil() {
		if (data.infRevive || data.revives > 0)
			if (Time.timeSinceLevelLoad > 0.5f) {
				RestartRevil();
				return;
			}
		if (data.Stage == 7) {
			for (var i = 0; i < data.states.Length; i++)
				data.states[i] = 259200;
			StartCoroutine(Purchase(data.money/2));
			helpText[0] = Localization.GetText(206);
			helpText[1] = Localization.GetText(208);
			if (data.revives > 0) {
				helpText[1] += "\n" + Localization.GetText(209);
				data.revives -= 1;
			}
		}
		else
			EventStart(9);
	}
	/// <summary>
	/// Saves with Stage 7 and reloads, so Start applies the revive through Donate.
	/// </summary>
	public virtual void RestartRevil () {
		data.Stage = 7;
		OnApplicationQuit();
		save = false;
		Application.LoadLevel(0);
		}
	public virtual void EventStart (int v) {
		// The nootropic offer counts the nootropics left on every path that opens it.
		if (v == 4)
			GetCNootrop();
		actionEvents[v].@event.Start();
	}
	public virtual void ChangeDay () {
		if (cTime == 1)
			SetTime(0);
		else
			SetTime(1);
	}
	public virtual void AutoMode () {
		data.autoMode = !data.autoMode;
	}
	/// <summary>
	/// v -1 leaves placement mode. With pSave the slots' images are written to data.posters as
	/// index plus one; without it the saved layout is reloaded. Any other v enters the mode, blocks
	/// HUD buttons and preselects the slot already showing image v.
	/// </summary>
	public virtual void Posters (int v, bool pSave) {
		cPoster = v;
		oldPosterPlace = -1;
		player.DisableAction();
		StartCoroutine(shopComputer.co.GUIStat(false, true));
		StartCoroutine(bedObject.ClickTarget.GUIStat(false, true));
		player.Anim(2, 0);
		StartCoroutine(GUIStat(false));
		blockButton = v != -1;
		for (var i = 0; i < posters.Length; i++) {
			posters[i].Enabled(v != -1);
			if (v != -1) {
				if (v == posters[i].imageNum) {
					posters[i].OnMouseDown();
					oldPosterPlace = i;
					}
				}
			else
				if (pSave) data.posters[i] = posters[i].imageNum + 1;
		}
		if (v == -1 && !pSave)
			PosterReset();
	}
	public virtual void PosterClick (int v) {
		cPosterPlace = v;
		for (var i = 0; i < posters.Length; i++)
			if (i != v)
				posters[i].OtherClick();
	}
	/// <summary>
	/// data.posters is 1-based into shop 1's items, and 0 means an empty slot.
	/// </summary>
	public virtual void PosterReset () {
		for (var i = 0; i < posters.Length; i++)
			if (data.posters[i] != 0) {
				posters[i].SetTexture(shopComputer.item[1].item[data.posters[i] - 1].tex);
				posters[i].imageNum = data.posters[i] - 1;
				}
			else {
				posters[i].SetTexture(null);
				posters[i].imageNum = -1;
				}
	}
	/// <summary>
	/// pillows[0] is the pillow in use. Other owned pillows fill pillows[1] onward in item order,
	/// and the rest are hidden. Example: owned items 0, 2 and 3 with item 2 in use puts item 0 in
	/// slot 1 and item 3 in slot 2.
	/// </summary>
	public virtual void PillowReset () {
		pillows[0].SetActive(data.pillow != 0);
		if (data.pillow != 0)
			PillowTex(data.pillowBack);
		var i = 0;
		for (var k = 0; k < data.shop[0].items.Length; k++)
			if (data.shop[0].items[k].stat && data.pillow - 1 != k) {
				i += 1;
				pillows[i].SetActive(true);
				pillows[i].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex[k]);
			}
		for (var k = i + 1; k < pillows.Length; k++)
			pillows[k].SetActive(false);
	}
	/// <summary>
	/// Turning to the back side needs more than 24 hours on the pillow's timer, and the error shows
	/// the time still needed. Turning back is always allowed.
	/// </summary>
	public virtual void PillowRotate() {
		if (data.pillowBack || data.pillowTimer[data.pillow - 1] > 24 * 60 * 60)
			PillowTex(!data.pillowBack);
		else
			Error(Localization.GetText(104) + SpaceCheck() + TextTimer(24 * 60 * 60 - data.pillowTimer[data.pillow - 1]));
	}
	/// <summary>
	/// The second half of pillowTex holds the back-side textures, so the back of item k is at k
	/// plus half the length.
	/// </summary>
	public virtual void PillowTex (bool v) {
		if (v)
			pillows[0].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex[data.pillow - 1 + pillowTex.Length/2]);
		else
			pillows[0].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex[data.pillow - 1]);
		data.pillowBack = v;
	}
	public virtual void PillowRemove() {
		data.pillow = 0;
		PillowReset();
	}
	public virtual void Cat () {
		if (!data.cat)
			BuyProduct(5);
		else {
			EventStart(11);
			selectName = 2;
		}
	}
	public virtual void BuyProduct (int v) {
		Purchaser.use.BuyProductID(v);
	}
	/// <summary>
	/// With reload the code is stored in Stage, the game saved and the level reloaded so Start
	/// applies it. Codes 1 and 9 skip the reload outside the editor. Without reload: code 1 is an
	/// hour of boost plus money, 9 is money, 2 and 3 are nootrops, 4, 5, 10 and 11 are money, 6 is
	/// the cat, and 7 and 8 are revives.
	/// </summary>
	public virtual void Donate (int v, bool reload) {
		if (reload){
			data.Stage = v;
			OnApplicationQuit ();
			save = false;
			if (!(v == 1 || v == 9) || Application.isEditor)
				Application.LoadLevel(0);
			}
		else {
			if (v == 1) {
				data.speedTime += 3600;
				StartCoroutine(player.PlusStates(0, 1));
				StartCoroutine(player.PlusStates(1, 5));
				StartCoroutine(Purchase(-25));
				SpeedInfo(178);
				helpText[1] += "\n" + string.Format(Localization.GetText(192), Localization.GetText(15), "5%") + "\n" 
					+ string.Format(Localization.GetText(192), Localization.GetText(14), "1%") + "\n"
					+ string.Format(Localization.GetText(203), "25");
			}
			else if (v == 9) {
				helpText[0] = Localization.GetText(106);
				helpText[1] = string.Format(Localization.GetText(203), "10");
				StartCoroutine(Purchase(-10));
				}
			else {
				if (loaded)
					helpText[0] = Localization.GetText(172);
				if (v < 4) {
					if (v == 2)
						data.nootrop += 3;
					else if (v == 3)
						data.nootrop += 10;
					helpText[1] = Localization.GetText(187);
					}
				else if (v < 6 || v == 10 || v == 11) {
					if (v == 4)
						StartCoroutine(Purchase(-15000));
					else if (v == 5)
						StartCoroutine(Purchase(-50000));
					else if (v == 10)
						StartCoroutine(Purchase(-2000));
					else if (v == 11)
						StartCoroutine(Purchase(-5000));
					helpText[1] = Localization.GetText(173);
					}
				else if (v == 6) {
					data.cat = true;
					data.catName = Localization.GetText(183);
					catObject.gameObject.SetActive(data.cat);
					helpText[1] = Localization.GetText(200);
					}
				else if (v < 9) {
					if (v == 8)
						data.infRevive = true;
					Revil();
				}
				Purchaser.use.InitializePurchasing(true);
			}
		}
	}
	public virtual void MoneyCheat () {
		data.money += 500;
	}
	/// <summary>
	/// Moves the day counter back by one before saving and reloading.
	/// </summary>
	public virtual void PlusDayCheat() {
		TimeCont.use.time[1] -= 1;
		OnApplicationQuit ();
		Application.LoadLevel(0);
		}
	public virtual void IgnorePause(bool v) {
		ignorePause = v;
	}
	public virtual void Coffee () {
		if (data.speedTime <= 0)
			ShowAd(1);
		else
			SpeedInfo(186);
	}
	/// <summary>
	/// Donate runs before the ad is shown, so its code is already saved when the ad opens.
	/// </summary>
	public virtual void ShowAd(int v) {
		if (Advertisement.IsReady()) {
			Donate(v, true);
			Advertisement.Show();
		}
		else
			Error("Not initialized.");
	}
	/// <summary>
	/// Steps to the next tutorial event. Only step 0 shows the name field.
	/// </summary>
	public virtual void Tutorial() {
		tutorialNum += 1;
		if (tutorialNum == 0)
			selectName = 1;
		else
			selectName = 0;
		tutorial[tutorialNum].Start();
	}
	public virtual void TutorialEnd() {
		ResetText();
		tutorialNum = -1;
	}
	/// <summary>
	/// The flag stays true only until the end of the current frame.
	/// </summary>
	public virtual IEnumerator ButtonClick() {
		buttonClick = true;
		yield return new WaitForEndOfFrame();
		buttonClick = false;
	}
	public virtual bool GetButtonClick() {
		return buttonClick;
	}
	public virtual void Sound() {
		if (musicSource.isPlaying) {
			musicSource.Pause();
			PlayerPrefs.SetInt("sound", 0);
		}
		else {
			musicSource.Play();
			PlayerPrefs.SetInt("sound", 1);
		}
	}
	/// <summary>
	/// Rebuilds the language submenu from the assets in the Resources "Language" folder. Each entry
	/// sends SetLanguage with its own index.
	/// </summary>
	public virtual void GetLanguages() {
		var l = Resources.LoadAll("Language", typeof(UnityEngine.Object));
		menuButtons[0].submenu[2].submenu = new Action[l.Length];
		for (var i = 0; i < l.Length; i++) {
			menuButtons[0].submenu[2].submenu[i] = new Action();
			menuButtons[0].submenu[2].submenu[i].name = l[i].name;
			menuButtons[0].submenu[2].submenu[i].message = "SetLanguage";
			menuButtons[0].submenu[2].submenu[i].messageNum = i;
			if (l[i].name == "Русский")
				menuButtons[0].submenu[2].submenu[i].font = fonts[0];
		}
	}
	public virtual void SetLanguage (int v) {
		PlayerPrefs.SetString("lang", menuButtons[0].submenu[2].submenu[v].name);
		Localization.use.ResetPath();
		OnApplicationQuit ();
		Application.LoadLevel(0);
	}
	public virtual void About () {
		// {0} is passed through as literal text for a later Format, and {1} becomes the app
		// version.
		actionEvents[1].@event.text = string.Format(actionEvents[1].@event.text, "{0}", Application.version);
	}
	public virtual void OnDisable() {
		OnApplicationQuit();
	}
	/// <summary>
	/// Pausing saves and clears cSave so a later quit saves again. Resuming after the first frame
	/// reloads the scene unless ignorePause is set.
	/// </summary>
	public virtual void OnApplicationPause(bool v) {
		if (v) {
			OnApplicationQuit ();
			cSave = false;
		}
		else if (Time.timeSinceLevelLoad > Time.deltaTime && !ignorePause)
			Application.LoadLevel(Application.loadedLevelName);
	}
	public virtual void Kill() {
		player.states[0].current = 0;
		OnApplicationQuit();
		Application.LoadLevel(0);
	}
	/// <summary>
	/// Saves at most once until cSave is cleared, and only with an enabled player more than half a
	/// second after load.
	/// </summary>
	public virtual void OnApplicationQuit () {
		if (!cSave && player != null && player.enabled && Time.timeSinceLevelLoad > 0.5f) {
			var t = default(int);
			for (t = 0;t < player.states.Length;t++)
				data.states[t] = System.Convert.ToSingle(player.states[t].current);
			// Money still pending in Purchase is applied in full so the save holds the final
			// balance.
			if (cPurchase != 0) {
				data.money -= cPurchase;
				cPurchase = 0;
			}
			// In auto mode an idle player is saved as action 3 when state 1 is below state 2 or a
			// pillow is in use, and as action 2 otherwise.
			if (player.cAction2 == 0 && data.autoMode)
				if (player.states[1].current < player.states[2].current || data.pillow != 0)
					player.cAction2 = 3;
				else
					player.cAction2 = 2;
			data.action = player.cAction2;
			PlayerPrefs.SetString("pl", JsonUtility.ToJson(data));
			var s = default(string);
			// Four characters per product: the product's save value, then three random digits from
			// 0 to the product count minus one.
			for (t = 0; t < Purchaser.use.products.Length * 4; t++)
				if (t % 4 == 0 || t == 0)
					s += Purchaser.use.products[t/4].save;
				else
					s += UnityEngine.Random.Range(0, Purchaser.use.products.Length);
			PlayerPrefs.SetString("assembly-info", s);
			print(s);
			TimeCont.use.SaveDate();
			if (push) Push(2);
			cSave = true;
		}
	}
	public virtual void ActivePush () {
		push = !push;
		if (push) {
			Push(1);
			PlayerPrefs.SetInt("push", 1);
		}
		else
			PlayerPrefs.SetInt("push", 0);
	}
	/// <summary>
	/// 1 does nothing, 2 schedules notifications from the current state, 3 cancels all of them, and
	/// 4 schedules a test in 5 seconds.
	/// </summary>
	public virtual void Push(int v) {
		if (v == 1)
			return;
		// ne ends as the shortest time for any state with a positive drain rate to reach zero, given
		// as current / rate. Example: current 7200 and coof 1 gives 7200 seconds.
		if (v == 2) {
			var n = 0f;
			var ne = 0f;
			var i = 0;
			for (i = 0; i < player.states.Length; i++) {
				var rate = player.Rate(i);
				if (rate > 0) {
					n = System.Convert.ToSingle(player.states[i].current/rate);
					if (n < ne || ne == 0)
						ne = n;
				}
				else {
					// States that do not drain get a notice when they reach their limit. Example:
					// limit 100, current 40 and coof -0.5 give 60 / 0.5 = 120 s.
					n = (float)((player.states[i].GetLimit() - player.states[i].current)/-player.states[i].coof);
					if (n > 0)
						SetPush((int)n, Localization.GetText(player.states[i].nameNum) + ": " + Localization.GetText(25));
				}
			}
			// Warnings go out one hour and 15 minutes before ne when there is time for them, and a
			// final notice at ne.
			if (ne > 60 * 60)
				SetPush((int)(ne - 60 * 60), string.Format(Localization.GetText(218), TextTimer(60 * 60)));
			if (ne > 15 * 60)
				SetPush((int)(ne - 15 * 60), string.Format(Localization.GetText(218), TextTimer(15 * 60)));
			SetPush((int)ne, Localization.GetText(101));
			// Food, orders and the boost end only get a notice when they finish before ne.
			if (data.eat.order && data.eat.timer > 0 && data.eat.timer < ne)
				SetPush((int)data.eat.timer, string.Format(Localization.GetText(108), Localization.GetText(shopComputer.co.actions[2].actions[data.cEat].nameNum).Split(' ')[0]));
			for (i = 0; i < data.shop.Length; i++)
				for (var p = 0; p < data.shop[i].items.Length; p++)
					if (data.shop[i].items[p].order && data.shop[i].items[p].timer > 0 && data.shop[i].items[p].timer < ne)
						SetPush((int)data.shop[i].items[p].timer, string.Format(Localization.GetText(108), Localization.GetText(shopComputer.item[i].item[p].nameNum)));
			if (data.speedTime > 0)
				SetPush((int)data.speedTime, Localization.GetText(225));
		}
		else if (v == 3)
			NotificationManager.CancelAll ();
		else if (v == 4)
			SetPush(5, "Test");
	}
	/// <summary>
	/// Converts seconds to a TimeSpan delay for an app-icon notification and logs it.
	/// </summary>
	public virtual void SetPush (int s, string t) {
		var tim = System.TimeSpan.FromSeconds(s);
		NotificationManager.SendWithAppIcon(tim, "Your Life", t, 
			new Color (0, 0.6f, 1), NotificationIcon.Message);
		print("Push: " + t + "\nTime: " + s);
	}
	public virtual void Quit () {
		Application.Quit();
	}
}
