/*
 * On start, if either screen dimension is exactly 1024 or 2048, sets the local scale to 90 by 90
 * and moves the object to (1500, -600), keeping z.
 */
using UnityEngine;

public class ChangePopUpTextSize : MonoBehaviour
{
     private float x_axis = 90;
		private float y_axis = 90;

     private float xPos = 1500;
     private float yPos = -600;

	void Start()
	{

     if(Screen.height == 1024 || Screen.width == 1024 || Screen.height == 2048 || Screen.width == 2048)
     {
		  transform.localScale = new Vector3(x_axis,y_axis,transform.localScale.z);
          transform.localPosition = new Vector3(xPos,yPos,transform.localPosition.z);
      }
		
   
	}
}
