/*
 * Hidden goo ball that is launched when canGoo or canGoo2 becomes true. Update then calls Goo or
 * Goo2, which shows the ball, turns on physics, pushes it up, back and left, and marks a pumpkin
 * or mushroom spawn. When the ball lands on floor it shows checkeredPlatforms, widens the camera
 * distance to 30, spawns the marked prefab, then hides the ball and parks it back at its start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GooBallLeft : MonoBehaviour {
	public Vector3 savedPosition;
	public bool canGoo = false;
	public bool canGoo2 = false;
	
	public GameObject greenPumpkin;
	public bool canSpawnPumpkin = false;

	public GameObject greenMushroom;
	public bool canSpawnMushroom = false;

	public GameObject floor;	
	public GameObject checkeredPlatforms;
	
	public virtual void  Awake () {
		checkeredPlatforms.SetActive(false);
		// Every landing sends the ball back to this position.
		savedPosition = transform.position;
		gameObject.GetComponent<Renderer>().enabled = false;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
	}	
	
	public virtual void  Update () {
		// Goo and Goo2 each clear their own flag, so a launch runs once each time the flag is set.
		if (canGoo) {
			Goo();
		}
		
		if (canGoo2) {
			Goo2();
		}
	}
	
	public virtual void  Goo () {
		canSpawnPumpkin = true;
		// Turning off kinematic and turning on gravity lets the forces move the ball; the landing
		// branch restores both.
		GetComponent<Rigidbody>().isKinematic = false;
		gameObject.GetComponent<Renderer>().enabled = true;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = true;
		canGoo = false;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().AddForce(Vector3.up*1500);
		GetComponent<Rigidbody>().AddForce(Vector3.back*300);
		GetComponent<Rigidbody>().AddForce(Vector3.left*700);
	}
	
	public virtual void  Goo2 () {
		canSpawnMushroom = true;
		GetComponent<Rigidbody>().isKinematic = false;
		gameObject.GetComponent<Renderer>().enabled = true;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = true;
		canGoo2 = false;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().AddForce(Vector3.up*1500);
		GetComponent<Rigidbody>().AddForce(Vector3.back*300);
		GetComponent<Rigidbody>().AddForce(Vector3.left*700);
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider other) {
		// Only contact with the floor object counts; other trigger entries do nothing.
		if (other.gameObject == floor) {
			checkeredPlatforms.SetActive(true);
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 30;
			
			if (canSpawnPumpkin) {
				GameObject greenPumpkinClone = GameObject.Instantiate(greenPumpkin, transform.position + new Vector3(0,2,0), Quaternion.identity);
				canSpawnPumpkin = false;
				gameObject.GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;
			}
			
			// If both spawns are marked, the pumpkin branch has already moved the ball, so the
			// mushroom appears at savedPosition.
			if (canSpawnMushroom) {
				GameObject greenMushroomClone = GameObject.Instantiate(greenMushroom, transform.position, Quaternion.identity);
				canSpawnMushroom = false;
				gameObject.GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;
				yield return new WaitForSeconds(2.0f);
				// The mushroom clone is removed after two seconds, but the pumpkin clone stays.
				Destroy(greenMushroomClone);
			}
			
			// The platforms hide five seconds after the spawns, and the camera distance goes back
			// to 20 one second later.
			yield return new WaitForSeconds(5.0f);
			checkeredPlatforms.SetActive(false);
			yield return new WaitForSeconds(1.0f);
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 20;
		}
	}
}
