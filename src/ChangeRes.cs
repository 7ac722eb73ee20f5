/*
 * On start, uses the Gui_Change texture when either screen dimension is 1024 or 2048; otherwise,
 * on a 1136-wide screen, adds 26 to the x scale.
 */
using UnityEngine;

public class ChangeRes : MonoBehaviour
{
	public Texture2D Gui_Change;

	void Start()
	{
		 if(Screen.height == 1024 || Screen.width == 1024 || Screen.height == 2048 || Screen.width == 2048)
        	{
			transform.GetComponent<Renderer>().material.mainTexture = Gui_Change;
		}
		else if(Screen.width == 1136)
		{ transform.localScale = new Vector3(transform.localScale.x+26,transform.localScale.y,transform.localScale.z);}
	}
}
