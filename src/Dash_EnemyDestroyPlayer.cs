using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the player being struck. The red block uses the "Player" and "ColorFlash" objects, and
/// the yellow block uses "Player2" and "ColorFlash2". Each hit flashes a colour, nearly freezes
/// time, hides enemy triggers and the pause button, then restores everything.
/// </summary>
[System.Serializable]
public class Dash_EnemyDestroyPlayer : MonoBehaviour {
	
	//COLORS
	private GameObject appleColor;
	private GameObject appleColor2;
	/// <summary>
	/// Four slots are used: 0 is the red flash and 1 its reset colour, 2 is the yellow flash and 3
	/// its reset colour.
	/// </summary>
	public Color[] colors = new Color[4];
	
	//APPLES
	private GameObject redapple;
	private GameObject yellowapple;
	
	//BOOLEANS
	public bool red = true;
	/// <summary>
	/// Red and yellow may both be true. The first block that accepts a hit clears canHit, so the
	/// second block skips that same hit.
	/// </summary>
	public bool yellow = false;
	/// <summary>
	/// Hit effects run only while this is below 3. It is not changed anywhere in this class.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// Guards every hit branch. It is cleared before the coroutine first yields, so repeated
	/// collision callbacks during recovery do nothing.
	/// </summary>
	public bool canHit = true;
	
	//AUDIO
	public AudioClip audioHit;
	
	//PAUSE
	private GameObject pauseButton;
	
	//enemy death Triggers
	private GameObject[] enemyTriggers;
	/// <summary>
	/// Read from this same GameObject in Start. A hit throws if the component is absent.
	/// </summary>
	private DashController_Lightning controllerScript;
	
	/// <summary>
	/// Runs before any Start, so the "Player" object and its "RedHit" clip must exist when this
	/// loads, or the indexer throws.
	/// </summary>
	public virtual void Awake ()
	{
		//find the gameController and set it to false when hit
		pauseButton = GameObject.FindWithTag("GameController");

		//RED
		redapple = GameObject.FindWithTag("Player");
		// With WrapMode.Once the clip stops at its end instead of looping.
		redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;

		//set up the color flash
		appleColor = GameObject.FindWithTag("ColorFlash");
	}
		
	/// <summary>
	/// Enemy triggers are collected once here. FindGameObjectsWithTag skips inactive objects, so
	/// only triggers active at this moment are hidden and restored later.
	/// </summary>
	public virtual void  Start (){
		
		//Find all objects with the "EnemyDeathTrigger"
		enemyTriggers=GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
		
		//controller 
		controllerScript = ((DashController_Lightning)gameObject.GetComponent(typeof(DashController_Lightning)));
		
	}
	
	/// <summary>
	/// Blocks further hits until CanHit runs.
	/// </summary>
	public virtual void NoHit ()
	{
		canHit = false;

	}

	/// <summary>
	/// Called by name through Invoke, so renaming it silently breaks the recovery.
	/// </summary>
	public virtual void CanHit ()
	{
		canHit =true;

		
	}


	/// <summary>
	/// Unity runs this message as a coroutine because it returns IEnumerator, and each collision
	/// starts a new one. All ten branches below repeat the same sequence; only the tag, the objects
	/// and the colour slots differ.
	/// </summary>
	public virtual IEnumerator  OnControllerColliderHit ( ControllerColliderHit  hit   ){
		
		//only run if script is enabled
		if (this.enabled == true)
		{
			
			//RED
			if (red==true)
			{
				//first enemy
				if (hit.gameObject.tag == "EnemyWorm" && canHit == true)
				{
					//can't be hit
					NoHit ();
					// Called for every accepted hit, whether or not the hit effects below run.
					controllerScript.OnDeath();
					
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor.GetComponent<Renderer>().material.color = colors[0];
						
						// Set again before every play, in case something else changed the wrap
						// mode since Awake.
						redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						redapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						redapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Entries are null-checked because a destroyed GameObject compares equal
						// to null while the array still holds it.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Time.timeScale is global, so this restores speed for every system in the
						// scene. The earlier wait was 1 * 0.0001 = 0.0001 scaled seconds, which is
						// about one real second at the frozen rate.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor.GetComponent<Renderer>().material.color = colors[1];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the same array that was hidden. Objects destroyed meanwhile
							// are skipped.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
					
					}
				
				}
				// Same sequence as the worm branch, for the "ChefKnife" tag.
				if (hit.gameObject.tag == "ChefKnife" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Runs even when hitCount is 3 or more. Only the effects are gated.
					controllerScript.OnDeath();
					
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor.GetComponent<Renderer>().material.color = colors[0];
						
						// Animation speed is set to 1 / 0.0001 = 10000 a few lines below, so the
						// clip plays at normal real-time speed while time is frozen.
						redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						redapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						redapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden while the hit plays. They stay hidden for the two
						// unscaled-rate seconds after time is restored.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Both waits use scaled time. Invoke("CanHit", 3) also counts scaled time,
						// so canHit returns about 3 real seconds after this line, roughly a second
						// after the triggers come back.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor.GetComponent<Renderer>().material.color = colors[1];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Must pair with the hide above. If the coroutine stops early, for
							// example when the object is disabled, the triggers stay inactive.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "Danger" tag.
				if (hit.gameObject.tag == "Danger" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Runs before the hitCount check, like the other branches.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor.GetComponent<Renderer>().material.color = colors[0];
						
						// The hit uses the "RedHit" clip on the "Player" object.
						redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						redapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						redapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Hidden and restored around the recovery waits, as in the branches above.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Global restore. Anything else that changed timeScale during the wait is
						// overwritten to 1.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor.GetComponent<Renderer>().material.color = colors[1];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Re-enables the triggers collected in Start.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "EnemySpider" tag.
				if (hit.gameObject.tag == "EnemySpider" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Runs before the effects, regardless of hitCount.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor.GetComponent<Renderer>().material.color = colors[0];
						
						// Same clip and object as the other red branches.
						redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						redapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						redapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Hidden for the frozen second plus two seconds.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Returns time to normal speed after about one real second.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor.GetComponent<Renderer>().material.color = colors[1];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Null entries are skipped.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "bullet1" tag, which also removes the projectile.
				if (hit.gameObject.tag == "bullet1" && canHit == true)
				{
					//can't be hit
					NoHit ();	

					// Destroy takes effect at the end of the frame, so the reference is still
					// usable by OnDeath below.
					Destroy(hit.gameObject);
					// Called after the bullet is queued for destruction.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor.GetComponent<Renderer>().material.color = colors[0];
						
						// Same clip and object as the other red branches.
						redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						redapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						redapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden as in the other branches.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// The earlier wait lasted 0.0001 scaled seconds at a timeScale of 0.0001.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor.GetComponent<Renderer>().material.color = colors[1];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the triggers hidden above.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				
				
			}


			
			
			//YELLOW
			if (yellow==true)
			{
				//find color flash
				appleColor2 = GameObject.FindWithTag("ColorFlash2");
				
				// Looked up on every collision, not cached. The "Player2" object must carry a clip
				// named "RedHit", and "ColorFlash2" must exist, or the code below throws.
				yellowapple = GameObject.FindWithTag("Player2");
				//first enemy
				if (hit.gameObject.tag == "EnemyWorm" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Yellow branches follow the red sequence but use colour slots 2 and 3.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
						
						// The yellow object plays a clip named "RedHit" as well.
						yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						yellowapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Same shared trigger array as the red branches.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Global time restore, as in the red branches.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[3];


						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the shared triggers.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
				
				}
				// Same sequence for the "ChefKnife" tag on the yellow object.
				if (hit.gameObject.tag == "ChefKnife" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Runs before the effects, regardless of hitCount.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
						
						// The clip name is "RedHit" here too.
						yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						yellowapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden during recovery.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Time is restored after about one real second.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[3];


						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Null entries are skipped.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "Danger" tag on the yellow object.
				if (hit.gameObject.tag == "Danger" && canHit == true)
				{
					
					//can't be hit
					NoHit ();	
					// Runs before the effects, regardless of hitCount.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
						
						// Same clip on the yellow object.
						yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						yellowapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden during recovery.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Time is restored to normal speed.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[3];


						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the triggers hidden above.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "EnemySpider" tag on the yellow object.
				if (hit.gameObject.tag == "EnemySpider" && canHit == true)
				{
					//can't be hit
					NoHit ();	
					// Runs before the effects, regardless of hitCount.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
						
						// Same clip on the yellow object.
						yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						yellowapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden during recovery.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Time is restored to normal speed.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[3];


						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the triggers hidden above.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				// Same sequence for the "bullet1" tag on the yellow object, which also removes the
				// projectile.
				if (hit.gameObject.tag == "bullet1" && canHit == true)
				{
					//can't be hit
					NoHit ();	

					// The bullet is removed at the end of the frame.
					Destroy(hit.gameObject);
					// Runs whether or not the effects below play.
					controllerScript.OnDeath();
					//if it's the first three hits
					if (hitCount<3)
					{
						
						//play a sound when hit
						GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slow down time when hit
						Time.timeScale = 0.0001f;
						
						//Ignore collision for TWO objects - kinda recreating the die in hit - but it's good
						Physics.IgnoreLayerCollision(9,10);
						
						//color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
						
						// Same clip on the yellow object.
						yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.GetComponent<Animation>().Play("RedHit");
						
						//change the speed of the animation to go faster
						yellowapple.GetComponent<Animation>()["RedHit"].speed = 1.0f/Time.timeScale;
						
						// Triggers are hidden during recovery.
						foreach (GameObject enemy in enemyTriggers){
							if(enemy != null)
								enemy.SetActive(false);
						}
						
						//wait for each hit event for 3 seconds so the player has time to recover
						Invoke("CanHit", 3);
						
						//turn off pause
						if (pauseButton != null) 
							pauseButton.SetActive(false);
						
						//wait till the hit is finished to set time back and show pause menu again
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Time is restored to normal speed.
						Time.timeScale = 1;
						
						//wait till the enemy has moved far enough away form the screen
						yield return new WaitForSeconds(2);
						
						//turn back on the puase menu
						if (pauseButton != null) 
							pauseButton.SetActive(true);
					
						
						//reset color flash
						appleColor2.GetComponent<Renderer>().material.color = colors[3];

						// turn our colliders back on when an enemy is attacking
						foreach (GameObject enemy in enemyTriggers){
							// Restores the triggers hidden above.
							if(enemy != null)
								enemy.SetActive(true);
						}
					
						//uncollide again
						Physics.IgnoreLayerCollision(9,10, false);
												
					}
					
				}
				
				
			}
			
		}

	}
	
	
	
}
