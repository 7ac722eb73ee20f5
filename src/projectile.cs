/*
 * Moves the object along the direction given by setDir at speed units per second, held at z = 0.
 * It is destroyed after four seconds, or when it enters a trigger not on layers 10 or 11.
 */
using UnityEngine;

[System.Serializable]
public class projectile : MonoBehaviour
{

	public int speed;
	private Vector3 dir;

	public projectile()
	{
		speed = 5;

	}

	public virtual void setDir(Vector3 direction)
	{
		// dir is zero until setDir is called, so the object stays still.
		dir = direction;
	}

	public virtual void Start()
	{
		gameObject.layer = 14;
		Invoke("destroySelf", 4.0f);

		Vector3 angles = transform.eulerAngles;
		angles.x = -90;
		transform.eulerAngles = angles;
	}

	public virtual void Update()
	{

		// Translate works in local space, so dir is taken relative to the rotation set in Start.
		transform.Translate(dir * speed * Time.deltaTime);
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;

	}

	public virtual void destroySelf()
	{
		Destroy(gameObject);
	}

	public virtual void OnTriggerEnter(Collider other)
	{

		if ((other.gameObject.layer != 11)
			&& (other.gameObject.layer != 10))
			Destroy(gameObject);
	}

}
