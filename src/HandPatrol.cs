using System;
using UnityEngine;

[Serializable]
public class HandPatrol : MonoBehaviour
{
	public Transform[] pathpoint;

	public int currentPathPoint;

	public float speed;

	public bool loop;

	public Transform player;

	private GameObject apple;

	private Quaternion enemyRotate;

	public float rotateSpeed;

	public AudioClip handLaugh;

	public bool canPlaySound;

	public HandPatrol()
	{
		speed = 25f;
		loop = true;
		rotateSpeed = 300f;
		canPlaySound = true;
	}

	public void Awake()
	{
		// Slot 0 becomes a point left where the hand sits at load, so the route starts from there
		// and loops back to it; the array must have at least one element.
		pathpoint[0] = new GameObject("HandStart").transform;
		pathpoint[0].position = transform.position;
		apple = GameObject.FindWithTag("Parent");
	}

	public void Update()
	{
		// A new Patrol coroutine starts every frame, so velocity is set each frame and waiting
		// instances overlap.
		StartCoroutine(Patrol());
	}

	public System.Collections.IEnumerator Patrol()
	{
		if (!GetComponent<AudioSource>().isPlaying && canPlaySound)
		{
			GetComponent<AudioSource>().clip = handLaugh;
			GetComponent<AudioSource>().Play();
			canPlaySound = false;
			yield return new WaitForSeconds(3f);
			canPlaySound = true;
		}
		Vector3 velocity = Vector3.zero;
		// Once the index passes the last point, a looping route wraps to 0 on the next run;
		// otherwise the hand stops.
		if (currentPathPoint < pathpoint.Length)
		{
			Vector3 targetPoint = pathpoint[currentPathPoint].position;
			Vector3 direction = targetPoint - transform.position;
			// Height is ignored so the hand steers and measures distance only on the ground plane.
			direction.y = 0f;
			velocity = GetComponent<Rigidbody>().velocity;
			if (direction.magnitude < 1f)
			{
				currentPathPoint++;
				float distance = Vector3.Distance(transform.position, targetPoint);
				if (distance < 1f)
				{
					speed = 0.1f;
					// The runs of the next frames keep this velocity while they turn the hand.
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					yield return new WaitForSeconds(1f);
					speed = 25f;
					// The runs of the frames since have steered on; this run's direction is stale.
					yield break;
				}
			}
			float angleFacing = Vector3.Angle(direction, transform.forward);
			// The hand turns in place until it faces within 2 degrees of the target, and only then
			// moves at speed.
			if (angleFacing > 2f)
			{
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, direction);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}
			else
			{
				velocity = direction.normalized * speed;
			}
		}
		else
		{
			if (loop)
			{
				currentPathPoint = 0;
			}
			else
			{
				velocity = Vector3.zero;
			}
		}
		GetComponent<Rigidbody>().velocity = velocity;
		yield return null;
	}

	public void Main()
	{
	}
}
