// Stand-in for the iTween members the scripts call (Hash, MoveBy, RotateBy, CameraFadeAdd,
// CameraFadeFrom, CameraFadeTo, AudioTo): own code written from the callers. As in iTween, each
// tween is an iTween component on its target that runs over its time in the frame loop.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Every call adds its own iTween component. Its Update feeds the eased progress to a closure that
/// captured the start values at call time, and it removes the component when a non-looping tween
/// ends.
/// </summary>
public class iTween : MonoBehaviour
{
	static GameObject cameraFade;

	Action<float> apply;
	float delay;
	float time = 1;
	string easeType = "easeOutExpo";
	string loopType = "none";
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd-length argument list loses its last value here, whereas iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static iTween Launch(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.apply = apply;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		if (args.Contains("easeType"))
			tween.easeType = (string)args["easeType"];
		if (args.Contains("loopType"))
			tween.loopType = (string)args["loopType"];
		return tween;
	}

	static Vector3 Amount(Hashtable args)
	{
		return new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	// Moves by the amount along the object's own axes.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 amount = Amount(args);
		Vector3 start = target.transform.localPosition;
		Transform t = target.transform;
		Launch(target, args, p => t.localPosition = start + t.localRotation * (amount * p));
	}

	// Turns by the amount, given in whole revolutions, about the object's own axes.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Vector3 amount = Amount(args) * 360;
		Quaternion start = target.transform.localRotation;
		Transform t = target.transform;
		Launch(target, args, p => t.localRotation = start * Quaternion.Euler(amount * p));
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		float startVolume = source.volume, startPitch = source.pitch;
		Launch(target, Hash("time", time, "easeType", "linear"), p =>
		{
			source.volume = Mathf.Lerp(startVolume, volume, p);
			source.pitch = Mathf.Lerp(startPitch, pitch, p);
		});
	}

	// A full-screen black GUITexture whose alpha the camera fades change.
	public static GameObject CameraFadeAdd()
	{
		if (cameraFade)
			return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		return cameraFade;
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		Fade(amount, null, time);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		Fade(null, amount, time);
	}

	static void Fade(float? from, float? to, float time)
	{
		if (!cameraFade)
		{
			Debug.Log("iTween Error: You must first add a camera fade object with CameraFadeAdd() before atttempting to use camera fading.");
			return;
		}
		GUITexture texture = cameraFade.GetComponent<GUITexture>();
		float start = from ?? texture.color.a, end = to ?? texture.color.a;
		Launch(cameraFade, Hash("time", time, "easeType", "linear"), p =>
		{
			Color c = texture.color;
			c.a = Mathf.Lerp(start, end, p);
			texture.color = c;
		});
	}

	static float Ease(string type, float t)
	{
		switch (type)
		{
			case "linear":
				return t;
			case "easeInOutExpo":
				if (t <= 0 || t >= 1)
					return t <= 0 ? 0 : 1;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
			case "easeInOutBack":
				const float s = 1.70158f * 1.525f;
				return t < 0.5f ? (2 * t) * (2 * t) * ((s + 1) * 2 * t - s) / 2 : ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
			default:
				return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	void Update()
	{
		if (apply == null)
			return;
		elapsed += Time.deltaTime;
		float t = elapsed - delay;
		if (t < 0)
			return;
		float progress = time <= 0 ? 1 : t / time;
		if (loopType == "none" && progress >= 1)
		{
			apply(Ease(easeType, 1));
			apply = null;
			Destroy(this);
			return;
		}
		float cycle = progress % 2;
		if (loopType == "loop")
			cycle = progress % 1;
		else if (cycle > 1)
			cycle = 2 - cycle;
		apply(Ease(easeType, cycle));
	}
}
