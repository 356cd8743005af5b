// The room, as the game's scene holds it: every object, component, tag and field value that the
// scripts read (shared/ROOM.md), created in the order that the execution order needs. Art is blank:
// textures, sprites, clips and fonts are named placeholders. Text numbers are lines of the language files.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Room
{
	/// <summary>
	/// 259200 is 3 × 86400; each player state below starts at three quarters of it, 194400.
	/// </summary>
	const float Full = 259200;

	/// <summary>
	/// Sets the parent before the position, and position is in world space, so every coordinate
	/// passed here is a world coordinate, not an offset from the parent; a null parent leaves a
	/// root object.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>An object with a collider, so that taps reach its OnMouseDown.</summary>
	static GameObject Tappable(string name, Transform parent, float x, float y, float z)
	{
		var g = Obj(name, parent, x, y, z);
		g.AddComponent<Collider>();
		return g;
	}

	/// <summary>A tappable object tagged Click, for a ClickObject: the tap's ray sends it "Click".</summary>
	static GameObject Clickable(string name, Transform parent, float x, float y, float z)
	{
		var g = Tappable(name, parent, x, y, z);
		g.tag = "Click";
		return g;
	}

	/// <summary>A ClickObject without a menu: a tap walks the player to target, and on arrival its object answers.</summary>
	static ClickObject WalkTo(GameObject g, Cont cont, Vector3 target)
	{
		var co = g.AddComponent<ClickObject>();
		co.objName = "";
		co.customTarget = target;
		co.Controller = cont;
		co.actions = new MainActions[0];
		return co;
	}

	static Material Mat(string name) => new Material(name);
	static AnimationClip[] Clips(params string[] names) => names.Select(n => new AnimationClip(n)).ToArray();

	/// <summary>
	/// Every action gets a blank name and about text and is told apart by nameNum; messageNum
	/// defaults to -1 and controller to null. The ObjectAction check gives those subtypes an empty
	/// messageHimself, which callers overwrite for the lamp and cat entries.
	/// </summary>
	static T Act<T>(int nameNum, string message = "", GameObject controller = null, int messageNum = -1) where T : Action, new()
	{
		var a = new T { name = "", nameNum = nameNum, about = "", message = message, controller = controller, messageNum = messageNum };
		if (a is ObjectAction o)
			o.messageHimself = "";
		return a;
	}

	/// <summary>
	/// The answer string is set only when answerNum is non-zero: Ans(306, "LoanYes", 0, 100, 0,
	/// 354) gets answer "1", money 100 and answerNum 354, while Ans(81, "ResetText") keeps answer
	/// empty. mood is stored as minusMoodPercent exactly as passed, so -10 and 10 go straight
	/// through.
	/// </summary>
	static ChildEvent Ans(int nameNum, string message = "", int messageNum = 0, int money = 0, int mood = 0, int answerNum = 0) =>
		new ChildEvent { name = "", nameNum = nameNum, message = message, messageNum = messageNum, money = money, minusMoodPercent = mood, answer = answerNum != 0 ? "1" : "", answerNum = answerNum };

	/// <summary>
	/// Every event built here starts with blank text and textNewLine on; only the about event sets
	/// its text afterwards.
	/// </summary>
	static T Ev<T>(int nameNum, int textNum, params ChildEvent[] answers) where T : MainEvent, new() =>
		new T { name = "", nameNum = nameNum, text = "", textNum = textNum, textNewLine = true, answer = answers };

	static MainEventWithConditions Daily(int nameNum, int textNum, bool door, params ChildEvent[] answers)
	{
		var e = Ev<MainEventWithConditions>(nameNum, textNum, answers);
		e.door = door;
		// An empty array rather than null; only events 1, 2 and 6 replace it with checks.
		e.previousEventCheck = new Vector3[0];
		// No event in a new player's first ten minutes, so that the tutorial runs to its end.
		e.minAllTime = 600;
		return e;
	}

	static ShopItem Goods(int nameNum, int aboutNum, string tex, int price) =>
		new ShopItem { name = "", nameNum = nameNum, about = "", aboutNum = aboutNum, tex = new Texture(tex), price = price };

	public static void Build()
	{
		// Awake first: the clock and the language.
		var time = Obj("Time", null).AddComponent<TimeCont>();
		time.time = new int[5];
		Obj("Localization", null).AddComponent<Localization>();

		var room = Obj("Room", null).transform;
		var store = Obj("Store", null).AddComponent<Purchaser>();
		var controller = Obj("Controller", null);
		var events = controller.AddComponent<EventsCont>();
		// EventsCont and Cont share the Controller object, which is also the controller given to
		// the food, pillow and cat rename actions.
		var cont = controller.AddComponent<Cont>();
		// The computer starts before the player, so that a resumed job reads the computer in use.
		var computer = Clickable("Computer", room, -3, 1, -5.5f);
		// ShopComputer, a LampSwitch and, further down, the computer's ClickObject all sit on this
		// one object.
		var shop = computer.AddComponent<ShopComputer>();
		var pcLamp = computer.AddComponent<LampSwitch>();
		var player = Clickable("Player", room, 0, 0.97f, -5).AddComponent<Player>();
		// Clickable tagged the player Click; this replaces the tag, so the player keeps its
		// collider but loses the Click tag.
		player.tag = "Player";
		var camera = Obj("Main Camera", null, 0, 1.5f, -12.95f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var cameraCont = camera.AddComponent<CameraCont>();
		var nightVision = camera.AddComponent<NightVision>();

		// The store's console lists each product's title and price.
		string[] ids = { "nootrop3", "nootrop10", "money15000", "money50000", "money2000", "cat", "revive", "revive_infinite" };
		// These arrays are read in step: entry i of each describes the same product, so all five
		// must keep the same length and order.
		string[] titles = { "3 nootropics", "10 nootropics", "15000 ₽", "50000 ₽", "2000 ₽", "Cat", "Revival", "Infinite revival" };
		string[] prices = { "$0.99", "$2.99", "$0.99", "$2.99", "$0.49", "$1.99", "$0.99", "$4.99" };
		int[] donate = { 2, 3, 4, 5, 10, 6, 7, 8 };
		Vector2[] menuNum = { new Vector2(4, 0), new Vector2(4, 1), new Vector2(5, 1), new Vector2(5, 2), new Vector2(5, 3), new Vector2(7, 0), new Vector2(9, 0), new Vector2(9, 1) };
		store.products = new Purchaser.ProductClass[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			// Registers each id's title and price with the purchasing catalog; the product entry
			// itself keeps name and price blank.
			UnityPurchasing.Catalog[ids[i]] = (titles[i], prices[i]);
			// Only i = 5 and 7, the cat and revive_infinite ids, are non-consumable; the other six
			// are consumable.
			store.products[i] = new Purchaser.ProductClass { name = "", id = ids[i], price = "", donateNum = donate[i], menuNum = menuNum[i],
				type = i == 5 || i == 7 ? ProductType.NonConsumable : ProductType.Consumable };
		}

		// The shop: 0 pillows, 1 posters, 2 computers.
		shop.titleNum = 250;
		shop.ownedNum = 254;
		shop.orderedNum = 255;
		shop.item = new[]
		{
			new ShopCategory { nameNum = 251, leadTime = 7200, item = new[] { Goods(256, 259, "pillow1", 300), Goods(257, 260, "pillow2", 600), Goods(258, 261, "pillow3", 1200) } },
			new ShopCategory { nameNum = 252, leadTime = 3600, item = new[] { Goods(262, 265, "poster1", 150), Goods(263, 266, "poster2", 150), Goods(264, 267, "poster3", 150) } },
			new ShopCategory { nameNum = 253, leadTime = 86400, item = new[] { Goods(268, 269, "computer2", 5000) } },
		};

		// The computer's menu: [0] internet list (shop, browse, games), [1] work, [2] food, [3] lamp.
		var shopEntry = Act<ChildAction>(234, "Shop", player.gameObject);
		shopEntry.aboutNum = 235;
		var browse = Act<ChildAction>(236, "Internet", player.gameObject);
		browse.aboutNum = 237;
		browse.num = 2;
		var games = Act<ChildAction>(238, "Games", player.gameObject);
		games.aboutNum = 239;
		games.num = 4;
		var internet = Act<MainActions>(233);
		internet.nextSelect = 1;
		internet.actions = new[] { shopEntry, browse, games };
		// All three child actions get empty action arrays, so none has a further level.
		foreach (var a in internet.actions)
			a.actions = new ObjectAction[0];
		var work = Act<MainActions>(230, "Work", player.gameObject);
		work.aboutNum = 231;
		work.num = 1;
		work.actions = new ChildAction[0];
		var food = Act<MainActions>(240);
		food.nextSelect = 1;
		food.disableAction = false;
		food.actions = Enumerable.Range(0, 5).Select(i =>
		{
			var f = Act<ChildAction>(i < 4 ? 241 + i : 366, "EatSelect", controller, i);
			f.aboutNum = i < 4 ? 245 + i : 367;
			f.disableAction = false;
			return f;
		}).ToArray();
		var pcLampEntry = Act<MainActions>(249);
		pcLampEntry.messageHimself = "LampTurn";
		pcLampEntry.disableAction = false;
		pcLampEntry.actions = new ChildAction[0];
		var co = computer.AddComponent<ClickObject>();
		co.objName = "";
		co.objNameNum = 232;
		co.actionNum = 2;
		co.nootropNum = 2;
		co.Controller = cont;
		// The order matters: pcLamp.actionNum is 3 below, which is the index of pcLampEntry in
		// this array.
		co.actions = new[] { internet, work, food, pcLampEntry };
		shop.co = co;
		pcLamp.ClickTarget = co;
		pcLamp.actionNum = 3;
		// saveNum is 1 here and 0 at the bed, so the two lamps have distinct values that both fit
		// the two-entry data.lampStat.
		pcLamp.saveNum = 1;
		// The light's position is in world space, at the computer's own x and z.
		pcLamp.lampObject = Obj("Computer lamp light", computer.transform, -3, 2, -5.5f);

		// The bed: [0] the pillow list (turn over, take off), [1] sleep, [2] lamp.
		var bed = Clickable("Bed", room, 3, 0.5f, -4);
		var bedCo = bed.AddComponent<ClickObject>();
		var bedInteraction = bed.AddComponent<BedInteraction>();
		var bedLamp = bed.AddComponent<LampSwitch>();
		var pillow = Act<MainActions>(271);
		pillow.nextSelect = 1;
		pillow.actions = new[] { Act<ChildAction>(272, "PillowRotate", controller), Act<ChildAction>(273, "PillowRemove", controller) };
		pillow.actions[0].disableAction = pillow.actions[1].disableAction = false;
		var sleep = Act<MainActions>(274, "Sleep", player.gameObject);
		sleep.aboutNum = 275;
		sleep.num = 3;
		sleep.actions = new ChildAction[0];
		var bedLampEntry = Act<MainActions>(249);
		bedLampEntry.messageHimself = "LampTurn";
		bedLampEntry.disableAction = false;
		bedLampEntry.actions = new ChildAction[0];
		bedCo.objName = "";
		bedCo.objNameNum = 270;
		bedCo.actionNum = 3;
		bedCo.Controller = cont;
		// bedLamp.actionNum is 2 below, which is the index of bedLampEntry in this array.
		bedCo.actions = new[] { pillow, sleep, bedLampEntry };
		// BedInteraction and the bed lamp both point at the bed's ClickObject.
		bedInteraction.ClickTarget = bedCo;
		bedLamp.ClickTarget = bedCo;
		bedLamp.actionNum = 2;
		bedLamp.saveNum = 0;
		bedLamp.lampObject = Obj("Bed lamp light", bed.transform, 4, 1.5f, -3.5f);

		// Spare pillows beside the bed: a tap offers those not in use.
		var spare = Clickable("Spare pillows", room, 4, 0.6f, -3);
		var spareCo = spare.AddComponent<ClickObject>();
		var group = spare.AddComponent<PillowsGroup>();
		spareCo.objName = "";
		spareCo.objNameNum = 276;
		// Sets the spot the player walks to, (3, 0, -5), rather than the pillows' own position.
		spareCo.customTarget = new Vector3(3, 0, -5);
		spareCo.Controller = cont;
		// Starts disabled; PillowsGroup gets a reference to it through group.co.
		spareCo.enabled = false;
		// Built from shop category 0, so this menu has one entry per pillow for sale, in shop
		// order. Entry i sends SetPillow to the spare object with messageNum i and reuses that
		// pillow's name and about numbers; for example, i = 1 gives nameNum 257 and aboutNum 260.
		spareCo.actions = shop.item[0].item.Select((p, i) =>
		{
			var a = Act<MainActions>(p.nameNum, "SetPillow", spare, i);
			a.aboutNum = p.aboutNum;
			a.actions = new ChildAction[0];
			return a;
		}).ToArray();
		group.co = spareCo;
		group.pc = shop;
		group.targetGUI = Obj("Spare pillows menu", spare.transform, 4, 2, -3).transform;

		// The window, its curtain and the clouds outside.
		var window = Clickable("Window", room, 0, 2, -2);
		var windowCo = WalkTo(window, cont, new Vector3(0, 0, -3));
		// The component type is named window in lowercase; it gets the curtain, the WalkTo
		// ClickObject and the controller.
		var curtains = window.AddComponent<window>();
		curtains.curtain = Obj("Curtain", window.transform, 0, 2, -2.1f).transform;
		curtains.closeWindowColor = new Color(0.3f, 0.3f, 0.35f);
		curtains.co = windowCo;
		curtains.context = cont;
		// The cloud and glass renderers are handed to the controller further down, as cont.cloud
		// and cont.windowRenderer.
		var cloud = Obj("Clouds", window.transform, 0, 2, -1.5f).AddComponent<MeshRenderer>();
		var glass = Obj("Window glass", window.transform, 0, 2, -1.9f).AddComponent<MeshRenderer>();

		// The room lamp on the ceiling.
		var lamp = Clickable("Room lamp switch", room, -1, 1.5f, -2);
		WalkTo(lamp, cont, new Vector3(-1, 0, -3));
		// The lampTurn component gets a light object and a glow object, both placed at the
		// ceiling; the controller keeps it as cont.lTurn.
		var lTurn = lamp.AddComponent<lampTurn>();
		lTurn.lightObj = Obj("Room lamp light", room, 0, 3, -4);
		lTurn.lampMesh = Obj("Room lamp glow", room, 0, 3, -4);

		// The door: a tap walks the player there and opens it.
		var doorObj = Clickable("Door", room, 4.5f, 1.5f, -6);
		WalkTo(doorObj, cont, new Vector3(4, 0, -6));
		// Door.ObjectAnswer plays open and close through GetComponent<Animation>, so the Animation
		// must sit on the door's own object.
		doorObj.AddComponent<Animation>();
		var door = doorObj.AddComponent<Door>();

		var posters = new Poster[3];
		for (int i = 0; i < posters.Length; i++)
		{
			// Posters are only Tappable and carry no Click tag, so Poster.OnMouseDown handles the
			// tap itself. They sit 2 apart on x, at -2, 0 and 2.
			var p = Tappable("Poster " + (i + 1), room, -2 + i * 2, 2.5f, -2);
			// Poster.SetTexture reads GetComponent<Renderer>, which this MeshRenderer supplies.
			p.AddComponent<MeshRenderer>();
			// A poster's index in this array is its place, which Poster finds with Array.IndexOf
			// on Cont.posters.
			posters[i] = p.AddComponent<Poster>();
		}

		// Food: the meals on the desk, the bag at the door, the coffee cup.
		var eatObj = new GameObject[5];
		for (int i = 0; i < eatObj.Length; i++)
		{
			// All five meals share one spot on the desk and start inactive; each has its own
			// sprite, meal1 to meal5.
			eatObj[i] = Tappable("Meal " + (i + 1), room, -2.6f, 1.1f, -5.3f);
			eatObj[i].AddComponent<SpriteRenderer>().sprite = new Sprite("meal" + (i + 1));
			eatObj[i].AddComponent<FoodInteraction>();
			eatObj[i].SetActive(false);
		}
		var bag = Tappable("Food bag", room, 4, 0.2f, -5.5f);
		bag.AddComponent<FoodInteraction>();
		// The bag also starts inactive, while the coffee cup is active from the start and flagged
		// as coffee.
		bag.SetActive(false);
		var coffee = Tappable("Coffee cup", room, -2.4f, 1.1f, -5.6f);
		coffee.AddComponent<FoodInteraction>().coffee = true;

		// Pillows: the one in use, the spare ones, the one in the player's arms.
		var pillows = new GameObject[4];
		for (int i = 0; i < pillows.Length; i++)
		{
			// Pillow 0 lies under the bed and the other three under the spare-pillow object; z
			// steps by 0.3, so i = 3 sits at z = -3.1.
			pillows[i] = Obj(i == 0 ? "Pillow" : "Spare pillow " + i, i == 0 ? bed.transform : spare.transform, 3.5f, 0.8f, -4 + i * 0.3f);
			pillows[i].AddComponent<MeshRenderer>();
		}
		var pillowArm = Obj("Pillow in arms", player.transform, 0, 1, -5);
		pillowArm.AddComponent<MeshRenderer>();
		// The pillow in the player's arms starts hidden.
		pillowArm.SetActive(false);

		// The cat; it lives here once it is bought.
		var catObj = Clickable("Cat", room, 1, -1, -6);
		var catCo = catObj.AddComponent<ClickObject>();
		// CatController gets its own Animation as animator and one sprite renderer; its
		// ClickTarget is the cat's ClickObject, whose go is set to false below.
		var cat = catObj.AddComponent<CatController>();
		cat.animator = catObj.AddComponent<Animation>();
		cat.allSprite = new[] { Obj("Cat sprite", catObj.transform, 1, -1, -6).AddComponent<SpriteRenderer>() };
		cat.posMin = new Vector2(-3, -7);
		cat.posMax = new Vector2(3, -4);
		cat.ClickTarget = catCo;
		// Six settings by index: walk, sit, lie, play, purr and held. Sit and lie are flagged
		// once, and the last three have fixed offsets.
		cat.playerSettings = new[]
		{
			new PlayerSetting { anim = Clips("walk") },
			new PlayerSetting { anim = Clips("sit"), once = true },
			new PlayerSetting { anim = Clips("lie"), once = true },
			new PlayerSetting { anim = Clips("play"), staticPos = new Vector3(-1, 0, 0) },
			new PlayerSetting { anim = Clips("purr"), staticPos = new Vector3(-0.8f, 0, 0.3f) },
			new PlayerSetting { anim = Clips("held"), staticPos = new Vector3(0, -0.5f, 0) },
		};
		var play = Act<MainActions>(277);
		play.messageHimself = "PlayWithPlayer";
		play.num = 5;
		var caress = Act<MainActions>(278);
		caress.messageHimself = "Caress";
		caress.num = 6;
		var pickUp = Act<MainActions>(279);
		pickUp.messageHimself = "PickUp";
		pickUp.num = 7;
		// Rename sends Cat to the controller, while the other three entries carry a messageHimself
		// instead.
		var rename = Act<MainActions>(280, "Cat", controller);
		rename.disableAction = false;
		catCo.objName = "";
		catCo.go = false;
		catCo.Controller = cont;
		catCo.actions = new[] { play, caress, pickUp, rename };
		// The four cat entries get empty child arrays.
		foreach (var a in catCo.actions)
			a.actions = new ChildAction[0];

		// The player.
		var standing = Obj("Standing", player.transform, 0, 0.97f, -5);
		var sitting = Obj("Sitting", player.transform, 0, 0.97f, -5);
		var lying = Obj("Lying", player.transform, 0, 0.97f, -5);
		// Only the sleeping setting has coofGShift -1; sitting and sleeping are the two settings
		// with a fixed spot, a 0.1 minDist and a gui offset.
		player.playerSettings = new[]
		{
			new PlayerSetting { spriteGroup = standing, anim = Clips("idle"), coofGShift = 1 },
			new PlayerSetting { spriteGroup = standing, anim = Clips("walk"), coofGShift = 1 },
			new PlayerSetting { spriteGroup = sitting, anim = Clips("sit", "type", "browse", "eat"), coofGShift = 1, staticPos = new Vector3(-2.5f, 0.97f, -5), minDist = 0.1f, guiCurrect = new Vector2(0, 1) },
			new PlayerSetting { spriteGroup = lying, anim = Clips("sleep"), coofGShift = -1, staticPos = new Vector3(2.5f, 0.97f, -4), minDist = 0.1f, guiCurrect = new Vector2(0, 2) },
			new PlayerSetting { spriteGroup = lying, anim = Clips("dead"), coofGShift = 1 },
			new PlayerSetting { spriteGroup = standing, anim = Clips("stand", "play", "caress", "hold"), coofGShift = 1 },
		};
		// Three states, matching the three floats of data.states; each starts at Full * 0.75 =
		// 194400 with limitDays 3.
		player.states = new[]
		{
			new PlayerState { current = Full * 0.75, coof = 1, speedCoof = 3, limitDays = 3, tex = new Texture("food"), nameNum = 14, about = "" },
			new PlayerState { current = Full * 0.75, coof = 1, speedCoof = 3, limitDays = 3, tex = new Texture("energy"), nameNum = 15, about = "" },
			new PlayerState { current = Full * 0.75, coof = 1, speedCoof = 3, limitDays = 3, tex = new Texture("mood"), nameNum = 16, about = "" },
		};
		player.PlayerAnimation = player.gameObject.AddComponent<Animation>();
		player.Controller = cont;
		player.arm = new[] { Obj("Left arm", player.transform, 0, 1, -5), Obj("Right arm", player.transform, 0, 1, -5) };
		player.eatSprite = Obj("Meal in hand", player.transform, 0, 1, -5).AddComponent<SpriteRenderer>();
		player.spice = new Sprite("spice");

		cameraCont.camLimit = new Vector2(-3, 3);
		cameraCont.layers = new LayerMask[] { 1, 2 };

		// Room details.
		var info = Tappable("Calendar", room, 2, 2.2f, -2);
		var clickInfo = info.AddComponent<ClickInfo>();
		clickInfo.title = "Calendar";
		clickInfo.text = "A day goes by whether you look at it or not.";
		var hanging = Tappable("Hanging lamp", room, 1, 3, -4);
		hanging.AddComponent<AnimLamp>().anim = hanging.AddComponent<Animation>();
		var tv = Obj("TV", room, -1, 1.5f, -2);
		tv.AddComponent<MeshRenderer>();
		var slides = tv.AddComponent<slideshow>();
		slides.textures = Enumerable.Range(1, 4).Select(i => new Texture("tv" + i)).ToArray();
		slides.interval = 0.5f;
		// Ten frame-rate samples.
		Obj("FPS", null).AddComponent<FrameRateCounter>().FpsSamples = new float[10];
		var fan = Obj("Desk fan", room, -3.5f, 1.2f, -5);
		fan.AddComponent<CameraRotation>().FindPlayer = true;
		var bypass = Obj("Desk corner", room, -2, 0, -4).AddComponent<PlayerBypass>();
		// The floor is created and then looked up again by path. The leading slash makes Find
		// start at a root object, so this works only because Room has no parent.
		Clickable("Floor", room, 0, 0, -5).AddComponent<ClickObject>().plane = true;
		var floor = GameObject.Find("/Room/Floor").GetComponent<ClickObject>();
		floor.objName = "";
		floor.Controller = cont;
		floor.actions = new MainActions[0];

		// The sun and the moon are the lights of the day and night entries in cont.times.
		var sun = Obj("Sun", room, 0, 5, 0).AddComponent<Light>();
		var moon = Obj("Moon", room, 0, 5, 0).AddComponent<Light>();
		var music = Obj("Music", null).AddComponent<AudioSource>();

		// The events of the day; their indices are fixed by the code: 0 and 1 loans, 3 the window,
		// 6 the spice, 8 the gift, 10 the interview.
		events.loans = new[]
		{
			new LoanOption { timer = 86400, win = 120, coof = 70 },
			new LoanOption { timer = 3 * 86400, win = 650, coof = 50 },
		};
		// Eleven events, the same count as data.events below; each index must stay where the
		// comment above puts it.
		var daily = new MainEventWithConditions[11];
		daily[0] = Daily(329, 330, true, Ans(306, "LoanYes", 0, 100, 0, 354), Ans(307, "LoanNo", 0, 0, 0, 355));
		daily[0].loan = true;
		daily[0].minMoney = 100;
		daily[1] = Daily(329, 331, true, Ans(306, "LoanYes", 1, 500, 0, 354), Ans(307, "LoanNo", 1, 0, 0, 355));
		daily[1].loan = true;
		daily[1].minMoney = 500;
		// Overrides the 600 that Daily sets: three days here, and 86400 for the interview.
		daily[1].minAllTime = 3 * 86400;
		daily[1].previousEventCheck = new[] { new Vector3(0, 1, 1) };
		daily[2] = Daily(329, 332, true, Ans(308, "EndEvent", 2, 0, -10, 356));
		daily[2].previousEventCheck = new[] { new Vector3(0, 1, 1), new Vector3(2, 1, 0) };
		daily[3] = Daily(333, 334, false, Ans(350, "OpenWindow"), Ans(307, "EndEvent", 3, 0, 0, 357));
		daily[3].additionCondition = 1;
		daily[4] = Daily(335, 336, false, Ans(308, "EndEvent", 4, 0, -5, 358));
		daily[5] = Daily(337, 338, false, Ans(353, "EndEvent", 5, 50, -20, 349), Ans(307, "EndEvent", 5, 0, 0, 359));
		daily[5].minMoney = 50;
		daily[6] = Daily(70, 340, true, Ans(341, "UseSpice", 0, 0, 0, 360), Ans(342, "Spice", 0, 0, 0, 361));
		daily[6].previousEventCheck = new[] { new Vector3(6, 0, 1) };
		daily[7] = Daily(335, 339, false, Ans(308, "EndEvent", 7, 0, 0, 368));
		daily[8] = Daily(343, 344, true, Ans(345, "RollGift", 0, 0, 0, 362));
		daily[8].additionCondition = 2;
		daily[9] = Daily(335, 352, false, Ans(308, "EndEvent", 9, 0, 10, 369));
		daily[10] = Daily(346, 347, false, Ans(348, "SocInterview", 0, 0, 0, 363));
		daily[10].minAllTime = 86400;
		events.events = daily;
		// Runs after all eleven events are built: the door events, 0, 1, 2, 6 and 8, get the (8,
		// 22) time limit, and the others get none.
		foreach (var e in daily.Where(e => e.door))
			e.timeLimit = new Vector2(8, 22);

		// One close answer object is shared by the default option and by many of the events below.
		var close = Ans(81, "ResetText");
		cont.defaultOption = new[] { close };
		cont.tutorial = new[]
		{
			Ev<MainEvent>(310, 311, Ans(308, "Tutorial")),
			Ev<MainEvent>(312, 313, Ans(309, "Tutorial")),
			Ev<MainEvent>(314, 315, Ans(308, "TutorialEnd")),
		};
		var about = Ev<MainEvent>(328, 0, close);
		// {0} and {1} are format placeholders in this text.
		about.text = "Life simulator{0}v. {1}";
		// Entries are found by index, and the menu's eventsNum values point here: 1 is about, 2 is
		// the name selection, 3 speed, 4 nootropics, 5 money and 7 the cat.
		var actionEvents = new[]
		{
			Ev<MainEvent>(0, 0, Ans(306, "EatYes"), close),
			about,
			Ev<MainEvent>(364, 365, Ans(308, "ResetText")),
			Ev<MainEvent>(177, 316, Ans(317, "Coffee"), Ans(181, "EventStart", 4), close),
			Ev<MainEvent>(181, 318, Ans(0, "BuyProduct", 0), Ans(0, "BuyProduct", 1), Ans(0, "UseNootrop"), close),
			Ev<MainEvent>(319, 320, Ans(0, "ShowAd", 9), Ans(0, "BuyProduct", 2), Ans(0, "BuyProduct", 3), Ans(0, "BuyProduct", 4), close),
			Ev<MainEvent>(177, 178, close),
			Ev<MainEvent>(321, 0, Ans(0, "Cat"), close),
			Ev<MainEvent>(322, 0, Ans(308, "Revil")),
			Ev<MainEvent>(206, 323, Ans(0, "BuyProduct", 6), Ans(0, "BuyProduct", 7), Ans(0, "RevilWithNootrop"), Ans(298, "Reset")),
			Ev<MainEvent>(324, 325, close),
			Ev<MainEvent>(326, 327, Ans(308, "ResetText")),
		};
		// Every entry from index 3 onward gets big buttons; the first three keep the default.
		foreach (var e in actionEvents.Skip(3))
			e.bigButton = true;
		// Entries [9] and [5] carry four and five answers. Their BuyProduct numbers, 6 and 7, and
		// 2 to 4 (with 0 and 1 in [4]), line up with the revive, money and nootropic places in
		// store.products.
		actionEvents[9].windowSize = 6;
		actionEvents[5].windowSize = 6;
		cont.actionEvents = actionEvents.Select(e => new ActionEvents { name = "", @event = e }).ToArray();

		// The main menu: settings, statistics, purchases, about, debug (editor only), new game, quit.
		var language = Act<MenuAction2>(284, "GetLanguages");
		language.nextSelect = 2;
		language.submenu = new Action[0];
		var more = Act<MenuAction2>(287);
		more.nextSelect = 2;
		var selectName = Act<Action>(280, "SelectName");
		selectName.eventsNum = 2;
		more.submenu = new[] { Act<Action>(288, "ActivePush"), Act<Action>(0, "ChangeGraphics"), Act<Action>(0, "ChangeOrientation", null, 1), selectName };
		var autoMode = Act<MenuAction2>(285, "AutoMode");
		autoMode.aboutNum = 286;
		var settings = Act<MenuAction>(281);
		settings.nextSelect = 1;
		settings.submenu = new[] { Act<MenuAction2>(282, "Sound"), Act<MenuAction2>(283, "Tutorial"), language, autoMode, more };
		var nootrops = Act<MenuAction2>(290, "GetCNootrop");
		nootrops.eventsNum = 4;
		var money = Act<MenuAction2>(291);
		money.eventsNum = 5;
		var catOffer = Act<MenuAction2>(292);
		catOffer.eventsNum = 7;
		var speed = Act<MenuAction2>(177);
		speed.eventsNum = 3;
		var purchases = Act<MenuAction>(289);
		purchases.nextSelect = 1;
		// RestorePurchase goes to the Store object with messageNum 1.
		purchases.submenu = new[] { nootrops, money, catOffer, speed, Act<MenuAction2>(293, "RestorePurchase", store.gameObject, 1) };
		var aboutEntry = Act<MenuAction2>(294, "About");
		aboutEntry.eventsNum = 1;
		var aboutMenu = Act<MenuAction>(294);
		aboutMenu.nextSelect = 1;
		aboutMenu.submenu = new[] { aboutEntry, Act<MenuAction2>(295, "OpenSite", null, 1), Act<MenuAction2>(296, "OpenSite", null, 2), Act<MenuAction2>(297, "OpenSite", null, 3) };
		var debug = Act<MenuAction>(300);
		debug.nextSelect = 1;
		debug.submenu = new[] { Act<MenuAction2>(301, "MoneyCheat"), Act<MenuAction2>(302, "PlusDayCheat"), Act<MenuAction2>(303, "Kill"), Act<MenuAction2>(304, "ChangeDay"), Act<MenuAction2>(305, "Push", null, 4) };
		var stat = Act<MenuAction>(90, "Stat");
		cont.menuButtons = new[] { settings, stat, purchases, aboutMenu, debug, Act<MenuAction>(298, "Reset"), Act<MenuAction>(299, "Quit") };
		// Fills null submenus with empty arrays, two levels deep: top-level entries get an empty
		// MenuAction2 array and their children an empty Action array. For example, stat, Reset and
		// Quit are filled at the top level, and Sound and Tutorial inside settings.
		foreach (var m in cont.menuButtons.Where(m => m.submenu == null))
			m.submenu = new MenuAction2[0];
		foreach (var m in cont.menuButtons.SelectMany(m => m.submenu).Where(m => m.submenu == null))
			m.submenu = new Action[0];

		// The controller's own values.
		cont.times = new[]
		{
			new Times { name = "day", lights = new[] { sun }, intensity = new[] { new Vector2(0.2f, 1) }, hours = new Vector2(7, 20),
				dirLight = new Color(1, 1, 0.95f), objs = new[] { Obj("Daylight", room) }, winMaterial = Mat("window day"), guiColor = new Color(0.2f, 0.2f, 0.2f) },
			new Times { name = "night", lights = new[] { moon }, intensity = new Vector2[0], dirLight = new Color(0.2f, 0.2f, 0.35f),
				objs = new[] { Obj("Night sky", room) }, winMaterial = Mat("window night"), guiColor = new Color(0.1f, 0.1f, 0.2f) },
		};
		// cTime starts at -1, outside both indexes of times.
		cont.cTime = -1;
		cont.helpText = new[] { "", "" };
		cont.testSave = "";
		// Save data is sized to the room: three states, one slot per Poster, eleven events, two
		// lamps, three pillow timers, and one Item per ShopItem in each category. That way
		// data.shop[c].items[i] pairs with shop.item[c].item[i], as ShopComputer reads them.
		cont.data = new GameData
		{
			name = "", states = new float[3], eat = new Item(), loan = new Loan(), posters = new int[posters.Length],
			pillowTimer = new float[3], events = new int[11], lampStat = new bool[2],
			shop = shop.item.Select(c => new ShopSave { name = "", items = c.item.Select(_ => new Item()).ToArray() }).ToArray(),
		};
		cont.player = player;
		cont.windowRenderer = glass;
		cont.cloud = cloud;
		cont.skin = new GUISkin { name = "skin" };
		cont.skinTr = new GUISkin { name = "skin transparent" };
		cont.posters = posters;
		cont.door = door;
		cont.lTurn = lTurn;
		cont.shopComputer = shop;
		cont.bedObject = bedInteraction;
		cont.musicSource = music;
		cont.catObject = cat;
		// Five prices, one per food entry and per meal object.
		cont.eatPrices = new[] { 20, 50, 90, 150, 250 };
		cont.eatObj = eatObj;
		cont.eatBag = bag;
		// Six textures: the fronts of the three pillows in shop order, then their backs.
		cont.pillowTex = new[] { "pillow1", "pillow2", "pillow3", "pillow1 back", "pillow2 back", "pillow3 back" }.Select(n => new Texture(n)).ToArray();
		cont.pillows = pillows;
		cont.pillowArm = pillowArm;
		// Three values, one per pillow for sale.
		cont.pillowCoof = new[] { 1f, 2f, 4f };
		cont.nightVision = nightVision;
		cont.nightVisionLight = Obj("Night vision light", camera.transform).AddComponent<Light>();
		// The order matters: ShopComputer draws its back button with guiTex[1], the back texture.
		cont.guiTex = new[] { "bar", "back", "refill", "fast drain", "fast refill", "list left", "action", "door order", "cloud winter", "door knock",
			"door loan", "window", "window winter", "cloud", "window background", "money box", "speed" }.Select(n => new Texture(n)).ToArray();
		cont.fonts = new[] { new Font("Roboto"), new Font("Roboto German"), new Font("Noto Japanese") };
		cont.specialObjects = new[] { Obj("Pumpkin", room), Obj("New Year tree", room) };
		cont.orientations = new[] { ScreenOrientation.AutoRotation, ScreenOrientation.Portrait, ScreenOrientation.LandscapeLeft };
		cont.highLevelGraphics = new[] { Obj("Soft shadows", room) };
		cont.otherLevelGraphics = new[] { Obj("Flat shadows", room) };
	}
}
