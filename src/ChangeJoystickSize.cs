/*
 * On screens whose width or height is exactly 1024 or 2048 pixels, resizes and moves this
 * GUITexture's pixel inset to 258 by 225 at (150, 60).
 */
using UnityEngine;

[System.Serializable]
public class ChangeJoystickSize : MonoBehaviour {

	public ChangeJoystickSize (){
	}

	public virtual void Awake(){
		if(Screen.height == 1024 || Screen.width == 1024 || Screen.height == 2048 || Screen.width == 2048){
			int width = 258;
			// Rect is a struct, so each change is made on a copy and then written back.
			Rect rect = GetComponent<GUITexture>().pixelInset;
			rect.width = width;
			GetComponent<GUITexture>().pixelInset = rect;

			int height = 225;
			rect = GetComponent<GUITexture>().pixelInset;
			rect.height = height;
			GetComponent<GUITexture>().pixelInset = rect;

			int xPos = 150;
			rect = GetComponent<GUITexture>().pixelInset;
			rect.x = xPos;
			GetComponent<GUITexture>().pixelInset = rect;

			int yPos = 60;
			rect = GetComponent<GUITexture>().pixelInset;
			rect.y = yPos;
			GetComponent<GUITexture>().pixelInset = rect;
		}
	}
}
