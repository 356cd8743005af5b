/*
 * Checks the needs panel, work, internet, games, sleep, the pillow, lamps, the window, day and
 * night, life and death, using Play's host commands and direct calls on Cont. Rates copies each
 * need's coof, so a test can compare rates before, during and after an action. A negative factor
 * on a rate means the need refills instead of draining. Leaving an action, by clicking the floor
 * or waking, must restore the rates taken before it began.
 */
using UnityEngine;
using Xunit;

public class RoomJobTests
{
	/// <summary>
	/// A copy of the rates, so that later changes to the states do not alter a snapshot already
	/// taken.
	/// </summary>
	static float[] Rates() => System.Array.ConvertAll(Cont.use.player.states, s => s.coof);

	[Fact]
	public void TheNeedsPanelTellsTheTimeLeftAndOffersTheSpeedUp()
	{
		Play.NewGame();
		Play.Do("wait 5", "click Player", "wait 0.3", "press energy", "wait 0.3", "show");
		Assert.Equal("Energy", Cont.use.helpText[0]);
		Assert.StartsWith("75%\nRuns out in: 2 days, 5 hours", Cont.use.helpText[1]);
		Assert.Contains("button Double speed\nbutton Nootropic", Play.Screen());
	}

	[Fact]
	public void WorkInternetAndGamesSetTheirRatesAndLeavingUndoesThem()
	{
		Play.NewGame();
		float[] idle = Rates();
		Play.Do("click Computer", "wait 2", "press Work", "wait 61");
		// Work drains all three needs five times as fast as idling.
		Assert.Equal(new[] { idle[0] * 5, idle[1] * 5, idle[2] * 5 }, Rates());
		Assert.Equal(2, Play.Data.money);
		Assert.Equal("Work", GUIText("action"));
		Play.Do("press X1", "wait 0.3");
		Assert.Equal("Speed-up", Cont.use.helpText[0]);
		Play.Do("press Nootropic", "wait 0.3", "show");
		Assert.Contains("button Use (left: 0)", Play.Screen());
		Play.Data.speedTime = 100;
		// speedTime gives 100 s of double speed, and the money rises from 2 to 4 during the next
		// 31 s.
		Play.Do("press Back", "wait 31");
		Assert.Equal(4, Play.Data.money);
		Play.Do("click Computer", "wait 0.3");
		Play.Open("Internet");
		Play.Do("press Browse", "wait 0.1");
		// Browsing refills the mood at twice the idle drain and leaves food and energy as they
		// were.
		Assert.Equal(new[] { idle[0], idle[1], idle[2] * -2 }, Rates());
		Play.Do("click Computer", "wait 0.3");
		Play.Open("Internet");
		Play.Do("press Games", "wait 0.1");
		Assert.Equal(new[] { idle[0], idle[1] * 2, idle[2] * -8 }, Rates());
		Play.Do("click Floor 1 0 -5", "wait 0.1");
		Assert.Equal(idle, Rates());
	}

	/// <summary>
	/// Returns the text drawn just after the named image. If the image is not shown, FindIndex
	/// gives -1, and the first control's text is returned.
	/// </summary>
	static string GUIText(string image)
	{
		Play.Do("show");
		int i = GUI.Shown.FindIndex(c => c.kind == "image" && c.text == image);
		return GUI.Shown[i + 1].text;
	}

	[Fact]
	public void SleepAndThePillowRefillAndWakingUndoesThem()
	{
		Play.NewGame();
		Play.Data.shop[0].items[1].stat = true;
		Play.Data.pillow = 2;
		Play.Do("click Bed", "wait 3");
		float[] awake = Rates();
		Play.Do("press Sleep", "wait 0.1");
		Assert.Equal(3, Cont.use.player.cAction2);
		// Sleep refills energy at five times the idle drain and mood at twice it; action number 3
		// marks sleeping.
		Assert.Equal(new[] { awake[0], awake[1] * -5, awake[2] * -2 }, Rates());
		Play.Do("wait 10");
		// With a pillow on, pillowTimer[1] counts sleep time, about 10 s here.
		Assert.InRange(Play.Data.pillowTimer[1], 9.9f, 10.2f);
		Play.Do("click Floor 1 0 -5", "wait 0.1");
		Assert.Equal(awake, Rates());
	}

	[Fact]
	public void ThePillowTurnsOnlyAfterADayAndComesOffAndASpareOneGoesOn()
	{
		Play.NewGame();
		Play.Data.shop[0].items[0].stat = Play.Data.shop[0].items[2].stat = true;
		Play.Data.pillow = 1;
		Play.Data.pillowTimer[0] = 3600;
		// PillowReset applies the pillow values set above to the bed before the menu is opened.
		Cont.use.PillowReset();
		Play.Do("click Bed", "wait 3");
		Play.Open("Pillow");
		Play.Do("press Turn over", "wait 0.1");
		Assert.Equal("Error", Cont.use.helpText[0]);
		// Worked example: the timer stands at 3600 s and turning needs 86400, so (86400 - 3600) /
		// 3600 = 23 hours are left.
		Assert.Equal("You can turn the pillow over in 23 hours.", Cont.use.helpText[1]);
		Assert.False(Play.Data.pillowBack);
		Play.Data.pillowTimer[0] = 86401;
		Play.Do("press Back", "wait 0.3", "click Bed", "wait 0.3");
		Play.Open("Pillow");
		Play.Do("press Turn over", "wait 0.1");
		Assert.True(Play.Data.pillowBack);
		// Turning swaps the pillow's texture to its back side.
		Assert.Equal("pillow1 back", Cont.use.pillows[0].GetComponent<Renderer>().material.mainTexture.name);
		Play.Do("click Bed", "wait 0.3");
		Play.Open("Pillow");
		Play.Do("press Take off", "wait 0.1");
		Assert.Equal(0, Play.Data.pillow);
		Assert.False(Cont.use.pillows[0].activeSelf);
		Play.Do("click Spare pillows", "wait 2", "press Orthopaedic pillow", "wait 0.1");
		// Choosing the orthopaedic spare puts on pillow number 3.
		Assert.Equal(3, Play.Data.pillow);
	}

	[Fact]
	public void LampsAndTheWindowSwitchAndShowIt()
	{
		Play.NewGame();
		bool lamp = Play.Data.lamp;
		Play.Do("click Room lamp switch", "wait 3");
		Assert.Equal(!lamp, Play.Data.lamp);
		Assert.Equal(!lamp, Cont.use.lTurn.lightObj.activeSelf);
		Play.Do("click Bed", "wait 3", "press Table lamp", "click Bed", "wait 0.5", "show");
		Assert.True(Play.Data.lampStat[0]);
		Assert.Contains("green button Table lamp", Play.Screen());
		Play.Do("click Window", "wait 4");
		Assert.True(Play.Data.windowOpen);
		// The open window draws the curtain to 0.15 of its width.
		Assert.Equal(0.15f, GameObject.Find("Curtain").transform.localScale.x, 3);
		// At night, with the room lamp off and the room dark, Cont offers night vision and the lamp.
		Play.Do("click Window", "wait 4");
		// SetTime(1) makes it night, and the lamp is switched off if night turned it on, so the
		// room is dark.
		Cont.use.SetTime(1);
		if (Play.Data.lamp)
			Play.Do("click Room lamp switch", "wait 3");
		Play.Do("click Floor 0 0 -5", "wait 2", "press Night vision");
		Assert.True(Cont.use.sleepStat);
		Play.Do("wait 0.1");
		Assert.True(Play.Room<NightVision>().enabled);
		Play.Do("press Lamp", "wait 3");
		Assert.True(Play.Data.lamp);
	}

	[Fact]
	public void DayAndNightFollowTheClockAndTheSeason()
	{
		Play.NewGame();
		var t = TimeCont.use.time;
		// The daytime state cTime is 0 from 7:00 through 20:59 and 1 otherwise.
		Assert.Equal(t[2] >= 7 && t[2] <= 20 ? 0 : 1, Cont.use.cTime);
		// Days of the year up to 59 or from 335 count as winter and change the cloud texture.
		bool winter = t[1] <= 59 || t[1] >= 335;
		Assert.Equal(winter ? "cloud winter" : "cloud", Cont.use.cloud.material.mainTexture.name);
		// specialObjects[1] shows only in the first seven days of the year and from day 357.
		Assert.Equal(t[1] <= 7 || t[1] >= 357, Cont.use.specialObjects[1].activeSelf);
		Cont.use.SetTime(1);
		Assert.True(Play.Data.lamp);
		Assert.Equal("window night", Cont.use.windowRenderer.material.name);
		Cont.use.SetTime(0);
		Assert.False(Play.Data.lamp);
		Assert.True(GameObject.Find("Sun").activeSelf);
	}

	[Fact]
	public void AKnockLeftOpenDrainsTheMoodAHundredTimesAsFastWhileAway()
	{
		Play.NewGame();
		Play.Data.doorEvent = 1;
		Cont.use.player.states[2].current = 200000;
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
		Cont.use.Push(2);
		// With a knock left at the door, mood drains at 100 units a second: 200000 / 100 gives the
		// 2000 s delay of the run-out reminder.
		Assert.Contains(Assets.SimpleAndroidNotifications.NotificationManager.Scheduled, n => n.text == "One of your needs has run out!" && (int)n.delay.TotalSeconds == 2000);
		Play.Do("quit");
		double lived = Play.Data.allTime;
		Play.Away(System.TimeSpan.FromHours(1));
		Play.Do("wait 0.1");
		Assert.True(Cont.use.player.dead);
		// Though the player was away an hour, the life ends when the mood runs out, so lifetime
		// grows by only about 2000 s.
		Assert.InRange(Play.Data.allTime - lived, 1995, 2005);
	}

	[Fact]
	public void ANeedAtZeroEndsTheLifeAndNootropsOrANewGameRevive()
	{
		Play.NewGame();
		Play.Data.money = 100;
		Play.Data.nootrop = 2;
		Cont.use.player.states[0].current = 2;
		// Food at 2 runs out within the 3 s wait, and the player dies.
		Play.Do("wait 3", "show");
		Assert.True(Cont.use.player.dead);
		Assert.Equal("You died", Cont.use.helpText[0]);
		Play.Do("press OK", "wait 0.5", "show");
		Assert.Contains("button Revival ($0.99)", Play.Screen());
		Play.Do("press Revival ($0.99)", "wait 0.5");
		Assert.Equal("Reason: PaymentDeclined", Cont.use.helpText[1]);
		// Two nootropics are not enough for the revival, which costs three, so the player stays
		// dead.
		Play.Do("press Back", "wait 0.5", "press OK", "wait 0.5", "press Use Nootropic (3 - left: 2)", "wait 0.5");
		Assert.True(Cont.use.player.dead);
		Play.Data.nootrop = 3;
		Play.Do("press Use Nootropic (3 - left: 2)", "wait 2.5");
		Assert.False(Cont.use.player.dead);
		Assert.Equal(0, Play.Data.nootrop);
		Assert.Equal(50, Play.Data.money);
		// Revival refills food to the full 259200, less the wait, and takes 50 of the 100 money.
		Assert.InRange(Cont.use.player.states[0].current, 259190, 259200);
		Assert.Equal("Revival", Cont.use.helpText[0]);
		// Energy at 1 runs out at once, so the player dies again and the death dialog offers a new
		// game.
		Cont.use.player.states[1].current = 1;
		Play.Do("press Back", "wait 2", "press OK", "wait 0.5", "press New game", "wait 1");
		Assert.False(Cont.use.loaded);
		Assert.Equal("Welcome!", Cont.use.helpText[0]);
	}
}
