/*
 * Spins the object about its local back axis by rotateSpeed degrees each frame.
 */
using UnityEngine;

public class RotateDashBG : MonoBehaviour {
	
	public float rotateSpeed = 10;
	
	public virtual void  Update (){
		transform.Rotate(Vector3.back * rotateSpeed);
	}
}
