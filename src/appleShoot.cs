using UnityEngine;

[System.Serializable]
public class appleShoot : MonoBehaviour
{

	public int force;
	public Transform applefireballPrefab;

	public appleShoot()
	{
		force = 2000;

	}

	public virtual void Update()
	{
		//GetButtonDown is for clicking once only - need to click again to shoot again (semi automatic)
		//GetButton is for holding it down to keep firing (automatic)

		if (Input.GetButtonDown("Fire1"))
		{
			Transform fireball;
			// The spawn point is looked up by name on every shot, and a missing object makes this
			// throw.
			fireball = Instantiate(applefireballPrefab, GameObject.Find("applefireballspawnpoint").transform.position, Quaternion.identity);

			// The impulse follows this object's forward axis, not the spawn point's.
			fireball.GetComponent<Rigidbody>().AddForce(transform.forward * force);

		}
	}
}
