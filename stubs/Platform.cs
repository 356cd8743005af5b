// Stand-in for the Unity engine's platform services: Application, Screen, Input, PlayerPrefs (a JSON
// file), Resources (files beside the program), JsonUtility (handed on to System.Text.Json), Debug,
// QualitySettings, RenderSettings and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum SystemLanguage { English, Russian, Ukrainian, Belarusian, Japanese, German }
	public enum ScreenOrientation { AutoRotation, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>A desktop player, not Android or iPhone.</summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		/// <summary>
		/// This is always English whatever the system's language, unlike the engine, which reports
		/// the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string version => "1.0";
		public static string loadedLevelName => "Room";
		/// <summary>
		/// The level argument is ignored: at the end of the frame the host's builder rebuilds the
		/// same room, where the engine loads the named or numbered scene.
		/// </summary>
		public static void LoadLevel(int level) { Engine.RequestLoad(); }
		public static void LoadLevel(string level) { Engine.RequestLoad(); }
		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// This only prints the address, where the engine opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Input
	{
		struct State { public bool fire, fireUp, escape; public Vector3 mouse; public GameObject down; }
		static readonly Queue<State> frames = new Queue<State>();
		static State now;
		internal static GameObject rayTarget;
		internal static Vector3 rayPoint;

		public static Vector3 mousePosition => now.mouse;
		public static bool GetMouseButton(int button) => button == 0 && now.fire;
		public static bool GetButton(string name) => name == "Fire1" && now.fire;
		public static bool GetButtonUp(string name) => name == "Fire1" && now.fireUp;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && now.escape;

		internal static bool Pending => frames.Count > 0;
		internal static void Reset() { frames.Clear(); now = new State(); rayTarget = null; }
		internal static GameObject NextFrame()
		{
			now = frames.Count > 0 ? frames.Dequeue() : new State { mouse = now.mouse };
			return now.down;
		}
		static Vector3 Centre => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		internal static void Tap(GameObject target, Vector3 point)
		{
			rayTarget = target;
			rayPoint = point;
			frames.Enqueue(new State { fire = true, mouse = Centre, down = target });
			frames.Enqueue(new State { fireUp = true, mouse = Centre });
		}
		internal static void Drag(float dx)
		{
			rayTarget = null;
			const int steps = 10;
			for (int i = 0; i <= steps; i++)
				frames.Enqueue(new State { fire = true, mouse = Centre + new Vector3(dx * i / steps, 0, 0) });
			frames.Enqueue(new State { fireUp = true, mouse = Centre + new Vector3(dx, 0, 0) });
		}
		internal static void Escape() { frames.Enqueue(new State { escape = true, mouse = now.mouse }); }
	}

	/// <summary>Strings and ints kept in PlayerPrefs.json in the current folder, or in the file that
	/// the environment variable PLAYERPREFS names; written at each change.</summary>
	public static class PlayerPrefs
	{
		static JsonObject values;
		static string loadedPath;
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "PlayerPrefs.json";
		static JsonObject Values
		{
			get
			{
				if (values == null || loadedPath != Path)
				{
					loadedPath = Path;
					values = File.Exists(loadedPath) ? JsonNode.Parse(File.ReadAllText(loadedPath)).AsObject() : new JsonObject();
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		static void Write() { File.WriteAllText(loadedPath, Values.ToJsonString(new JsonSerializerOptions { WriteIndented = true })); }

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static string GetString(string key) => Values[key] is JsonValue v && v.TryGetValue(out string s) ? s : "";
		public static int GetInt(string key) => Values[key] is JsonValue v && v.TryGetValue(out int i) ? i : 0;
		public static void SetString(string key, string value) { Values[key] = value; Write(); }
		public static void SetInt(string key, int value) { Values[key] = value; Write(); }
		public static void DeleteKey(string key) { Values.Remove(key); Write(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Text assets read from Resources/ beside the program; an asset's name is its file name without extension.</summary>
	public static class Resources
	{
		static string Root => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		static TextAsset Read(string file) => new TextAsset { name = System.IO.Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		public static Object Load(string path)
		{
			string dir = System.IO.Path.Combine(Root, System.IO.Path.GetDirectoryName(path) ?? "");
			string name = System.IO.Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
			return file == null ? null : Read(file);
		}
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = System.IO.Path.Combine(Root, path);
			if (!Directory.Exists(dir))
				return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Read).Where(type.IsInstanceOfType).ToArray();
		}
	}

	/// <summary>Public fields of [Serializable] classes, handed on to System.Text.Json.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
		/// <summary>
		/// System.Text.Json also writes public properties and ignores [Serializable], while the
		/// engine's JsonUtility writes only serializable fields.
		/// </summary>
		public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
		public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message + " (" + context + ")"); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class QualitySettings
	{
		public static string[] names = { "Low", "Medium", "High" };
		public static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Caching
	{
		/// <summary>
		/// This clears nothing and returns true, where the engine deletes its cached asset bundles.
		/// </summary>
		public static bool CleanCache() => true;
	}
}
