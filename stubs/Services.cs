// Stand-ins for outside packages: Unity Ads (an ad service: Show only says that an ad ran and takes
// the screen as a phone does), the Android notifications asset (keeps and prints each reminder),
// iTween (moves and turns an object over time), and the empty namespaces that the scripts' usings name.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;
		public static void Initialize(string gameId) { ready = true; }
		public static bool IsReady() => ready;
		public static void Show()
		{
			Console.WriteLine("Ad: an ad ran");
			Engine.Pause(true);
			Engine.Pause(false);
		}
	}
}

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, Message }

	public static class NotificationManager
	{
		/// <summary>The reminders scheduled since the last CancelAll: delay and text.</summary>
		public static readonly List<(TimeSpan delay, string title, string text)> Scheduled = new List<(TimeSpan, string, string)>();
		public static int SendWithAppIcon(TimeSpan delay, string title, string message, UnityEngine.Color color, NotificationIcon icon = NotificationIcon.Bell)
		{
			Scheduled.Add((delay, title, message));
			Console.WriteLine("Notification in " + delay + ": " + title + ": " + message);
			return Scheduled.Count;
		}
		public static void CancelAll() { Scheduled.Clear(); }
	}
}

namespace Boo.Lang { class Placeholder { } }
namespace UnityScript.Lang { class Placeholder { } }
namespace UnityEngine.SocialPlatforms { class Placeholder { } }

/// <summary>Moves or turns an object to a target over the given time, frame by frame.</summary>
public class iTween : UnityEngine.MonoBehaviour
{
	UnityEngine.Vector3 from, to;
	float duration, elapsed;
	bool rotate;

	static void Add(UnityEngine.GameObject target, UnityEngine.Vector3 to, float time, bool rotate)
	{
		var t = target.AddComponent<iTween>();
		t.rotate = rotate;
		t.from = rotate ? target.transform.eulerAngles : target.transform.position;
		t.to = to;
		t.duration = time;
	}
	public static void MoveTo(UnityEngine.GameObject target, UnityEngine.Vector3 position, float time) { Add(target, position, time, false); }
	public static void RotateTo(UnityEngine.GameObject target, UnityEngine.Vector3 angles, float time) { Add(target, angles, time, true); }

	void Update()
	{
		elapsed += UnityEngine.Time.deltaTime;
		float k = duration <= 0 ? 1 : UnityEngine.Mathf.Clamp01(elapsed / duration);
		UnityEngine.Vector3 v = from + (to - from) * k;
		if (rotate)
			transform.eulerAngles = v;
		else
			transform.position = v;
		if (k >= 1)
			Destroy(this);
	}
}
