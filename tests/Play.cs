using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the room as the host does, with its own PlayerPrefs file, and plays host commands.</summary>
public static class Play
{
	public static string Prefs;

	/// <summary>A fresh player on the given save ("" for a new game); noEvent holds today's event back.</summary>
	public static void Start(string save = null, bool noEvent = true)
	{
		Prefs = Path.Combine(Path.GetTempPath(), "life-" + Guid.NewGuid() + ".json");
		if (save != null)
			File.WriteAllText(Prefs, save);
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		Engine.Reset();
		Localization.use = null;
		UnityPurchasing.Clear();
		NotificationManager.CancelAll();
		Program.Start();
		if (noEvent)
			Room<Cont>().data.lastEventDay = DateTime.Now.DayOfYear;
	}

	/// <summary>A new game past the tutorial.</summary>
	public static void NewGame()
	{
		Start();
		Do("wait 1", "type Alex", "press OK", "press Next", "press OK", "wait 0.5");
	}

	/// <summary>Starts again on the save that the last game left.</summary>
	public static void Restart(bool noEvent = true) { Start(File.ReadAllText(Prefs), noEvent); }

	public static T Room<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	public static GameData Data => Cont.use.data;

	public static string Do(params string[] lines)
	{
		var output = new StringWriter();
		foreach (var l in lines)
			Program.Run(l, output);
		return output.ToString();
	}

	/// <summary>Opens the sub-list of a menu entry: its "&gt;" button is drawn just before it.</summary>
	public static void Open(string entry)
	{
		Do("show");
		int i = GUI.Shown.FindIndex(c => c.kind.EndsWith("button") && c.text == entry);
		Xunit.Assert.True(i > 0, "no entry " + entry);
		Do("press #" + (i - 1), "wait 0.3");
	}

	public static string Date(DateTime t) => t.Year + ";" + t.DayOfYear + ";" + t.Hour + ";" + t.Minute + ";" + t.Second + ";";

	/// <summary>Moves the saved date back, as if the player had been away that long.</summary>
	public static void Away(TimeSpan away)
	{
		PlayerPrefs.SetString("date", Date(DateTime.Now - away));
		Restart();
	}

	public static string Screen() => string.Join("\n", GUI.Shown.Select(c => c.kind + " " + c.text));
}
