// Stand-in for Unity's audio, animation, camera, rendering and GUI components: own code with
// Unity's names, holding state only (nothing is heard or drawn). Cameras project with a plain
// perspective; a GUITexture's HitTest tests its pixelInset.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds, as the imported sound has them: the host gives them (StandIn.Clip), else 1.
		internal float seconds = 1;

		internal AudioClip()
		{
		}
	}

	// A source playing a clip that does not loop stops once the clip's length has passed in real
	// time (sound is not slowed by timeScale).
	public class AudioSource : Behaviour
	{
		internal static readonly List<KeyValuePair<AudioClip, Vector3>> atPoint = new List<KeyValuePair<AudioClip, Vector3>>();
		internal List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;
		long playedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public float pitch { get; set; } = 1;
		public float spatialBlend { get; set; }

		public bool isPlaying
		{
			// Pitch is ignored here: the clip counts as ended after its length in seconds whatever
			// the pitch, while in Unity a higher pitch plays it faster and so ends it sooner.
			get { return playing && clip != null && (loop || Time.realTicks - playedAt < Time.Ticks(clip.seconds)); }
		}

		public void Play()
		{
			playing = true;
			playedAt = Time.realTicks;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShots = new List<AudioClip>(oneShots) { clip };
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			atPoint.Add(new KeyValuePair<AudioClip, Vector3>(clip, position));
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public sealed class AnimationState
	{
		internal long startedAt;
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public float length { get; internal set; } = 1;
	}

	// Legacy animation: states are made on first use by name; a clip that plays once ends after
	// its length (1 s unless the host gives one) at its speed, in scaled time. A clip that
	// CrossFade fades out plays on until the fade's length has passed.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Dictionary<string, long> fadingUntil = new Dictionary<string, long>();
		string current;

		public WrapMode wrapMode { get; set; }

		internal override void AfterClone()
		{
			states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed, wrapMode = s.Value.wrapMode, length = s.Value.length });
			fadingUntil = new Dictionary<string, long>(fadingUntil);
		}

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name makes a new state here, whereas Unity's indexer gives null for a
				// name with no clip.
				if (!states.ContainsKey(name))
					states = new Dictionary<string, AnimationState>(states) { { name, new AnimationState() } };
				return states[name];
			}
		}

		public bool IsPlaying(string name)
		{
			if (name == null || current != name && (!fadingUntil.ContainsKey(name) || Time.ticks >= fadingUntil[name]))
				return false;
			AnimationState s = this[name];
			WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			return mode != WrapMode.Once && mode != WrapMode.Default || (Time.ticks - s.startedAt) / 1e7 * Mathf.Abs(s.speed) < s.length;
		}

		public bool Play()
		{
			return states.Count > 0 && Play(current ?? states.Keys.First());
		}

		public bool Play(string animation)
		{
			fadingUntil.Clear();
			Begin(animation);
			// Returns true for any name, since states are made on demand; Unity returns false when
			// no clip of that name can be played.
			return true;
		}

		void Begin(string animation)
		{
			this[animation].startedAt = Time.ticks;
			current = animation;
		}

		// Unity's default fade is 0.3 s.
		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			if (current != animation && IsPlaying(current))
				fadingUntil[current] = Time.After(fadeLength);
			fadingUntil.Remove(animation);
			if (current != animation || !IsPlaying(animation))
				Begin(animation);
		}

		public void Stop()
		{
			current = null;
			fadingUntil.Clear();
		}

		public void Stop(string name)
		{
			if (current == name)
				current = null;
			fadingUntil.Remove(name);
		}

		public void Rewind()
		{
			if (current != null)
				this[current].startedAt = Time.ticks;
		}

		public void Rewind(string name)
		{
			this[name].startedAt = Time.ticks;
		}
	}

	public class Texture : Object
	{
		internal Texture()
		{
		}
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material()
		{
		}

		public Color color { get; set; } = new Color(1, 1, 1, 1);
		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset
		{
			get { return offsets.ContainsKey("_MainTex") ? offsets["_MainTex"] : new Vector2(0, 0); }
			set { offsets["_MainTex"] = value; }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}
	}

	public class Renderer : Component
	{
		Material own;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get { return own ?? (own = new Material()); }
		}

		internal override void AfterClone()
		{
			own = own == null ? null : new Material { color = own.color, mainTexture = own.mainTexture };
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize { get; set; } = 5;

		public static Camera main
		{
			get
			{
				return Engine.World().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Tan
		{
			get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); }
		}

		float Aspect
		{
			get { return Screen.height == 0 ? 1 : (float)Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (2 * position.x / Screen.width - 1) * Tan * Aspect;
			float y = (2 * position.y / Screen.height - 1) * Tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (p.z == 0)
				return new Vector3(0.5f, 0.5f, 0);
			return new Vector3((p.x / (p.z * Tan * Aspect) + 1) / 2, (p.y / (p.z * Tan) + 1) / 2, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 p = new Vector3((2 * position.x - 1) * Tan * Aspect * position.z, (2 * position.y - 1) * Tan * position.z, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect()
		{
			Rect inset = ((GUITexture)this).pixelInset;
			// The size comes from pixelInset alone and the transform's scale is not added, unlike
			// Unity, where a GUITexture's localScale adds that fraction of the screen size.
			return new Rect(inset.x + transform.position.x * Screen.width, inset.y + transform.position.y * Screen.height, inset.width, inset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}
}
