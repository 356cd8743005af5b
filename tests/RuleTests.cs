/*
 * Checks three rules through the running game: the date difference kept by TimeCont, the text
 * built by TextTimer and TextCase on Cont, and how Start pads a save that has fewer entries than
 * the game expects.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void DateDiffBorrowsAcrossFieldsAndReadsTheSaveBack()
	{
		Play.Start();
		var t = TimeCont.use;
		// Fields run year, day of year, hour, minute, second.
		t.time = new[] { 2026, 100, 0, 0, 5 };
		t.SaveDate();
		// SaveDate writes each field followed by a semicolon under the "date" key.
		Assert.Equal("2026;100;0;0;5;", PlayerPrefs.GetString("date"));
		t.time = new[] { 2026, 101, 1, 2, 3 };
		t.LoadSaveDate();
		Assert.Equal(new[] { 2026, 100, 0, 0, 5 }, t.oldTime);
		// 1 day 1 h 2 min 3 s minus 5 s borrows down to seconds: 24 h + 1 h + 1 min + 58 s.
		Assert.Equal(86400 + 3600 + 60 + 58, t.diffInSeconds);
		t.time = new[] { 2026, 99, 0, 0, 0 };
		t.DateDiff();
		// A current date before the saved one gives zero, not a negative difference.
		Assert.Equal(0, t.diffInSeconds);
		// Across New Year the borrow adds the length of the year that was left.
		t.time = new[] { 2026, 365, 0, 0, 0 };
		t.SaveDate();
		t.time = new[] { 2027, 1, 0, 0, 0 };
		t.LoadSaveDate();
		Assert.Equal(86400, t.diffInSeconds);
	}

	[Fact]
	public void TextTimerLeavesOutZeroPartsAndPicksPluralForms()
	{
		Play.Start();
		Play.Do("wait 0.1");
		Assert.Equal("1 day, 1 hour, 1 minute.", Cont.use.TextTimer(90061));
		Assert.Equal("2 days, 5 minutes.", Cont.use.TextTimer(2 * 86400 + 300));
		Assert.Equal("45 seconds.", Cont.use.TextTimer(45));
		// Forms are given as one, few and many; 21 takes the first, while 13 and 0 take the last.
		string[] forms = { "день", "дня", "дней" };
		Assert.Equal("день", Cont.use.TextCase(21, forms));
		Assert.Equal("дня", Cont.use.TextCase(112, forms));
		Assert.Equal("дней", Cont.use.TextCase(13, forms));
		Assert.Equal("дней", Cont.use.TextCase(0, forms));
	}

	[Fact]
	public void StartPadsAShortSave()
	{
		string save = "{\"name\":\"Old\",\"states\":[200000,200000,200000],\"eat\":{},\"loan\":{},\"posters\":[0,0,0]," +
			"\"pillowTimer\":[],\"shop\":[{\"name\":\"\",\"items\":[{\"stat\":true}]}],\"events\":[1],\"lampStat\":[]}";
		Play.Start("{\"pl\":" + System.Text.Json.JsonSerializer.Serialize(save) + "}");
		Play.Do("wait 0.1");
		var d = Play.Data;
		Assert.True(Cont.use.loaded);
		Assert.Equal(3, d.shop.Length);
		// The one saved shop group keeps its bought item while two groups are added, giving 3, 3
		// and 1 items.
		Assert.Equal(new[] { 3, 3, 1 }, Array.ConvertAll(d.shop, s => s.items.Length));
		Assert.True(d.shop[0].items[0].stat);
		Assert.Equal(11, d.events.Length);
		Assert.Equal(1, d.events[0]);
		Assert.Equal(3, d.pillowTimer.Length);
		Assert.Equal(2, d.lampStat.Length);
		Assert.Empty(Engine.Errors);
	}
}
