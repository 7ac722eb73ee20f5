// Stand-in for the community CameraFade script that LoadDashLevel1 and Dash_EnterCave fetch from a
// camera: own code written from its callers. It holds the screen overlay colour and moves it to a
// new colour over the fade's time in Update; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color currentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color from;
	Color target;
	float duration;
	float elapsed;

	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		currentScreenOverlayColor = newScreenOverlayColor;
		target = newScreenOverlayColor;
		duration = 0;
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		if (fadeDuration <= 0)
		{
			SetScreenOverlayColor(newScreenOverlayColor);
			return;
		}
		from = currentScreenOverlayColor;
		target = newScreenOverlayColor;
		duration = fadeDuration;
		elapsed = 0;
	}

	void Update()
	{
		if (duration <= 0)
			return;
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration);
		currentScreenOverlayColor = new Color(Mathf.Lerp(from.r, target.r, t), Mathf.Lerp(from.g, target.g, t), Mathf.Lerp(from.b, target.b, t), Mathf.Lerp(from.a, target.a, t));
		if (t >= 1)
			duration = 0;
	}
}
