/*
 * Drives the shop and the door through simulated taps and waits on a fresh game. Orders are paid
 * at once and wait on a timer, the door hands out what has arrived or answers a knock event, and
 * owned posters are hung, moved, removed or cancelled on three slots.
 */
using UnityEngine;
using Xunit;

public class ShopDoorTests
{
	static void OpenShop()
	{
		Play.Do("click Computer", "wait 2", "press >", "press Online shop", "wait 1");
		Assert.True(Cont.use.shop);
	}

	[Fact]
	public void BuyingOrdersWithEnoughMoneyAndOpensTheNoMoneyEventWithout()
	{
		Play.NewGame();
		Play.Data.money = 400;
		OpenShop();
		Play.Do("press Pillows", "press Plain pillow: 300 ₽", "wait 2");
		var item = Play.Data.shop[0].items[0];
		Assert.True(item.order);
		// Two hours is 7200 s; the range allows for the seconds that pass during the waits.
		Assert.InRange(item.timer, 7190, 7200);
		Assert.Equal(100, Play.Data.money);
		Assert.Contains("The order arrives in 2 hours.", Play.Screen());
		// With 100 ₽ left, the 600 ₽ pillow is refused: no order is placed and no money is
		// charged.
		Play.Do("press Back", "press Soft pillow: 600 ₽", "wait 0.5");
		Assert.False(Play.Data.shop[0].items[1].order);
		Assert.Equal(100, Play.Data.money);
		Assert.Contains("Not enough money", Play.Screen());
	}

	[Fact]
	public void EscapeLeavesTheItemsThenTheShop()
	{
		Play.NewGame();
		OpenShop();
		Play.Do("press Posters", "show");
		Assert.Contains("Poster: Sea: 150 ₽", Play.Screen());
		// The first escape goes from the item list back to the group list and keeps the shop open;
		// the second escape closes it.
		Play.Do("key escape", "show");
		Assert.Contains("button Computers", Play.Screen());
		Assert.True(Cont.use.shop);
		Play.Do("key escape", "wait 1");
		Assert.False(Cont.use.shop);
	}

	[Fact]
	public void TheDoorHandsOutEachGroupsDelivery()
	{
		Play.NewGame();
		Play.Data.money = 6000;
		OpenShop();
		Play.Do("press Pillows", "press Soft pillow: 600 ₽", "press Back", "key escape", "press Posters", "press Poster: City: 150 ₽", "press Back",
			"key escape", "press Computers", "press New computer: 5000 ₽", "press Back", "key escape", "key escape", "wait 1");
		// Cuts each pending order's timer so all three arrive during the next wait.
		foreach (var shop in Play.Data.shop)
			foreach (var item in shop.items)
				if (item.order)
					item.timer = 0.5f;
		Play.Do("wait 1", "click Door", "wait 5");
		Assert.Equal("close", Play.Room<Door>().GetComponent<Animation>().playing);
		Assert.Equal(2, Play.Data.pillow);
		Assert.True(Cont.use.pillowArm.activeSelf);
		// cPoster holds the delivered poster's item index, 2 for City.
		Assert.Equal(2, Cont.use.cPoster);
		Assert.Equal(1, Play.Data.shop[2].cUse);
		Assert.Equal(1, Cont.use.shopComputer.pcNum);
		Assert.All(new[] { Play.Data.shop[0].items[1], Play.Data.shop[1].items[2], Play.Data.shop[2].items[0] }, i => Assert.True(i.stat && !i.order));
		// With the new computer, work drains the needs 2.5 times instead of 5, and stopping undoes it.
		Play.Do("press Back", "click Computer", "wait 2", "press Work", "wait 0.1");
		Assert.Equal(2.5f, Cont.use.player.states[1].coof, 3);
		// A restart resumes the work at the same rate.
		Play.Do("quit");
		Play.Restart();
		Play.Do("wait 3");
		Assert.Equal(2.5f, Cont.use.player.states[1].coof, 3);
		// Walking away stops the work and puts the rate back to 1.
		Play.Do("click Floor 1 0 -5", "wait 0.1");
		Assert.Equal(1f, Cont.use.player.states[1].coof, 3);
	}

	[Fact]
	public void AKnockIsAnsweredAtTheDoorAndItsAnswerClosesTheDoor()
	{
		Play.NewGame();
		Play.Data.money = 300;
		// A door event of 1 makes the door open on the neighbour's request.
		Play.Data.doorEvent = 1;
		Play.Do("click Door", "wait 4", "show");
		Assert.Contains("The neighbour asks for 100 ₽ until tomorrow.", Play.Screen());
		Assert.Equal("open", Play.Room<Door>().GetComponent<Animation>().playing);
		Play.Do("press Yes", "wait 2");
		Assert.Equal("close", Play.Room<Door>().GetComponent<Animation>().playing);
		Assert.Equal(0, Play.Data.doorEvent);
		// Saying yes lends 100 ₽: money goes from 300 to 200, one loan is recorded and the event
		// is cleared.
		Assert.Equal(1, Play.Data.loan.num);
		Assert.Equal(200, Play.Data.money);
	}

	[Fact]
	public void PostersArePlacedMovedRemovedAndCancelled()
	{
		Play.NewGame();
		// The shop's button for an owned poster that hangs nowhere leaves the shop for its placement.
		Play.Data.shop[1].items[1].stat = true;
		OpenShop();
		Play.Do("press Posters", "press Poster: Sea: yours", "wait 2");
		Assert.False(Cont.use.shop);
		Assert.Equal(1, Cont.use.cPoster);
		Play.Do("click Poster 3", "press Hang here", "wait 0.2");
		// Slots store the item index plus one, so Sea, at index 1, is stored as 2, and 0 marks an
		// empty slot.
		Assert.Equal(new[] { 0, 0, 2 }, Play.Data.posters);
		Play.Do("click Poster 3", "click Poster 1", "press Hang here", "wait 0.2");
		Assert.Equal(new[] { 2, 0, 0 }, Play.Data.posters);
		Play.Do("click Poster 1", "click Poster 2", "show");
		// While a slot is being chosen, the hovered slot previews the poster and its old slot
		// shows none.
		Assert.Equal(1, Cont.use.posters[1].imageNum);
		Assert.Equal(-1, Cont.use.posters[0].imageNum);
		// Back cancels the move, keeping the saved slots and ending the placement.
		Play.Do("press Back", "wait 0.2");
		Assert.Equal(new[] { 2, 0, 0 }, Play.Data.posters);
		Assert.Equal(new[] { 1, -1, -1 }, System.Array.ConvertAll(Cont.use.posters, p => p.imageNum));
		Assert.Equal(-1, Cont.use.cPoster);
		Play.Do("click Poster 1", "press Remove", "wait 0.2");
		Assert.Equal(new[] { 0, 0, 0 }, Play.Data.posters);
		Assert.False(Cont.use.posters[0].GetComponent<Renderer>().enabled);
		Assert.Empty(Engine.Errors);
	}
}
