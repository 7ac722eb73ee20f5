using UnityEngine;

/// <summary>
/// Scatters four loose planks once the master plank has been destroyed.
/// </summary>
public class PlankDestroy : MonoBehaviour {

	public GameObject[ ] planks;
	public GameObject masterPlank;
	public bool canDestroy = true;
	
	public void Update () {
	
	// Unity reports a destroyed object as null; canDestroy keeps the push to the first frame after
	// it is gone.
	if (masterPlank == null && canDestroy) {
	
	canDestroy = false;
		
		// Planks 0 to 2 fly up and to different sides; plank 3 only lifts.
		planks[0].GetComponent<Rigidbody>().AddForce(Vector3.up*20);
		planks[0].GetComponent<Rigidbody>().AddForce(Vector3.right*10);
		
		planks[1].GetComponent<Rigidbody>().AddForce(Vector3.left*10);
		planks[1].GetComponent<Rigidbody>().AddForce(Vector3.up*20);
		
		planks[2].GetComponent<Rigidbody>().AddForce(Vector3.up*20);
		planks[2].GetComponent<Rigidbody>().AddForce(Vector3.back*10);
		
		planks[3].GetComponent<Rigidbody>().AddForce(Vector3.up*10);
	
	 	}
	 }
}
