using UnityEngine;

// This script destroys the fireballs
[System.Serializable]
public class killMeOverTime : MonoBehaviour
{

	public float destroyTime;
	public float lifeTime;
	// Explode when it comes in contact with worms
	public Transform explosion;
	public AudioClip explodeSound;
	private GameObject apple;
	public AudioClip keySound;

	// destroyTime is the amount of time before the object is destroyed.
	public killMeOverTime()
	{
		destroyTime = 10f;
	}


	public virtual void Awake()
	{
		// re-enable collisions between layer 11 and layers 0 and 9
		apple = GameObject.FindWithTag("Parent");

		// Layer collisions are global physics settings. Each new fireball re-enables collisions of
		// layer 11 with layers 0 and 9, undoing the disable from a previous miss.
		Physics.IgnoreLayerCollision(0, 11, false);
		Physics.IgnoreLayerCollision(9, 11, false);

	}

	// Update is called once per frame
	public virtual void Update()
	{
		// The fireball is removed after destroyTime seconds, 10 by default, even if it hits
		// nothing.
		lifeTime += Time.deltaTime;

		// if lifetime exceeds destroytime we kill the fireball
		if (lifeTime >= destroyTime)
			Destroy(gameObject);
	}

	// Destroy enemies and obstacles it hits, otherwise explode on the player
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Renderers are collected first so a miss can hide the fireball without destroying it.
		var renderers = GetComponentsInChildren(typeof(Renderer));

		// Worms, bullets, knives and ice blocks are each destroyed along with the fireball, with
		// an explosion and sound at the fireball's position.
		if ((collision.gameObject.tag == "EnemyWorm"))
		{
			if (collision.gameObject != null)
			{
				Destroy(collision.gameObject);
				apple.GetComponent<AudioSource>().PlayOneShot(explodeSound);
				Object.Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}
		else if (collision.gameObject.tag == "bullet1")
		{
			if (collision.gameObject != null)
			{
				Destroy(collision.gameObject);
				apple.GetComponent<AudioSource>().PlayOneShot(explodeSound);
				Object.Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}
		else if (collision.gameObject.tag == "ChefKnife")
		{
			if (collision.gameObject != null)
			{
				Destroy(collision.gameObject);
				apple.GetComponent<AudioSource>().PlayOneShot(explodeSound);
				Object.Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}
		else if (collision.gameObject.tag == "iceblock")
				{
					if (collision.gameObject != null)
					{
						Destroy(collision.gameObject);
						apple.GetComponent<AudioSource>().PlayOneShot(explodeSound);
						Object.Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
						Destroy(gameObject);
					}
				}
		else if ((collision != null) && (collision.gameObject != null) && (collision.gameObject.tag != "EnemyWorm") && (collision.gameObject.tag != "ChefKnife") && (collision.gameObject.tag != "bullet1") && (collision.gameObject.tag != "iceblock"))
		{
			// Any other hit turns off collisions of layer 11 with layers 0 and 9 globally. This
			// affects every layer-11 object until another fireball's Awake turns them back on.
			Physics.IgnoreLayerCollision(0, 11, true);
			Physics.IgnoreLayerCollision(9, 11, true);

			apple.GetComponent<AudioSource>().PlayOneShot(explodeSound);

			foreach (Renderer r in renderers) r.enabled = false;

			Object.Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
			// The fireball is hidden but not destroyed here. Its lifetime timer removes it later,
			// and the coroutine runs on the apple's AppleProjectile.
			StartCoroutine(apple.GetComponent<AppleProjectile>().HitByMissile());
		}
	}
}
