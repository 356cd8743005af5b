// The start: builds the room through the engine stand-in, as a scene load would, runs frames and
// reads one command a line from standard input, or from the file named as the argument.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Reads from the file named by the first argument, or else from standard input; any
		// further arguments are ignored.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Start();
		string line;
		// Stops at the end of input, or as soon as Engine.Quitted is set, so lines after a quit
		// are not read.
		while (!Engine.Quitted && (line = input.ReadLine()) != null)
			Run(line, Console.Out);
		return 0;
	}

	/// <summary>Gives the engine the room builder and loads the room.</summary>
	public static void Start()
	{
		Engine.Builder = Room.Build;
		Engine.Load();
	}

	public static void Frames(float seconds)
	{
		// Converts seconds to frames at the current deltaTime, rounded and never fewer than one:
		// 1.5 s at 0.02 s per frame is 75 frames, and wait 0 still runs one frame.
		int n = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
		for (int i = 0; i < n && !Engine.Quitted; i++)
			Engine.Frame();
	}

	static void Flush()
	{
		// Runs one frame so that a tap, drag or key is taken in, then keeps running frames while
		// input is still pending, stopping if the engine quits.
		do
			Engine.Frame();
		while (Engine.InputPending && !Engine.Quitted);
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same under any locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command line.</summary>
	public static void Run(string line, TextWriter output)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped without being echoed.
		if (line == "" || line.StartsWith("#"))
			return;
		output.WriteLine("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "wait":
				Frames(F(w[1]));
				break;
			case "click":
				{
					// A name may contain spaces, and with at least five words in all, three
					// trailing numbers give the hit point: 'click Meal 1 -2.6 1.1 -5.3' taps Meal
					// 1 at (-2.6, 1.1, -5.3).
					bool at3 = w.Length >= 5 && w.Skip(w.Length - 3).All(x => float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
					string name = at3 ? string.Join(" ", w.Skip(1).Take(w.Length - 4)) : rest;
					GameObject g = GameObject.Find(name);
					if (g == null)
					{
						output.WriteLine("no object " + name);
						return;
					}
					// Without coordinates, the tap lands on the object's own position.
					Vector3 at = at3 ? new Vector3(F(w[^3]), F(w[^2]), F(w[^1])) : g.transform.position;
					Engine.Tap(g, at);
					Flush();
					break;
				}
			case "drag":
				Engine.Drag(F(w[1]));
				Flush();
				break;
			case "press":
				{
					// #n passes the index n, and anything else passes the rest of the line as
					// button text. One frame lets OnGUI draw and take the press; a press still
					// pending after that frame is cancelled and reported.
					bool found = rest.StartsWith("#") && int.TryParse(rest.Substring(1), out int n) ? GUI.Press(n) : GUI.Press(rest);
					Engine.Frame();
					if (GUI.PressPending)
					{
						GUI.CancelPress();
						output.WriteLine(found ? "the button was gone" : "no button " + rest);
					}
					break;
				}
			case "type":
				GUI.Type(rest);
				Engine.Frame();
				break;
			case "key":
				Engine.KeyEscape();
				Flush();
				break;
			case "show":
				Engine.Frame();
				// Empty labels are skipped and newlines are escaped, so each control prints on one
				// line.
				for (int i = 0; i < GUI.Shown.Count; i++)
					if (GUI.Shown[i].text != "" || GUI.Shown[i].kind != "label")
						output.WriteLine("[" + i + "] " + GUI.Shown[i].kind + " \"" + GUI.Shown[i].text.Replace("\n", "\\n") + "\"");
				break;
			case "screen":
				Screen.width = (int)F(w[1]);
				Screen.height = (int)F(w[2]);
				break;
			case "pause":
				Engine.Pause(true);
				Engine.Frame();
				break;
			case "resume":
				Engine.Pause(false);
				Engine.Frame();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command " + w[0]);
				break;
		}
	}
}
