/*
 * On start, sets the local x and y scale to 50 when either screen dimension is exactly 1024 or
 * 2048, keeping z.
 */
using UnityEngine;

public class ChangeTextSize : MonoBehaviour
{
     private float x_axis = 50;
	private float y_axis = 50;

	void Start()
	{

        if(Screen.height == 1024 || Screen.width == 1024 || Screen.height == 2048 || Screen.width == 2048)
        {
		  transform.localScale = new Vector3(x_axis,y_axis,transform.localScale.z);
        }
		
   
	}
}
