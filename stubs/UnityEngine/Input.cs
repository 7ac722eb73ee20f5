// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: own code with Unity's names. The
// host sets what is held; a button, key or mouse button is "down" on the first frame it is held
// and "up" on the first frame it is released.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Home = 278
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<object> held = new HashSet<object>();
		static HashSet<object> heldBefore = new HashSet<object>();
		static HashSet<object> heldThisFrame = new HashSet<object>();
		internal static Touch[] touchList = new Touch[0];
		internal static Vector3 mouse;
		internal static Vector3 tilt;

		internal static void BeginFrame()
		{
			heldThisFrame = new HashSet<object>(held);
		}

		internal static void EndFrame()
		{
			heldBefore = heldThisFrame;
		}

		internal static void Clear()
		{
			axes.Clear();
			held.Clear();
			heldBefore.Clear();
			heldThisFrame.Clear();
			touchList = new Touch[0];
			mouse = Vector3.zero;
			tilt = Vector3.zero;
		}

		static bool Down(object input)
		{
			return heldThisFrame.Contains(input) && !heldBefore.Contains(input);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			// An axis the host has not set reads as 0 here, whereas Unity throws an
			// ArgumentException for an axis missing from its input settings.
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static float GetAxisRaw(string axisName)
		{
			// Gives the same value as GetAxis, since nothing is smoothed here; in Unity, GetAxis
			// is smoothed and only GetAxisRaw gives the unsmoothed value.
			return GetAxis(axisName);
		}

		public static bool GetButton(string buttonName)
		{
			return heldThisFrame.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Down(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return heldBefore.Contains(buttonName) && !heldThisFrame.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return Down(button);
		}

		public static bool anyKeyDown
		{
			get { return heldThisFrame.Any(Down); }
		}

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static Vector3 acceleration
		{
			get { return tilt; }
		}

		public static int touchCount
		{
			get { return touchList.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])touchList.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}
	}
}
