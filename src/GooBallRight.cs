/*
 * Launches a hidden goo ball when a flag is raised, and when it lands on the floor object it
 * spawns a prefab there and snaps the ball back to its start. Update polls canGoo and canGoo2. Goo
 * and Goo2 show the ball, turn on physics, push it up, back and right, and arm canSpawnPumpkin or
 * canSpawnMushroom. The OnTriggerEnter coroutine reads those armed flags to choose what to spawn,
 * then hides the ball and parks it, kinematic, at savedPosition until the next launch.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GooBallRight : MonoBehaviour
{
	public Vector3 savedPosition;

	public bool canGoo;

	public bool canGoo2;

	public GameObject greenPumpkin;

	public bool canSpawnPumpkin;

	public bool canSpawnMushroom;

	public GameObject greenMushroom;

	public GameObject floor;

	public virtual void Awake()
	{
		// Captured once here; every landing teleports the ball back to this point.
		savedPosition = base.transform.position;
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
		// Kinematic is cleared first so the forces below move the body; together they add (700,
		// 1500, -300) once.
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Renderer>().enabled = true;
		((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = true;
		// Cleared so Update does not relaunch the ball on the next frame.
		canGoo = false;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().AddForce(Vector3.up * 1500.0f);
		GetComponent<Rigidbody>().AddForce(Vector3.back * 300.0f);
		GetComponent<Rigidbody>().AddForce(Vector3.right * 700.0f);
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
		GetComponent<Rigidbody>().AddForce(Vector3.right * 700.0f);
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject == floor)
		{
			if (canSpawnPumpkin)
			{
				GameObject greenPumpkinClone = Instantiate(greenPumpkin, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
				// Cleared before the yield so another floor contact during the wait spawns nothing
				// more.
				canSpawnPumpkin = false;
				GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				// Kinematic with no gravity holds the ball still at savedPosition until Goo or
				// Goo2 runs again.
				GetComponent<Rigidbody>().isKinematic = true;
			}
			if (canSpawnMushroom)
			{
				// If both flags were armed, this branch runs after the pumpkin one, so the
				// mushroom appears at savedPosition.
				GameObject greenMushroomClone = Instantiate(greenMushroom, transform.position + new Vector3(0, 0, 0), Quaternion.identity);
				canSpawnMushroom = false;
				GetComponent<Renderer>().enabled = false;
				((ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter))).GetComponent<ParticleEmitter>().emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;
				// Only the mushroom clone is removed, two seconds after landing; the pumpkin clone
				// stays.
				yield return new WaitForSeconds(2);
				Destroy(greenMushroomClone);
			}
		}
	}

	public virtual void Main()
	{
	}
}
