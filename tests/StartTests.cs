/*
 * Plays the start of the game end to end: the tutorial of a new game, saving on quit and the
 * catch-up applied for the time away, tapping to walk or to open an object's menu, and the room's
 * small interactions and camera.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ANewGameRunsTheTutorialAndLeavesThePlayableRoom()
	{
		Play.Start(noEvent: false);
		// The wait lets the welcome events reach the name field.
		Play.Do("wait 12", "show");
		Assert.Contains("field ", Play.Screen());
		Assert.Equal("Welcome!", Cont.use.helpText[0]);
		Play.Do("type Alex", "press OK", "show");
		Assert.Contains("label Needs", Play.Screen());
		Play.Do("press Next", "press OK", "wait 0.5", "show");
		Assert.Equal("Alex", Play.Data.name);
		Assert.Equal("", Cont.use.helpText[0]);
		Assert.Contains("button Menu", Play.Screen());
		// The money box stays hidden until work starts.
		Assert.DoesNotContain("money box", Play.Screen());
		Play.Data.money = 5;
		Play.Do("click Computer", "wait 2", "press Work", "show");
		Assert.Contains("image action\nlabel Work", Play.Screen());
		Assert.Contains("image money box\nlabel 5 ₽", Play.Screen());
	}

	[Fact]
	public void QuitSavesAndTheNextStartAppliesTheTimeAwayAndTheDailyGift()
	{
		Play.NewGame();
		Play.Do("click Computer", "wait 2", "press Work", "wait 1", "quit");
		Assert.True(Engine.Quitted);
		Assert.True(PlayerPrefs.HasKey("date") && PlayerPrefs.HasKey("assembly-info"));
		var saved = ((GameData)JsonUtility.FromJson(PlayerPrefs.GetString("pl"), typeof(GameData)));
		// An action of 1 is saved for the running work.
		Assert.Equal(1, saved.action);
		Play.Away(TimeSpan.FromHours(1));
		Play.Do("wait 0.1");
		// One hour is 3600 s; the upper bound allows for the test's own waits.
		Assert.InRange(TimeCont.use.diffInSeconds, 3600, 3605);
		// An hour of work brings about 120 ₽.
		Assert.InRange(Play.Data.money - saved.money, 119, 121);
		// Work drains the needs five times as fast, offline as well.
		Assert.InRange(saved.states[0] - Cont.use.player.states[0].current, 5 * 3600, 5 * 3606);
		Assert.InRange(Play.Data.allTime - saved.allTime, 3600, 3606);
		// Less than a day away gives no daily gift yet.
		Assert.Equal(0, Play.Data.giftNum);
		// Pausing saves again, so the next money read is the amount the gift is added to.
		Play.Do("click Floor 1 0 -5", "wait 1", "pause");
		int money = ((GameData)JsonUtility.FromJson(PlayerPrefs.GetString("pl"), typeof(GameData))).money;
		Play.Away(TimeSpan.FromDays(1));
		Play.Do("wait 2");
		Assert.Equal(1, Play.Data.giftNum);
		Assert.Equal(money + 50, Play.Data.money);
		Assert.Equal("Daily gift, day: 1", Cont.use.helpText[0]);
	}

	[Fact]
	public void ATapOnTheFloorWalksThereAndAnObjectOpensItsMenuAndSubList()
	{
		Play.NewGame();
		var player = Cont.use.player;
		Play.Do("click Floor 2 0 -5", "wait 1");
		// The tap's x and z are reached while the height stays at 0.97.
		Assert.Equal(new Vector3(2, 0.97f, -5), player.transform.position);
		Play.Do("click Computer", "wait 2");
		// Action 2 belongs to the computer.
		Assert.Equal(2, player.cAction);
		Assert.True(Cont.use.shopComputer.co.MenuStat());
		Play.Open("Internet");
		Play.Do("show");
		Assert.Contains("label Internet:\n", Play.Screen());
		Assert.Contains("button Online shop", Play.Screen());
	}

	[Fact]
	public void RoomDetailsAnswerTheirTapsAndTheCameraScrollsOnlyInPortrait()
	{
		Play.NewGame();
		Play.Do("click Calendar");
		Assert.Equal("Calendar", Cont.use.helpText[0]);
		Play.Do("press Back", "click Hanging lamp");
		var lamp = GameObject.Find("Hanging lamp").GetComponent<Animation>();
		Assert.Equal("hitLamp", lamp.playing);
		Play.Do("wait 3");
		Assert.Equal("lamp", lamp.playing);
		var tv = GameObject.Find("TV").GetComponent<Renderer>().material;
		string frame = tv.mainTexture.name;
		Play.Do("wait 0.5");
		Assert.NotEqual(frame, tv.mainTexture.name);
		Play.Do("show");
		Assert.Contains("label FPS: 30", Play.Screen());
		Assert.Equal(90, GameObject.Find("Desk fan").transform.eulerAngles.y, 1);
		var camera = Camera.main.transform;
		float x = camera.position.x;
		Play.Do("drag -300", "wait 0.2");
		// In portrait, dragging left scrolls the camera to the right by more than 2 units.
		Assert.True(camera.position.x > x + 2);
		Play.Do("screen 1280 720", "wait 0.1");
		// Landscape centres the camera at x 0.
		Assert.Equal(0, camera.position.x);
		Play.Do("screen 720 1280");
	}
}
