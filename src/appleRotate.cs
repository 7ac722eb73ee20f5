/*
 * Rolls the object by rotating it about its local x axis each frame, by the distance it moved in x
 * times speed.
 */
using UnityEngine;

// Rotates the attached object around its axis.
[System.Serializable]
public class appleRotate : MonoBehaviour
{

	public float speed;

	private Vector3 lastPos;

	public appleRotate()
	{
		speed = 120;

	}

	public virtual void Start()
	{
		lastPos = transform.position;
	}

	public virtual void Update()
	{
		var curPos = transform.position;

		var posDelta = curPos - lastPos;

		lastPos = transform.position;

		// For example, moving 0.1 units in x with speed 120 turns it 12 degrees.
		var rot = posDelta.x * speed; 


		transform.Rotate(rot, 0, 0);


	}
}
