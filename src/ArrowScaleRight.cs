/*
 * Resizes and moves this object's GUITexture when it is enabled, picking a fixed pixelInset from a
 * table keyed on the exact screen size. One test uses a screen height of 320 and the rest use
 * screen widths. Each matching case writes width, height, x and y. A screen that matches no case
 * keeps the inset set in the scene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ArrowScaleRight : MonoBehaviour {
	/// <summary>
	/// Runs on every enable, so the inset is applied again each time the object is switched back
	/// on. The tests are separate ifs, not else-ifs, so when the height test and a width test both
	/// match (height 320 with width 1024, say), the later block's values are the ones that stay.
	/// </summary>
	public virtual void OnEnable() {
		if(Screen.height == 320) {
			// pixelInset is a Rect, which is a struct, so changing a field on the returned copy
			// has no effect until the whole Rect is assigned back. That is why each field is read,
			// changed and written in its own step.
			var pixelInset = GetComponent<GUITexture>().pixelInset;
			pixelInset.width = 65;
			GetComponent<GUITexture>().pixelInset = pixelInset;
			var pixelInset2 = GetComponent<GUITexture>().pixelInset;
			pixelInset2.height = 55;
			GetComponent<GUITexture>().pixelInset = pixelInset2;
			var pixelInset3 = GetComponent<GUITexture>().pixelInset;
			pixelInset3.x = 110;
			GetComponent<GUITexture>().pixelInset = pixelInset3;
			var pixelInset4 = GetComponent<GUITexture>().pixelInset;
			pixelInset4.y = 10;
			GetComponent<GUITexture>().pixelInset = pixelInset4;
		}
		// Widths 800 and 854 share one set of values: 109 by 92 at (176, 20).
		if(Screen.width == 800 || Screen.width == 854) {
			var pixelInset5 = GetComponent<GUITexture>().pixelInset;
			pixelInset5.width = 109;
			GetComponent<GUITexture>().pixelInset = pixelInset5;
			var pixelInset6 = GetComponent<GUITexture>().pixelInset;
			pixelInset6.height = 92;
			GetComponent<GUITexture>().pixelInset = pixelInset6;
			var pixelInset7 = GetComponent<GUITexture>().pixelInset;
			pixelInset7.x = 176;
			GetComponent<GUITexture>().pixelInset = pixelInset7;
			var pixelInset8 = GetComponent<GUITexture>().pixelInset;
			pixelInset8.y = 20;
			GetComponent<GUITexture>().pixelInset = pixelInset8;
		}
		// At width 1024 the inset becomes 100 by 75 at (138, 20).
		if(Screen.width == 1024) {
			var pixelInset9 = GetComponent<GUITexture>().pixelInset;
			pixelInset9.width = 100;
			GetComponent<GUITexture>().pixelInset = pixelInset9;
			var pixelInset10 = GetComponent<GUITexture>().pixelInset;
			pixelInset10.height = 75;
			GetComponent<GUITexture>().pixelInset = pixelInset10;
			var pixelInset11 = GetComponent<GUITexture>().pixelInset;
			pixelInset11.x = 138;
			GetComponent<GUITexture>().pixelInset = pixelInset11;
			var pixelInset12 = GetComponent<GUITexture>().pixelInset;
			pixelInset12.y = 20;
			GetComponent<GUITexture>().pixelInset = pixelInset12;
		}
		if(Screen.width == 1280) {
			var pixelInset13 = GetComponent<GUITexture>().pixelInset;
			pixelInset13.width = 200;
			GetComponent<GUITexture>().pixelInset = pixelInset13;
			var pixelInset14 = GetComponent<GUITexture>().pixelInset;
			pixelInset14.height = 150;
			GetComponent<GUITexture>().pixelInset = pixelInset14;
			var pixelInset15 = GetComponent<GUITexture>().pixelInset;
			pixelInset15.x = 250;
			GetComponent<GUITexture>().pixelInset = pixelInset15;
			var pixelInset16 = GetComponent<GUITexture>().pixelInset;
			pixelInset16.y = 25;
			GetComponent<GUITexture>().pixelInset = pixelInset16;
		}
		// Among the width tests the order does not matter, because the screen has only one width.
		// Order only matters together with the earlier height-320 test.
		if(Screen.width == 2560) {
			var pixelInset17 = GetComponent<GUITexture>().pixelInset;
			pixelInset17.width = 300;
			GetComponent<GUITexture>().pixelInset = pixelInset17;
			var pixelInset18 = GetComponent<GUITexture>().pixelInset;
			pixelInset18.height = 226;
			GetComponent<GUITexture>().pixelInset = pixelInset18;
			var pixelInset19 = GetComponent<GUITexture>().pixelInset;
			pixelInset19.x = 380;
			GetComponent<GUITexture>().pixelInset = pixelInset19;
			var pixelInset20 = GetComponent<GUITexture>().pixelInset;
			pixelInset20.y = 50;
			GetComponent<GUITexture>().pixelInset = pixelInset20;
		}
		if(Screen.width == 1920) {
			var pixelInset21 = GetComponent<GUITexture>().pixelInset;
			pixelInset21.width = 250;
			GetComponent<GUITexture>().pixelInset = pixelInset21;
			var pixelInset22 = GetComponent<GUITexture>().pixelInset;
			pixelInset22.height = 190;
			GetComponent<GUITexture>().pixelInset = pixelInset22;
			var pixelInset23 = GetComponent<GUITexture>().pixelInset;
			pixelInset23.x = 290;
			GetComponent<GUITexture>().pixelInset = pixelInset23;
			var pixelInset24 = GetComponent<GUITexture>().pixelInset;
			pixelInset24.y = 30;
			GetComponent<GUITexture>().pixelInset = pixelInset24;
		}
		// Width 2048 uses the same size as 1280 (200 by 150) but a different x and y: 275 and 40
		// instead of 250 and 25.
		if(Screen.width == 2048) {
			var pixelInset25 = GetComponent<GUITexture>().pixelInset;
			pixelInset25.width = 200;
			GetComponent<GUITexture>().pixelInset = pixelInset25;
			var pixelInset26 = GetComponent<GUITexture>().pixelInset;
			pixelInset26.height = 150;
			GetComponent<GUITexture>().pixelInset = pixelInset26;
			var pixelInset27 = GetComponent<GUITexture>().pixelInset;
			pixelInset27.x = 275;
			GetComponent<GUITexture>().pixelInset = pixelInset27;
			var pixelInset28 = GetComponent<GUITexture>().pixelInset;
			pixelInset28.y = 40;
			GetComponent<GUITexture>().pixelInset = pixelInset28;
		}
	}
	public virtual void Main() {
	}
}
