/*
 * Each time it is enabled on a screen 960, 1024 or 854 pixels wide, sets the local x scale by
 * object name: 170 for Background_Main, 2.9 for BackgroundVultaire or BackgroundBonus, and 50
 * otherwise.
 */
using UnityEngine;

public class ChangeScale : MonoBehaviour
{



	void OnEnable()
	{

	if(Screen.width == 960 || Screen.width == 1024 || Screen.width == 854)
        {

		if(gameObject.name == "Background_Main")


		   { transform.localScale = new Vector3(170,
						transform.localScale.y,
				    		 	transform.localScale.z);
		   }
		else if(gameObject.name == "BackgroundVultaire" || gameObject.name == "BackgroundBonus")
 		   { transform.localScale = new Vector3(2.9f,
						transform.localScale.y,
				    		 	transform.localScale.z);
		   }
		else
		{
		transform.localScale = new Vector3(50,
						transform.localScale.y,
				    		 	transform.localScale.z);
		}
		
	      }
	
	}
}
