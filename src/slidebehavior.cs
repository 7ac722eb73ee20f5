/*
 * Each frame, casts a ray up to 5 units downward. If the surface it hits is steeper than
 * angleForSlide, the object is pushed down the slope in the x-y plane.
 */
using UnityEngine;

[System.Serializable]
public class slidebehavior : MonoBehaviour
{

	// Slide on very steep slopes
	public float slideSpeed;
	public float angleForSlide;
	private float cosSlideAngle;
	private Vector3 moveDirection;

	public slidebehavior()
	{
		angleForSlide = 30;

	}

	public virtual void Start()
	{
		// A normal whose up component is at most cos 30°, about 0.866, counts as steep.
		cosSlideAngle = Mathf.Cos((angleForSlide) * Mathf.Deg2Rad);
	}

	public virtual void Update()
	{

		// See if surface immediately below should be slid down.

		RaycastHit hit;

		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 5))

			if (Vector3.Dot(Vector3.up, hit.normal) <= cosSlideAngle)
			{

				// Steeper slopes slide faster: a 60° slope has normal y 0.5, which gives half of
				// slideSpeed.
				float slideAmount = slideSpeed * (1 - hit.normal.y);

				moveDirection = new Vector3(hit.normal.x, -hit.normal.y, 0);

				moveDirection = moveDirection.normalized;

				moveDirection = moveDirection * slideAmount;

				transform.position += moveDirection * Time.deltaTime;

			}

	}

}
