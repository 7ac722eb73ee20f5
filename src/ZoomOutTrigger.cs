using UnityEngine;

public class ZoomOutTrigger : MonoBehaviour 
{
	//***This is for zooming out of an area***//
	//***Triggered by the YellowApple***//
	public Camera cam;
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		// Looks up YellowCameraScrolling on the given camera each time.
		YellowCameraScrolling scrolling = (YellowCameraScrolling)cam.GetComponent(typeof(YellowCameraScrolling));  //***Trying no player findings but only the cam***//
		
			// Distance 40 inside the zone, 20 on exit.
			if(other.tag == "Parent")
			scrolling.distance = 40;
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		YellowCameraScrolling scrolling = (YellowCameraScrolling)cam.GetComponent(typeof(YellowCameraScrolling));
			if(other.tag == "Parent")
			scrolling.distance = 20;
	}
}
