/*
 * Adds up its own lifetime each frame. Once destroyTime seconds have passed, it plays explodeSound
 * through the Parent object's AudioSource, spawns the explosion at its position and removes
 * itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BombKill : MonoBehaviour {
	public float destroyTime = 3f;
	public float lifeTime;
	public Transform explosion;
	public AudioClip explodeSound;
	private GameObject redApple;
	public virtual void Awake() => redApple = GameObject.FindWithTag("Parent");
	public virtual void Update() {
		// Sets layers 0 and 11 to ignore each other on every frame. This is a global physics
		// setting, not one limited to this object.
		Physics.IgnoreLayerCollision(0, 11, true);
		lifeTime += Time.deltaTime;
		// Fires once lifeTime reaches destroyTime; with the default of 3, that is the first frame
		// at or after 3 s.
		if(!(lifeTime < destroyTime)) {
			redApple.GetComponent<AudioSource>().PlayOneShot(explodeSound);
			Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	public virtual void Main() {
	}
}
