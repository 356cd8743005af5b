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

	public static string Screen() => string.Join("\n", GUI.Shown.Select(c => c.kind + " " + c.text));
}
