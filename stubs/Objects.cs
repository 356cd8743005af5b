// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the scene graph, tags, components and messages that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();
		public static implicit operator bool(Object o) => o != null;

		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null)
				g.keep = true;
		}
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		/// <summary>The active components of type t, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type t)
		{
			var found = Engine.components.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
			Array a = Array.CreateInstance(t, found.Length);
			Array.Copy(found, a, found.Length);
			return (Object[])a;
		}
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal readonly List<Component> comps = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			comps.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool v)
		{
			if (activeSelfFlag == v)
				return;
			activeSelfFlag = v;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.owner = this;
			comps.Add(c);
			Engine.components.Add(c);
			Engine.Refresh(this);
			return c;
		}
		public Component GetComponent(Type t) => comps.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T GetComponent<T>() where T : class => comps.FirstOrDefault(c => !c.destroyed && c is T) as T;
		public bool CompareTag(string t) => tag == t;

		/// <summary>Calls the method of that name on every MonoBehaviour of the object: with the value
		/// where the method takes one parameter, else with none. An IEnumerator result runs as a coroutine.</summary>
		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		void Send(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (var b in comps.OfType<MonoBehaviour>().ToList())
			{
				var all = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == methodName).ToList();
				MethodInfo method = all.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
				if (method == null)
					continue;
				received = true;
				object[] args = new object[0];
				if (method.GetParameters().Length == 1)
				{
					Type p = method.GetParameters()[0].ParameterType;
					object arg = value;
					if (!hasValue || value == null)
						arg = p.IsValueType ? Activator.CreateInstance(p) : null;
					else if (!p.IsInstanceOfType(value))
						arg = Convert.ChangeType(value, p);
					args = new[] { arg };
				}
				object result = method.Invoke(b, args);
				if (result is IEnumerator e)
					b.StartCoroutine(e);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>A path such as "/Room/Window" starts at a root object; a plain name is any active object.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			var live = Engine.objects.Where(o => !o.destroyed).ToList();
			IEnumerable<GameObject> cands = path.StartsWith("/") || parts.Length > 1
				? live.Where(o => o.transform.parent == null && o.name == parts[0])
				: live.Where(o => o.name == parts[0] && o.activeInHierarchy);
			foreach (var c in cands)
			{
				Transform t = c.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.Find(parts[i]);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public Component GetComponent(Type t) => owner.GetComponent(t);
		public T GetComponent<T>() where T : class => owner.GetComponent<T>();
		public bool CompareTag(string t) => owner.tag == t;
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// This is stored per transform and never combined with the parent's rotation, unlike the
		/// engine's rotation, which is the world rotation through all parents.
		/// </summary>
		public Quaternion rotation;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				// Only the link changes and localPosition stays as it was, so the world position
				// jumps to the new parent's position plus it. Assigning parent in the engine keeps
				// the world position instead.
				parentTransform = value;
				value?.children.Add(this);
				Engine.Refresh(gameObject);
			}
		}
		public Vector3 position
		{
			// Only parent positions are summed here, while the engine also applies parent rotation
			// and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// This matches only a direct child's exact name, whereas the engine's Find also walks
		/// paths such as "a/b".
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => !c.destroyed && c.name == n);
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken, live, started;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	/// <summary>
	/// Yielding this resumes the routine in the next frame's coroutine pass, before that frame's
	/// OnGUI, rather than at the end of the current frame as in the engine.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal bool done;
	}
}
