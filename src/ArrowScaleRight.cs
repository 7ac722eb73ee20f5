using System;
using UnityEngine;

[System.Serializable]
public class ArrowScaleRight : MonoBehaviour {
	/// <summary>
	/// Runs each time the object is enabled, so the layout is reapplied after every reactivation,
	/// not just once.
	/// </summary>
	public virtual void OnEnable() {
		// This test reads height while the rest read width, so a screen 320 pixels high and also
		// one of the listed widths gets both blocks, and the later block wins.
		if(Screen.height == 320) {
			int num = 65;
			// pixelInset is a Rect struct, so each field is changed on a copy and the whole Rect
			// is written back; assigning to the field directly would not compile.
			var pixelInset = GetComponent<GUITexture>().pixelInset;
			float value;
			pixelInset.width = value = num;
			GetComponent<GUITexture>().pixelInset = pixelInset;
			int num2 = 55;
			var pixelInset2 = GetComponent<GUITexture>().pixelInset;
			float value2;
			pixelInset2.height = value2 = num2;
			GetComponent<GUITexture>().pixelInset = pixelInset2;
			int num3 = 110;
			var pixelInset3 = GetComponent<GUITexture>().pixelInset;
			float value3;
			pixelInset3.x = value3 = num3;
			GetComponent<GUITexture>().pixelInset = pixelInset3;
			int num4 = 10;
			var pixelInset4 = GetComponent<GUITexture>().pixelInset;
			float value4;
			pixelInset4.y = value4 = num4;
			GetComponent<GUITexture>().pixelInset = pixelInset4;
		}
		// Two widths share one layout here; every other width needs an exact match, so a width
		// such as 1366 falls through unchanged.
		if(Screen.width == 800 || Screen.width == 854) {
			int num5 = 109;
			var pixelInset5 = GetComponent<GUITexture>().pixelInset;
			float value5;
			pixelInset5.width = value5 = num5;
			GetComponent<GUITexture>().pixelInset = pixelInset5;
			int num6 = 92;
			var pixelInset6 = GetComponent<GUITexture>().pixelInset;
			float value6;
			pixelInset6.height = value6 = num6;
			GetComponent<GUITexture>().pixelInset = pixelInset6;
			int num7 = 176;
			var pixelInset7 = GetComponent<GUITexture>().pixelInset;
			float value7;
			pixelInset7.x = value7 = num7;
			GetComponent<GUITexture>().pixelInset = pixelInset7;
			int num8 = 20;
			var pixelInset8 = GetComponent<GUITexture>().pixelInset;
			float value8;
			pixelInset8.y = value8 = num8;
			GetComponent<GUITexture>().pixelInset = pixelInset8;
		}
		if(Screen.width == 1024) {
			int num9 = 100;
			var pixelInset9 = GetComponent<GUITexture>().pixelInset;
			float value9;
			pixelInset9.width = value9 = num9;
			GetComponent<GUITexture>().pixelInset = pixelInset9;
			int num10 = 75;
			var pixelInset10 = GetComponent<GUITexture>().pixelInset;
			float value10;
			pixelInset10.height = value10 = num10;
			GetComponent<GUITexture>().pixelInset = pixelInset10;
			int num11 = 138;
			var pixelInset11 = GetComponent<GUITexture>().pixelInset;
			float value11;
			pixelInset11.x = value11 = num11;
			GetComponent<GUITexture>().pixelInset = pixelInset11;
			int num12 = 20;
			var pixelInset12 = GetComponent<GUITexture>().pixelInset;
			float value12;
			pixelInset12.y = value12 = num12;
			GetComponent<GUITexture>().pixelInset = pixelInset12;
		}
		if(Screen.width == 1280) {
			int num13 = 200;
			var pixelInset13 = GetComponent<GUITexture>().pixelInset;
			float value13;
			pixelInset13.width = value13 = num13;
			GetComponent<GUITexture>().pixelInset = pixelInset13;
			int num14 = 150;
			var pixelInset14 = GetComponent<GUITexture>().pixelInset;
			float value14;
			pixelInset14.height = value14 = num14;
			GetComponent<GUITexture>().pixelInset = pixelInset14;
			int num15 = 250;
			var pixelInset15 = GetComponent<GUITexture>().pixelInset;
			float value15;
			pixelInset15.x = value15 = num15;
			GetComponent<GUITexture>().pixelInset = pixelInset15;
			int num16 = 25;
			var pixelInset16 = GetComponent<GUITexture>().pixelInset;
			float value16;
			pixelInset16.y = value16 = num16;
			GetComponent<GUITexture>().pixelInset = pixelInset16;
		}
		// The checks are not ordered by size, and each width matches at most one block, so the
		// order only matters alongside the height check above.
		if(Screen.width == 2560) {
			int num17 = 300;
			var pixelInset17 = GetComponent<GUITexture>().pixelInset;
			float value17;
			pixelInset17.width = value17 = num17;
			GetComponent<GUITexture>().pixelInset = pixelInset17;
			int num18 = 226;
			var pixelInset18 = GetComponent<GUITexture>().pixelInset;
			float value18;
			pixelInset18.height = value18 = num18;
			GetComponent<GUITexture>().pixelInset = pixelInset18;
			int num19 = 380;
			var pixelInset19 = GetComponent<GUITexture>().pixelInset;
			float value19;
			pixelInset19.x = value19 = num19;
			GetComponent<GUITexture>().pixelInset = pixelInset19;
			int num20 = 50;
			var pixelInset20 = GetComponent<GUITexture>().pixelInset;
			float value20;
			pixelInset20.y = value20 = num20;
			GetComponent<GUITexture>().pixelInset = pixelInset20;
		}
		if(Screen.width == 1920) {
			int num21 = 250;
			var pixelInset21 = GetComponent<GUITexture>().pixelInset;
			float value21;
			pixelInset21.width = value21 = num21;
			GetComponent<GUITexture>().pixelInset = pixelInset21;
			int num22 = 190;
			var pixelInset22 = GetComponent<GUITexture>().pixelInset;
			float value22;
			pixelInset22.height = value22 = num22;
			GetComponent<GUITexture>().pixelInset = pixelInset22;
			int num23 = 290;
			var pixelInset23 = GetComponent<GUITexture>().pixelInset;
			float value23;
			pixelInset23.x = value23 = num23;
			GetComponent<GUITexture>().pixelInset = pixelInset23;
			int num24 = 30;
			var pixelInset24 = GetComponent<GUITexture>().pixelInset;
			float value24;
			pixelInset24.y = value24 = num24;
			GetComponent<GUITexture>().pixelInset = pixelInset24;
		}
		if(Screen.width == 2048) {
			int num25 = 200;
			var pixelInset25 = GetComponent<GUITexture>().pixelInset;
			float value25;
			pixelInset25.width = value25 = num25;
			GetComponent<GUITexture>().pixelInset = pixelInset25;
			int num26 = 150;
			var pixelInset26 = GetComponent<GUITexture>().pixelInset;
			float value26;
			pixelInset26.height = value26 = num26;
			GetComponent<GUITexture>().pixelInset = pixelInset26;
			int num27 = 275;
			var pixelInset27 = GetComponent<GUITexture>().pixelInset;
			float value27;
			pixelInset27.x = value27 = num27;
			GetComponent<GUITexture>().pixelInset = pixelInset27;
			int num28 = 40;
			var pixelInset28 = GetComponent<GUITexture>().pixelInset;
			float value28;
			pixelInset28.y = value28 = num28;
			GetComponent<GUITexture>().pixelInset = pixelInset28;
		}
	}
	public virtual void Main() {
	}
}
