// Stand-in for the Unity engine's rendering, sound, animation, camera and physics components. They
// keep their state (names, textures, clip playing, volumes on or off); nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Art is blank: a texture is only its name.</summary>
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}
	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}
	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture mainTexture => textures.TryGetValue("_MainTex", out Texture t) ? t : null;
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get => mat ??= new Material(name); set => mat = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Keeps the name of the clip that plays.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing = "";
		public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
		public bool Play(string clip) { playing = clip; return true; }
		public void CrossFade(string clip, float fade) { playing = clip; }
		public void Stop() { playing = ""; }
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		static float Scale => Screen.width / 10f;
		/// <summary>A plain linear mapping around the camera, so that world GUI lands on the screen.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * Scale, Screen.height / 2f + (p.y - c.y) * Scale, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, new Vector3(0, 0, 1));
	}

	/// <summary>Physics is not rebuilt: a ray hits the collider of the object that the last tap named.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Collider c = Input.rayTarget != null ? Input.rayTarget.GetComponent<Collider>() : null;
			if (c == null)
				return false;
			hit.collider = c;
			hit.point = Input.rayPoint;
			return true;
		}
	}
}
