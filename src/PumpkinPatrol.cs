using UnityEngine;
using System.Collections;

[System.Serializable]
public class PumpkinPatrol : MonoBehaviour {

	public GameObject fireParticle;
	public Transform explosion;

	public GameObject animatedPumpkin;

	private Transform target;
	public float attackDistance = 5;

	public int rotateSpeed = 300;
	private Quaternion rotate;

	public float speed = 10;

	public AudioClip pumpkinExplode;
	public AudioClip pumpkinAwake;
	public bool canPlaySound = true;

	public void Start () {
		//Find player
		target = GameObject.FindWithTag("Parent").transform;				
		
		// The death jump plays once and the attack loops; both clips must exist on the animated
		// pumpkin.
		animatedPumpkin.GetComponent<Animation>()["PumpkinJump"].wrapMode = WrapMode.Once;
		animatedPumpkin.GetComponent<Animation>()["PumpkinAttack"].wrapMode = WrapMode.Loop;
	}

	public void Update () {
		//target position - pumpkin position
		Vector3 toTarget = target.position - transform.position;
		
		//magnitude of vector toTarget = distance
		var distance = toTarget.magnitude;

		//If player is where the enemy will attack, then start follow function
		if (distance <= attackDistance){			
			// Attack starts a new coroutine every frame while the player is in range, so many run
			// at once; the first one to finish its five seconds deactivates the pumpkin.
			StartCoroutine(Attack());
		}
		
		if (distance > attackDistance){			
			fireParticle.GetComponent<Renderer>().enabled = false;
		}
	}

	public IEnumerator Attack(){
		//Sound clip plays on pumpkin if not playing i.e. not attacking. Also check sound can play
				if (GetComponent<AudioSource> ().isPlaying == false && canPlaySound == true) {
						GetComponent<AudioSource> ().clip = pumpkinAwake;
						GetComponent<AudioSource> ().Play ();
						canPlaySound = false;
				}
        //Pumpkin attack animation plays
		attackDistance = 100;
		animatedPumpkin.GetComponent<Animation>().CrossFade("PumpkinAttack");

		//Fire particle enabled
		fireParticle.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(1);

		//Find direction player is form
		var moveDirection = (target.position - transform.position);
		// The height difference is ignored so the pumpkin charges level along the ground.
		moveDirection.y = 0;

		//Find rotation of pumpkin in direction of the player
	    this.rotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
  		// Turns at most rotateSpeed * deltaTime degrees per call, e.g. 300 at 60 fps is 5 degrees,
  		// and each coroutine turns only once.
  		transform.rotation = Quaternion.RotateTowards (transform.rotation, rotate, rotateSpeed * Time.deltaTime);

		//Find speed pumpkin needs to go to reach player
	    Vector3 velocity = moveDirection.normalized * speed;
		
   		// One fixed velocity aimed where the player was one second earlier; it is not updated
   		// afterwards.
   		GetComponent<Rigidbody>().velocity = velocity;

		yield return new WaitForSeconds(4);
		//Play Pumpkin explosion
		AudioSource.PlayClipAtPoint(pumpkinExplode, Camera.main.transform.position + new Vector3(0, 0, 5));
		Instantiate (explosion, transform.position, explosion.transform.rotation);
		//Disable this pumpkin
		gameObject.SetActive (false);
	}

}
