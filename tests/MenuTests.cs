using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
	static void Menu(params string[] entries)
	{
		Play.Do("press Menu", "wait 0.5");
		foreach (var e in entries)
			Play.Do("press " + e, "wait 0.5");
		// "show" fills GUI.Shown with the current screen. Tests that read Play.Screen or search
		// GUI.Shown after Menu depend on this.
		Play.Do("show");
	}

	[Fact]
	public void SettingsSwitchMusicGraphicsRemindersAutoModeAndLanguage()
	{
		Play.NewGame();
		Menu("Settings");
		Assert.Contains("green button Music", Play.Screen());
		Play.Do("press Music", "show");
		Assert.False(Cont.use.musicSource.isPlaying);
		// Switching music off stops the source and saves 0 under the "sound" key.
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Play.Do("press Auto mode", "press More", "wait 0.5", "show");
		Assert.True(Play.Data.autoMode);
		// With auto mode on, the More page no longer offers Orientation.
		Assert.DoesNotContain("Orientation", Play.Screen());
		Play.Do("press Graphics: Medium", "press Reminders", "show");
		Assert.Contains("button Graphics: High", Play.Screen());
		Assert.Contains("green button Reminders", Play.Screen());
		// One press moves Medium to High, and High is quality level 2.
		Assert.Equal(2, QualitySettings.level);
		Assert.True(Cont.use.highLevelGraphics[0].activeSelf);
		Play.Do("press back", "wait 0.5", "press Language", "wait 0.5", "show");
		Assert.Contains("button English\nbutton Русский", Play.Screen());
		// The choice saves (an idle player in auto mode is stored at rest) and reloads the room in it.
		Play.Do("press Русский", "wait 0.5", "show");
		Assert.Equal("Русский", Localization.use.saveName);
		// Reloading the room in the new language leaves exactly one Localization object, so the
		// old one does not survive beside the new.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Localization)));
		Assert.Contains("button Меню", Play.Screen());
		Assert.True(Play.Data.action == 2 || Play.Data.action == 3);
		Play.Do("quit");
		// On quit, the reminders are scheduled in the chosen language; this is the Russian text of
		// the need-at-zero reminder.
		Assert.Contains(NotificationManager.Scheduled, n => n.text == "Одна из потребностей на нуле!");
	}

	[Fact]
	public void RenameStatisticsAboutTheLinksANewGameAndQuit()
	{
		Play.NewGame();
		Menu("Settings", "More", "Name");
		Assert.Contains("field Alex", Play.Screen());
		Play.Do("type Maria", "press OK", "wait 0.5", "press Back", "wait 0.5", "press Back", "wait 0.5", "press Statistics", "wait 0.5");
		Assert.StartsWith("Name: Maria\nLifetime: ", Cont.use.helpText[1]);
		Play.Do("press Back", "wait 0.5", "press Back", "wait 0.5");
		Menu("About", "About");
		Assert.Equal("Life simulator\nv. 1.0", Cont.use.helpText[1]);
		Assert.DoesNotContain("Debug", Play.Screen());
		var console = Console.Out;
		var printed = new StringWriter();
		// The URL opens are printed to the console, so output is captured here and restored before
		// the checks.
		Console.SetOut(printed);
		Play.Do("press Back", "wait 0.5", "press Website", "press Rate the game");
		Console.SetOut(console);
		Assert.Contains("OpenURL: http://studio.example", printed.ToString());
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.lifesimulator", printed.ToString());
		Play.Do("press back", "wait 0.5", "press New game", "wait 1");
		Assert.False(Cont.use.loaded);
		Assert.Equal("Welcome!", Cont.use.helpText[0]);
		// A new game deletes the saved player under "pl", and Cont.loaded is false until a game is
		// loaded.
		Assert.False(PlayerPrefs.HasKey("pl"));
		Play.Do("type Bo", "press OK", "press Next", "press OK", "wait 1");
		Menu("Quit");
		Assert.True(Engine.Quitted);
		// Quitting writes GameData as JSON under "pl"; reading it back shows the new name was
		// saved.
		Assert.Equal("Bo", ((GameData)JsonUtility.FromJson(PlayerPrefs.GetString("pl"), typeof(GameData))).name);
	}

	[Fact]
	public void ANootropGivesADayOfSpeedOrSkipsADayOfAnOrder()
	{
		Play.NewGame();
		Play.Data.nootrop = 1;
		Menu("Purchases", "Nootropics");
		Assert.Contains("button Use (left: 1)", Play.Screen());
		Play.Do("press Use (left: 1)", "wait 1");
		Assert.Equal(0, Play.Data.nootrop);
		// One nootropic gives a day of double speed: 86400 s, less the second waited.
		Assert.InRange(Play.Data.speedTime, 86390, 86400);
		Assert.Equal("You work twice as fast.\nLeft: 1 day.\nEnergy +25%", Cont.use.helpText[1]);
		Play.Do("press Back", "wait 0.5");
		Menu("Purchases", "Nootropics");
		// The button reads "left: 0" now, but the refusal comes from the speed-up still running,
		// not from the empty stock.
		Play.Do("press Use (left: 0)", "wait 0.1");
		Assert.Equal("A speed-up is already running.", Cont.use.helpText[1]);
		Play.Data.speedTime = 0;
		Play.Do("press Back", "wait 0.5");
		Menu("Purchases", "Nootropics");
		Play.Do("press Use (left: 0)", "wait 0.1");
		// With the speed-up cleared, the empty stock is what refuses.
		Assert.Equal("You have no nootropics.", Cont.use.helpText[1]);
		Play.Do("press Back", "wait 0.5", "press Back", "wait 0.5", "press Back", "wait 0.5");
		Assert.False(Cont.use.menu);
		var order = Play.Data.shop[2].items[0];
		order.order = true;
		order.timer = 100000;
		Play.Data.nootrop = 1;
		Play.Do("wait 0.1", "press door order", "wait 0.5", "press Use Nootropic (1/day - left: 1)", "wait 0.1");
		// On an order at the door, a nootropic takes a day off its timer: 100000 - 86400 = 13600,
		// within 1 s for the wait.
		Assert.InRange(order.timer, 100000 - 86400 - 1, 100000 - 86400);
		Assert.Equal(0, Play.Data.nootrop);
	}

	[Fact]
	public void APurchaseFailsUnpaidAndIsGrantedWhenPaidAndTheMoneyBoxShowsAnAd()
	{
		Play.NewGame();
		Menu("Purchases", "Nootropics");
		Play.Do("press 3 nootropics ($0.99)", "wait 0.5");
		// Before MarkPaid, the store reports PaymentDeclined, and the reason is shown in the help
		// text.
		Assert.Equal("Reason: PaymentDeclined", Cont.use.helpText[1]);
		Assert.Equal(0, Play.Data.nootrop);
		// MarkPaid lets only the next purchase of this id go through.
		UnityPurchasing.MarkPaid("nootrop3");
		Play.Do("press Back", "wait 0.5");
		Menu("Purchases", "Nootropics");
		Play.Do("press 3 nootropics ($0.99)", "wait 0.5");
		Assert.Equal(3, Play.Data.nootrop);
		Assert.Equal("The nootropics are yours.", Cont.use.helpText[1]);
		Assert.Equal(0, Purchaser.use.products[0].save);
		Play.Data.money = 5;
		Play.Do("press Back", "wait 0.5", "show");
		int box = GUI.Shown.FindIndex(c => c.text == "money box");
		// As in Play.Open, the control drawn just before "money box" opens it.
		Play.Do("press #" + (box - 1), "wait 0.5", "press Watch an ad: 10₽", "wait 1");
		// The ad adds 10 to the 5 set above.
		Assert.Equal(15, Play.Data.money);
		Assert.Equal("Reward", Cont.use.helpText[0]);
		// Only what is kept comes back with a new game.
		Play.Do("press Back", "wait 0.5", "press Menu", "wait 0.5", "press New game", "wait 1");
		// The three bought nootropics do not carry over to a new game, unlike the cat in the next
		// test.
		Assert.Equal(0, Play.Data.nootrop);
	}

	[Fact]
	public void TheCatIsRefusedUnpaidAndOncePaidPlaysIsNamedAndComesBackInANewGame()
	{
		Play.NewGame();
		Menu("Purchases", "Cat");
		Play.Do("press Cat ($1.99)", "wait 0.5");
		Assert.False(Play.Data.cat);
		UnityPurchasing.MarkPaid("cat");
		Play.Do("press Back", "wait 0.5");
		Menu("Purchases", "Cat");
		// The cat is not a consumable, so the store keeps a receipt for it once it is paid.
		Play.Do("press Cat ($1.99)", "wait 1");
		Assert.True(Play.Data.cat);
		Assert.True(Cont.use.catObject.gameObject.activeSelf);
		Assert.Equal("Now you have a cat!", Cont.use.helpText[1]);
		Play.Do("press Back", "wait 0.5", "click Cat", "wait 0.5", "press Play", "wait 5");
		Assert.Equal(5, Cont.use.player.cAction2);
		// These values are the cat's play action (5) and the mood rate it sets while that action
		// runs.
		Assert.Equal(-16, Cont.use.player.states[2].coof);
		Play.Do("click Cat", "wait 0.5", "press Name", "wait 0.5", "type Tom", "press OK", "wait 0.5");
		Assert.Equal("Tom", Play.Data.catName);
		// A new game from the menu does not go through Play.Start, so the store's payments and
		// receipts are not cleared here.
		Play.Do("press Menu", "wait 0.5", "press New game", "wait 1");
		Assert.False(Cont.use.loaded);
		Assert.True(Play.Data.cat);
	}

	[Fact]
	public void DonateRewardsByNumber()
	{
		Play.NewGame();
		Cont.use.Donate(2, false);
		Cont.use.Donate(3, false);
		// Together, numbers 2 and 3 give 13 nootropics.
		Assert.Equal(13, Play.Data.nootrop);
		Assert.Equal("The nootropics are yours.", Cont.use.helpText[1]);
		Cont.use.Donate(4, false);
		Cont.use.Donate(10, false);
		Cont.use.Donate(11, false);
		// The money from numbers 4, 10 and 11 lands during the wait, adding up to 22000.
		Play.Do("wait 5");
		Assert.Equal(22000, Play.Data.money);
		Assert.Equal("The money is in your account.", Cont.use.helpText[1]);
		Cont.use.Donate(6, false);
		Assert.True(Play.Data.cat && Cont.use.catObject.gameObject.activeSelf);
		Assert.Equal("Kitty", Play.Data.catName);
		Cont.use.Donate(9, false);
		Play.Do("wait 1");
		// Number 9 adds 10 ₽ on top.
		Assert.Equal(22010, Play.Data.money);
	}

	[Fact]
	public void RemindersComeBeforeANeedRunsOutAndForDeliveriesBeforeThat()
	{
		Play.NewGame();
		var needs = Cont.use.player.states;
		needs[0].current = 10000;
		needs[1].current = 20000;
		needs[2].current = 250000;
		// A negative rate refills: the mood climbs from 250000 to the full 259200 in 9200 s, the
		// delay of "Mood: Full."
		needs[2].coof = -1;
		Play.Data.eat.order = true;
		Play.Data.eat.timer = 500;
		Play.Data.shop[0].items[0].order = true;
		Play.Data.shop[0].items[0].timer = 20000;
		Play.Data.speedTime = 100;
		NotificationManager.CancelAll();
		Cont.use.Push(2);
		var at = NotificationManager.Scheduled.ToDictionary(n => n.text, n => (int)n.delay.TotalSeconds);
		Assert.Equal(9200, at["Mood: Full."]);
		// The warnings are timed back from when the first need runs out, at 10000 s: one hour
		// earlier gives 6400, and fifteen minutes earlier gives 9100.
		Assert.Equal(6400, at["1 hour. until a need runs out!"]);
		Assert.Equal(9100, at["15 minutes. until a need runs out!"]);
		Assert.Equal(10000, at["One of your needs has run out!"]);
		// A delivery reminder comes at the order's own timer, 500 s. The shop order at 20000 s
		// falls after the need runs out, and the count of 6 confirms it adds none.
		Assert.Equal(500, at["Delivered: Noodles"]);
		Assert.Equal(100, at["The speed-up has ended."]);
		Assert.Equal(6, at.Count);
	}
}
