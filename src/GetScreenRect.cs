/*
 * Logs the pixel width and height of the GUITexture on this object, once at start.
 */
using UnityEngine;

[System.Serializable]
public class GetScreenRect : MonoBehaviour {

	public virtual void  Start () {		
		var screenRect = GetComponent<GUITexture>().GetScreenRect();
		Debug.Log("This gui element is " + screenRect.width + " pixel wide.");
		Debug.Log("This gui element is " + screenRect.height + " pixel tall.");
	}
}
