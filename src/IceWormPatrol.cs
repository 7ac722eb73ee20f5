/*
 * Walks a worm along the pathpoint waypoints by setting its Rigidbody velocity each frame, and
 * swaps its two meshes every 2 seconds. It turns at rotateSpeed degrees a second until it is
 * within 2 degrees of facing the current point, then moves. Coming within 1 unit on the ground
 * plane advances the index, and past the last point it wraps to 0 if loop is set, else stops.
 */
using System;
using UnityEngine;

[Serializable]
public class IceWormPatrol : MonoBehaviour
{
	public Transform[] pathpoint;

	public int currentPathPoint;

	public float speed;

	public bool loop;

	public float rotateSpeed;

	private Quaternion enemyRotate;

	private float timer;

	public GameObject blueMesh;

	public GameObject normalMesh;

	public IceWormPatrol()
	{
		speed = 5f;
		loop = true;
		rotateSpeed = 500f;
	}

	public void Awake()
	{
		// Slot 0 is replaced by a point left where this worm starts, so the array needs at least
		// one entry.
		pathpoint[0] = new GameObject("WormStart").transform;
		pathpoint[0].position = transform.position;
		blueMesh.SetActive(false);
	}

	public void Update()
	{
		timer += Time.deltaTime;
		if (!(timer < 2f))
		{
			timer = 0f;
			if (normalMesh.activeSelf)
			{
				normalMesh.SetActive(false);
				blueMesh.SetActive(true);
			}
			else if (blueMesh.activeSelf)
			{
				blueMesh.SetActive(false);
				normalMesh.SetActive(true);
			}
		}
		Vector3 velocity = default(Vector3);
		if (currentPathPoint < pathpoint.Length)
		{
			Vector3 position = pathpoint[currentPathPoint].position;
			Vector3 direction = position - transform.position;
			direction.y = 0f;
			// While turning, the body keeps its current velocity, vertical part included; only the
			// move step replaces it, with y flattened to 0.
			velocity = GetComponent<Rigidbody>().velocity;
			if (!(direction.magnitude >= 1f))
			{
				currentPathPoint++;
			}
			float angleFacing = Vector3.Angle(direction, transform.forward);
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
		}
		GetComponent<Rigidbody>().velocity = velocity;
	}

	public void Main()
	{
	}
}
