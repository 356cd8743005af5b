/*
 * Plays the game through Play's host commands and checks food orders, coffee, the daily event,
 * loans and the daily gift against GameData, the help texts and scene objects. Each test starts
 * its own game, either through Play.NewGame or through Only, which rigs the event table so that a
 * single event can be chosen. Needs are written as a percentage times 2592, so a full need is
 * 259200. The waits let the game's timers run for real seconds before each check.
 */
using System;
using UnityEngine;
using Xunit;

public class FoodDoorTests
{
	/// <summary>A new game whose daily event can only be the one at index.</summary>
	static void Only(int index, Action<MainEventWithConditions[]> change = null)
	{
		Play.Start(noEvent: false);
		var events = Play.Room<EventsCont>().events;
		// Every other event is given a money threshold of int.MaxValue that no player reaches,
		// which leaves index as the only candidate.
		for (int i = 0; i < events.Length; i++)
			events[i].minMoney = i == index ? 0 : int.MaxValue;
		events[index].minAllTime = 0;
		events[index].timeLimit = new Vector2(0, 0);
		// The change runs after the table is rigged but before the tutorial is played, so its
		// edits are already in place when the event is chosen.
		change?.Invoke(events);
		Play.Do("wait 1", "type Alex", "press OK", "press Next", "press OK", "wait 10");
	}

	[Fact]
	public void AMealIsOrderedComesThroughTheDoorAndIsEatenAtTheComputer()
	{
		Play.NewGame();
		Play.Data.money = 10;
		Play.Do("click Computer", "wait 2");
		Play.Open("Food");
		// With 10 in hand, the pizza order is refused and nothing is ordered.
		Play.Do("press Pizza", "wait 0.5", "press Yes", "wait 0.5");
		Assert.Equal("Not enough money", Cont.use.helpText[0]);
		Assert.False(Play.Data.eat.order);
		Play.Data.money = 300;
		Play.Do("press Back", "wait 0.3", "click Computer", "wait 0.3");
		Play.Open("Food");
		Play.Do("press Steak dinner", "wait 0.5");
		Assert.Equal("250 ₽. Food +80%, mood +40%.\nOrder?", Cont.use.helpText[1]);
		Play.Do("press Yes", "wait 2");
		Assert.True(Play.Data.eat.order);
		// The delivery timer starts at 600 s, the 10 minutes in the text, less the 2 s waited
		// since ordering.
		Assert.InRange(Play.Data.eat.timer, 597, 600);
		Assert.Equal(50, Play.Data.money);
		Assert.Equal("The food is on its way.\nArrives in 10 minutes.", Cont.use.helpText[1]);
		// Setting the timer to 0.1 lets the meal arrive during the next waits, without the test
		// running for ten minutes.
		Play.Data.eat.timer = 0.1f;
		Play.Do("press Back", "wait 0.3", "click Door", "wait 4");
		Assert.True(Cont.use.eatBag.activeSelf);
		Assert.True(Play.Data.eat.stat && !Play.Data.eat.order);
		var needs = Cont.use.player.states;
		needs[0].current = 20 * 2592;
		needs[2].current = 50 * 2592;
		Play.Do("click Computer", "wait 3");
		Play.Open("Food");
		Play.Do("press Steak dinner", "wait 0.5");
		Assert.EndsWith("Use?", Cont.use.helpText[1]);
		Play.Do("press Yes", "wait 8");
		Assert.False(Play.Data.eat.stat || Cont.use.eatBag.activeSelf);
		// Worked example: food starts at 20% and gains 80%, giving 100% (259200); mood starts at
		// 50% and gains 40%, giving 90%. The 40-unit slack covers what drains during the 8 s wait.
		Assert.InRange(needs[0].current, 100 * 2592 - 40, 100 * 2592);
		Assert.InRange(needs[2].current, 90 * 2592 - 40, 90 * 2592);
	}

	[Fact]
	public void CoffeeShowsAnAdAndTheReloadGivesAnHourOfDoubleSpeed()
	{
		Play.NewGame();
		Play.Do("click Coffee cup", "wait 0.5", "press Coffee", "wait 2");
		// 3600 s is the hour of double speed; the 2 s waited since the press account for the lower
		// bound.
		Assert.InRange(Play.Data.speedTime, 3590, 3600);
		Assert.Equal(25, Play.Data.money);
		Assert.Equal("Speed-up", Cont.use.helpText[0]);
		// A second coffee within that hour is refused, not stacked.
		Play.Do("press Back", "wait 0.3", "click Coffee cup", "wait 0.5", "press Coffee", "wait 0.1");
		Assert.StartsWith("A speed-up is already running.", Cont.use.helpText[1]);
	}

	[Fact]
	public void TheDailyEventIsOneWhoseConditionsHold()
	{
		Only(4);
		Assert.Equal("Mum called to chat. You feel better.", Cont.use.helpText[1]);
		// time[1] is the day of the year, so this checks that today is marked as having had its
		// event.
		Assert.Equal(TimeCont.use.time[1], Play.Data.lastEventDay);
		var events = EventsCont.use;
		Play.Data.events[0] = 1;
		Assert.False(events.CheckEventCondition(new[] { new Vector3(0, 1, 0) }, 0));
		Assert.True(events.CheckEventCondition(new[] { new Vector3(0, 1, 1) }, 0));
		Assert.False(events.CheckEventCondition(new[] { new Vector3(0, 2, 1) }, 0));
		Assert.True(events.CheckEventCondition(new Vector3[0], 1));
		// A knock waits at the door; a running loan, a short life and the hour rule events out.
		Only(8);
		// The door event is stored one above the event's index: event 8 gives 9.
		Assert.Equal(9, Play.Data.doorEvent);
		Assert.Equal("Knock-knock", Cont.use.helpText[0]);
		Only(0, e =>
		{
			var data = Play.Room<Cont>().data;
			data.loan.num = 1;
			data.loan.timer = 86400;
			e[4].minMoney = e[5].minMoney = 0;
			e[4].minAllTime = 1e9f;
			int hour = DateTime.Now.Hour;
			e[5].timeLimit = new Vector2(hour + 1, hour + 2);
		});
		// Event 0 is ruled out by the running loan, event 4 by its lifetime threshold and event 5
		// by an hour window that starts next hour. So no event is shown, and the day is left
		// unmarked.
		Assert.Equal("", Cont.use.helpText[0]);
		Assert.NotEqual(TimeCont.use.time[1], Play.Data.lastEventDay);
	}

	[Fact]
	public void TheDailyEventsAnswersDoTheirWork()
	{
		Only(8);
		Play.Do("press Back", "click Door", "wait 4", "press Open", "wait 2");
		Assert.True(Cont.use.eatBag.activeSelf && Play.Data.eat.stat);
		Assert.Equal(2, Play.Data.cEat);
		// events[index] records the answer: 1 for taking it, as here and for "Eat it" below, and 2
		// for "Refuse".
		Assert.Equal(1, Play.Data.events[8]);
		Play.Do("press Back", "wait 1");
		Assert.Equal("close", Play.Room<Door>().GetComponent<Animation>().playing);
		Only(6);
		Play.Do("press Back", "click Door", "wait 4", "press Refuse", "wait 0.5");
		Assert.Equal(2, Play.Data.events[6]);
		Only(6);
		var needs = Cont.use.player.states;
		Play.Do("press Back", "click Door", "wait 4", "press Eat it", "wait 7");
		Assert.Equal(1, Play.Data.events[6]);
		Assert.Equal("Spice", Cont.use.helpText[0]);
		// The spice is no meal: the food stays, the mood halves, and the door closes.
		Play.Do("press Back", "wait 3");
		Assert.InRange(needs[0].current, 74 * 2592, 75 * 2592);
		Assert.InRange(needs[2].current, 36 * 2592, 38 * 2592);
		Assert.Equal("close", Play.Room<Door>().GetComponent<Animation>().playing);
		Only(9);
		Play.Do("press OK", "wait 0.5");
		Assert.Equal("Half an hour lost. Your mood is worse.", Cont.use.helpText[1]);
		Only(3);
		Play.Do("press Open the window", "wait 5");
		Assert.True(Play.Data.windowOpen);
		Assert.Equal(1, Play.Data.events[3]);
		Assert.Equal("Fresh air came in. Much better!", Cont.use.helpText[1]);
		Only(10);
		Play.Do("press Answer", "wait 1");
		Assert.Equal(1, Play.Data.events[10]);
		// Engine.Errors collects errors logged during the run, so this checks the whole chain of
		// answers above.
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALoanIsPaidBackAtTheDoorOrLostByItsChance()
	{
		Play.NewGame();
		// A coof of 100 makes the repayment certain; the -1 set on the second loan makes the loss
		// certain.
		EventsCont.use.loans[0].coof = 100;
		Play.Data.loan.num = 1;
		Play.Data.loan.timer = 1;
		// With the timer at 1 s, waiting 1.5 s lets the loan come due.
		Play.Do("wait 1.5");
		Assert.Equal("The neighbour paid you back!\nWaiting at the door: ", Cont.use.helpText[1]);
		Play.Do("press Back", "wait 0.3", "click Door", "wait 5");
		Assert.Equal(0, Play.Data.loan.num);
		Assert.Equal(120, Play.Data.money);
		// loan.num picks a loan one-based: num 2 uses loans[1].
		EventsCont.use.loans[1].coof = -1;
		Play.Data.loan.num = 2;
		Play.Data.loan.timer = 1;
		Play.Do("wait 1.5");
		Assert.Equal("The neighbour did not pay you back.\nYou will not see that money again.", Cont.use.helpText[1]);
		Assert.Equal(0, Play.Data.loan.num);
		// A later loan waits for its own timer: opening the door before then pays nothing.
		Play.Data.loan.num = 1;
		Play.Data.loan.timer = 1000;
		// After 7 s the 1000 s timer is still running, so the door pays nothing and the money
		// stays at 120.
		Play.Do("press Back", "wait 0.3", "click Floor 0 0 -5", "wait 2", "click Door", "wait 5");
		Assert.Equal(1, Play.Data.loan.num);
		Assert.Equal(120, Play.Data.money);
	}

	[Fact]
	public void TheGiftStreakCyclesEveryTenDaysAndAMissedDayResetsIt()
	{
		Play.NewGame();
		var t = TimeCont.use;
		// oldTime is the date of the last visit. Setting its day to one before today makes
		// GiftEveryDay treat this as a return on the next day.
		t.oldTime = (int[])t.time.Clone();
		t.oldTime[1] = t.time[1] - 1;
		Play.Data.giftNum = 10;
		Cont.use.GiftEveryDay();
		// A streak at 10 wraps to 1, and that gift is 50 ₽.
		Assert.Equal(1, Play.Data.giftNum);
		Assert.Equal("Thank you for coming back!\n+50 ₽\nCome back tomorrow for more.", Cont.use.helpText[1]);
		Play.Data.giftNum = 2;
		Cont.use.GiftEveryDay();
		Assert.Equal(3, Play.Data.giftNum);
		Assert.Equal(1, Play.Data.nootrop);
		Assert.Equal("Thank you for coming back!\n+1 nootropic\n+100 ₽", Cont.use.helpText[1]);
		Play.Do("wait 3");
		// The two gifts, 50 and 100, add up to 150 once the wait lets the money land.
		Assert.Equal(150, Play.Data.money);
		t.oldTime[1] = t.time[1];
		// A second call on the same day leaves the streak alone.
		Cont.use.GiftEveryDay();
		Assert.Equal(3, Play.Data.giftNum);
		// A gap of two days means a day was missed, so the streak drops to 0.
		t.oldTime[1] = t.time[1] - 2;
		Cont.use.GiftEveryDay();
		Assert.Equal(0, Play.Data.giftNum);
	}
}
