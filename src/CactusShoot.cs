/*
 * Turns the cactus toward its target in the horizontal plane and shoots thorns while the target is
 * within viewDist. In range, Update slerps the rotation every frame and starts DelayedShot, which
 * waits 0.2 s, fires a bullet from firePoint along the cactus's forward axis and plays the shot
 * sound. counter counts shots; at 20 the idle animation plays and that shot waits 2 s. In the
 * three levels named in Update, the target must also be less than 10 units above the cactus.
 */
using UnityEngine;
using System.Collections;

public class CactusShoot : MonoBehaviour {
	public Transform target;
	public int rotateSpeed = 1;
	public Transform bullet;
	public float projectileSpeed =1800;
	public float viewDist = 15;
	public AudioClip weaponsSounds;
	public GameObject firePoint;
	public GameObject cactus;

	int counter;
	
	string loadedLevel;

	public void Awake()
	{
		loadedLevel = Application.loadedLevelName;
	}

	public void Update()
	{
		Quaternion rotate;
		Vector3 playerDist;
		if (target) {
			if (loadedLevel == "Level2.1" || loadedLevel == "Level2.7" || loadedLevel == "Level2.8") {
				var heightAboveCactus = target.position.y - transform.position.y;				
				playerDist = target.position - transform.position;
				playerDist.y = 0;
				if (heightAboveCactus < 10 && playerDist.magnitude < viewDist) {	
					rotate = Quaternion.LookRotation (playerDist);
					transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * rotateSpeed);
					StartCoroutine ("DelayedShot", 0.2f);
				}
			} else if (loadedLevel != "Level2.1" && loadedLevel != "Level2.7" && loadedLevel != "Level2.8") {
				playerDist = target.position - transform.position;
				playerDist.y = 0;
				if (playerDist.magnitude < viewDist) {	
					rotate = Quaternion.LookRotation (playerDist);
					transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * rotateSpeed);
					StartCoroutine ("DelayedShot", 0.2f);
				}
			}
		}
	}


	IEnumerator DelayedShot(float delay)
	{
		yield return new WaitForSeconds (0.2f);
		counter++;
		if (counter >= 20) {
			cactus.GetComponent<Animation>().Play("Cactus_Idle");
			yield return new WaitForSeconds (2);
			counter = 0;
		}
		// Stopping by name cancels the other DelayedShot runs on this component that are still
		// waiting; this run has no further yield, so the code below it still executes.
		StopCoroutine("DelayedShot");
		Transform projectile = Instantiate(bullet, firePoint.transform.position, bullet.transform.rotation);
		projectile.GetComponent<Rigidbody>().AddForce(transform.GetComponent<Transform>().forward * projectileSpeed);
		transform.GetComponent<AudioSource>().PlayOneShot(weaponsSounds);
	}
}
