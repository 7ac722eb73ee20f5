// The host's part of the stand-in engine, the one addition to Unity's surface: it registers what
// each scene holds, loads scenes, steps the frame loop, sets the input and the screen, delivers
// the contacts the missing physics would find, reads back what the engine remembers, and clears
// everything between runs. The example and the tests use it; the game's scripts never do.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandIn
	{
		public static void Reset()
		{
			Engine.Clear();
			Time.ticks = 0;
			Time.realTicks = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Time.captureFramerate = 0;
			Input.Clear();
			ScreenSize(1024, 768);
			PlayerPrefs.ints.Clear();
			Application.quitRequested = false;
			Application.urls.Clear();
			Application.screenshots.Clear();
			Debug.errors.Clear();
			Physics.ignoredLayers.Clear();
			Physics.ignoredPairs.Clear();
			AudioSource.atPoint.Clear();
			SceneManager.ClearLoaded();
			SceneManager.active = new Scene(-1, "");
			GUILayout.pressed = null;
			Random.InitState(1);
			Prime31.AdMobAndroid.Clear();
			Prime31.ChartboostAndroid.Clear();
		}

		// What the scene with this build index holds: the build runs at each load of the scene.
		public static void Scene(int buildIndex, string name, Action build)
		{
			Engine.scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}

		// Loads a scene at once, as the player does at start.
		public static void Load(int buildIndex)
		{
			Engine.LoadNow(buildIndex);
		}

		// Adds objects to the running scene: Awake runs once all of them exist.
		public static void Build(Action build)
		{
			Engine.Build(build);
		}

		// An object outside the scene (a prefab) for the scripts to Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.asset = true;
			prefab.keepOnLoad = true;
			return prefab;
		}

		public static T Asset<T>(string name) where T : Object
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = name;
			return asset;
		}

		// A sound with the length of its imported clip.
		public static AudioClip Clip(string name, float seconds)
		{
			AudioClip clip = Asset<AudioClip>(name);
			clip.seconds = seconds;
			return clip;
		}

		// An animation clip's length, as its imported clip has it.
		public static void Clip(Animation animation, string name, float seconds)
		{
			animation[name].length = seconds;
		}

		public static void Frame(float seconds = 0.02f)
		{
			Engine.Frame(seconds);
		}

		// Frames of the given length until that much real time has passed.
		public static void Run(float seconds, float step = 0.02f)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / step)); i++)
				Engine.Frame(step);
		}

		public static void ScreenSize(int width, int height)
		{
			Screen.SetResolution(width, height, true);
		}

		public static void Axis(string name, float value)
		{
			Input.axes[name] = value;
		}

		// Holds a button (by name), a key (KeyCode) or a mouse button (int) from the next frame on.
		public static void Hold(object input)
		{
			Input.held.Add(input);
		}

		public static void Release(object input)
		{
			Input.held.Remove(input);
		}

		public static void Mouse(Vector3 position)
		{
			Input.mouse = position;
		}

		public static void Touches(params Touch[] touches)
		{
			Input.touchList = touches;
		}

		public static void Tilt(Vector3 acceleration)
		{
			Input.tilt = acceleration;
		}

		// A GUILayout button with this label reports a press in the next frame's OnGUI.
		public static void PressGui(string label)
		{
			GUILayout.pressed = label;
		}

		// The trigger messages the physics would send: each object gets the other's collider.
		public static void TriggerEnter(GameObject a, GameObject b)
		{
			Pair("OnTriggerEnter", a, b);
		}

		public static void TriggerStay(GameObject a, GameObject b)
		{
			Pair("OnTriggerStay", a, b);
		}

		public static void TriggerExit(GameObject a, GameObject b)
		{
			Pair("OnTriggerExit", a, b);
		}

		static void Pair(string message, GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			a.SendMessage(message, cb, SendMessageOptions.DontRequireReceiver);
			b.SendMessage(message, ca, SendMessageOptions.DontRequireReceiver);
		}

		public static void CollisionEnter(GameObject a, GameObject b)
		{
			a.SendMessage("OnCollisionEnter", new Collision { other = b.GetComponent<Collider>() }, SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnCollisionEnter", new Collision { other = a.GetComponent<Collider>() }, SendMessageOptions.DontRequireReceiver);
		}

		// The hit a CharacterController's Move reports when it runs into another collider.
		public static void ControllerHit(GameObject mover, GameObject other, Vector3 moveDirection, Vector3 normal)
		{
			ControllerColliderHit hit = new ControllerColliderHit
			{
				other = other.GetComponent<Collider>(),
				direction = moveDirection,
				surfaceNormal = normal
			};
			mover.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
		}

		// The contact that the controller's next Move runs into: that Move reports it as
		// OnControllerColliderHit, with the move's direction, as Unity's does.
		public static void HitOnNextMove(GameObject mover, GameObject other, Vector3 normal)
		{
			mover.GetComponent<CharacterController>().ahead.Add(new KeyValuePair<Collider, Vector3>(other.GetComponent<Collider>(), normal));
		}

		public static bool QuitRequested
		{
			get { return Application.quitRequested; }
		}

		public static IList<string> OpenedUrls
		{
			get { return Application.urls; }
		}

		public static IList<string> Screenshots
		{
			get { return Application.screenshots; }
		}

		public static IList<string> Errors
		{
			get { return Debug.errors; }
		}

		public static IList<AudioClip> OneShots(AudioSource source)
		{
			return source.oneShots;
		}

		// The clips played with AudioSource.PlayClipAtPoint, and where.
		public static IList<KeyValuePair<AudioClip, Vector3>> ClipsAtPoint
		{
			get { return AudioSource.atPoint; }
		}

		public static bool LayersIgnored(int layer1, int layer2)
		{
			return Physics.LayersIgnored(layer1, layer2);
		}
	}
}
