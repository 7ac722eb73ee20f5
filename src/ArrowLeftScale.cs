/*
 * Sizes and places an arrow GUITexture for a fixed set of screen resolutions whenever the object
 * is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowLeftScale : MonoBehaviour
{
	public ArrowLeftScale()
	{
	}

	public virtual void OnEnable()
	{
		// These are separate ifs, so when several sizes match the last one wins, and a size not
		// listed leaves the inset unchanged.
		if (Screen.height == 320)
		{
			this.SetArrowInset(65, 55, 25, 10);
		}
		if ((Screen.width == 800) || (Screen.width == 854))
		{
			this.SetArrowInset(109, 92, 42, 20);
		}
		if (Screen.width == 1024)
		{
			this.SetArrowInset(100, 75, 20, 20);
		}
		if (Screen.width == 1280)
		{
			this.SetArrowInset(200, 150, 40, 25);
		}
		if (Screen.width == 2560)
		{
			this.SetArrowInset(300, 226, 60, 50);
		}
		if (Screen.width == 1920)
		{
			this.SetArrowInset(250, 190, 40, 30);
		}
		if (Screen.width == 2048)
		{
			this.SetArrowInset(200, 150, 40, 40);
		}
	}

	private void SetArrowInset(float groundArrowWidth, float groundArrowHeight, float groundArrowLeft, float groundArrowBottom)
	{
		GUITexture arrowTexture = this.GetComponent<GUITexture>();
		// Rect is a struct, so the inset is copied, edited and assigned back; editing the copy
		// alone would not move the texture.
		Rect rect = arrowTexture.pixelInset;
		rect.width = groundArrowWidth;
		rect.height = groundArrowHeight;
		rect.x = groundArrowLeft;
		rect.y = groundArrowBottom;
		arrowTexture.pixelInset = rect;
	}

}
