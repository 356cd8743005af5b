// Stand-in for the Unity engine's player loop: scene load through the host's room builder, the life
// cycle in creation order, coroutines, end-of-frame destruction and level loads, pause and quit.
// Not Unity: a plain loop that runs a fixed step per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static bool building, loadRequested;
		/// <summary>Builds the room, as a scene load does; set by the host.</summary>
		public static System.Action Builder;
		/// <summary>True once Application.Quit has run.</summary>
		public static bool Quitted { get; private set; }
		/// <summary>Exceptions that the scripts threw, as the engine logs and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Forgets every object, coroutine and input, and the time: a new player.</summary>
		public static void Reset()
		{
			objects.Clear(); components.Clear(); coroutines.Clear(); toDestroy.Clear(); Errors.Clear();
			building = loadRequested = Quitted = false;
			Time.time = Time.timeSinceLevelLoad = 0;
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reload();
		}

		/// <summary>Runs the builder; Awake and OnEnable follow once it has returned, in creation order.</summary>
		public static void Load()
		{
			building = true;
			try { Builder(); }
			finally { building = false; }
			Time.timeSinceLevelLoad = 0;
			foreach (var c in components.ToList())
				if (c is Behaviour b)
					RefreshBehaviour(b);
		}

		internal static void Refresh(GameObject g)
		{
			if (building)
				return;
			foreach (var c in g.comps.ToList())
				if (c is Behaviour b)
					RefreshBehaviour(b);
			foreach (var t in g.transform.children.ToList())
				Refresh(t.gameObject);
		}

		static void RefreshBehaviour(Behaviour b)
		{
			if (b.destroyed)
				return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool live = active && b.enabled && !b.destroyed;
			if (live != b.live)
			{
				b.live = live;
				Call(b, live ? "OnEnable" : "OnDisable");
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static void Call(Component c, string name, params object[] args)
		{
			if (!(c is MonoBehaviour b))
				return;
			var key = (b.GetType(), name + args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null)
				return;
			try
			{
				if (m.Invoke(b, args) is IEnumerator e)
					b.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
		}

		static IEnumerable<MonoBehaviour> Live() => components.OfType<MonoBehaviour>().Where(b => b.live && !b.destroyed).ToList();

		/// <summary>One frame: Start before a behaviour's first Update, Update, coroutines, OnGUI, then the end of the frame.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			GameObject down = Input.NextFrame();
			foreach (var b in Live())
				if (!b.started && b.live)
				{
					b.started = true;
					Call(b, "Start");
				}
			if (down != null)
				foreach (var c in down.comps.ToList())
					Call(c, "OnMouseDown");
			foreach (var b in Live())
				if (b.started && b.live)
					Call(b, "Update");
			foreach (var c in coroutines.ToList())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (c.wait is WaitForSeconds ? Time.time >= c.resumeAt - 1e-4f : !(c.wait is Coroutine w) || w.done)
					Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			GUI.BeginFrame();
			foreach (var b in Live())
				if (b.live)
					Call(b, "OnGUI");
			GUI.EndFrame();
			EndOfFrame();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done)
				coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner))
				c.done = true;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				c.done = true;
				return;
			}
			object w = c.routine.Current;
			if (w is IEnumerator nested)
				w = StartCoroutine(c.owner, nested);
			c.wait = w;
			if (w is WaitForSeconds s)
				c.resumeAt = Time.time + s.seconds;
		}

		internal static void Destroy(Object o)
		{
			if (o != null)
				toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g)
			{
				foreach (var t in g.transform.children.ToList())
					DestroyNow(t.gameObject);
				foreach (var c in g.comps.ToList())
					DestroyNow(c);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				Call(c, "OnDestroy");
				c.destroyed = true;
				components.Remove(c);
			}
		}

		static void EndOfFrame()
		{
			foreach (var o in toDestroy.ToList())
				DestroyNow(o);
			toDestroy.Clear();
			if (loadRequested)
			{
				loadRequested = false;
				foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
					DestroyNow(g);
				coroutines.RemoveAll(c => c.owner.destroyed);
				Load();
			}
		}

		internal static void RequestLoad() { loadRequested = true; }

		internal static void Quit()
		{
			foreach (var b in Live())
				Call(b, "OnApplicationQuit");
			Quitted = true;
		}

		/// <summary>The application loses (true) or regains (false) the screen.</summary>
		public static void Pause(bool paused)
		{
			foreach (var b in Live())
				Call(b, "OnApplicationPause", paused);
		}

		/// <summary>A tap on the object: OnMouseDown on its behaviours, and a tap whose raycast hits its collider at point.</summary>
		public static void Tap(GameObject target, Vector3 point) { Input.Tap(target, point); }
		/// <summary>A swipe of dx pixels over a few frames.</summary>
		public static void Drag(float dx) { Input.Drag(dx); }
		public static void KeyEscape() { Input.Escape(); }
		public static bool InputPending => Input.Pending;
	}

	public static class Time
	{
		/// <summary>The fixed step of one frame.</summary>
		public static float deltaTime = 1f / 30;
		public static float time;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}
}
