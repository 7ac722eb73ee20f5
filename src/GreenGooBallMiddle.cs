/*
 * Launches a hidden goo ball up and back when canGoo or canGoo2 is set, then reacts to it landing
 * on the floor object. Goo arms canSpawnPumpkin and Goo2 arms canSpawnMushroom. The OnTriggerEnter
 * coroutine checks the mushroom flag first, then the pumpkin flag. For each, it spawns the
 * matching prefab, hides the ball and parks it, kinematic, at savedPosition. The mushroom clone is
 * destroyed two seconds later, while the pumpkin clone is left in the scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GreenGooBallMiddle : MonoBehaviour
{
	public Vector3 savedPosition;

	public bool canGoo;

	public bool canGoo2;

	public GameObject greenPumpkin;

	public GameObject greenMushroom;

	public bool canSpawnPumpkin;

	public bool canSpawnMushroom;

	public GameObject floor;

	public virtual void Awake()
	{
		savedPosition = base.transform.position;
		// Starts hidden with its particles stopped, so nothing shows until a launch.
		GetComponent<Renderer>().enabled = false;
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
	}

	public virtual void Update()
	{
		if (canGoo)
		{
			Goo();
		}
		if (canGoo2)
		{
			Goo2();
		}
	}

	public virtual void Goo()
	{
		canSpawnPumpkin = true;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Renderer>().enabled = true;
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = true;
		canGoo = false;
		GetComponent<Rigidbody>().useGravity = true;
		// Net push is (0, 1500, -300), with no sideways part, added once.
		GetComponent<Rigidbody>().AddForce(Vector3.up * 1500.0f);
		GetComponent<Rigidbody>().AddForce(Vector3.back * 300.0f);
	}

	public virtual void Goo2()
	{
		canSpawnMushroom = true;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Renderer>().enabled = true;
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = true;
		canGoo2 = false;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().AddForce(Vector3.up * 1500.0f);
		GetComponent<Rigidbody>().AddForce(Vector3.back * 300.0f);
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		// Only the exact floor object counts; any other trigger is ignored.
		if (other.gameObject == floor)
		{
			if (canSpawnMushroom)
			{
				// Spawned at the landing point itself, while the pumpkin below is raised 2 units.
				GameObject greenMushroomClone = Instantiate(greenMushroom, transform.position, Quaternion.identity);
				canSpawnMushroom = false;
				GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;
				yield return new WaitForSeconds(2);
				Destroy(greenMushroomClone);
			}
			// If both flags were armed, this runs after the two-second wait, with the ball already
			// back at savedPosition.
			if (canSpawnPumpkin)
			{
				GameObject greenPumpkinClone = Instantiate(greenPumpkin, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
				canSpawnPumpkin = false;
				GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
