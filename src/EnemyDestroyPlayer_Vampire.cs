using UnityEngine;
using System.Collections;

/// <summary>
/// Player hit handling for two forms. One hit slows time to near zero for about a real second,
/// pauses enemy triggers, the pause button and collisions between layers 9 and 10, and allows no
/// further hits for about 4 real seconds.
/// </summary>
[System.Serializable]
public class EnemyDestroyPlayer_Vampire : MonoBehaviour{
	
	//create a gameObject
	private GameObject appleColor;
	/// <summary>
	/// Filled only when the vampire form takes a hit, by a tag search on every hit.
	/// </summary>
	private GameObject appleColor2;
	
	//create an array of colors
	public Color[] colors = new Color[4];

    private GameObject redapple;
    private GameObject vampireapple;

    /// <summary>
    /// red and vampire are checked separately. If both are true, one contact runs both blocks:
    /// OnDeath is called twice and the second block sees canHit already false.
    /// </summary>
    public bool red = true;
    public bool vampire = false;

	//create variable
	public int hitCount;
	
	/// <summary>
	/// Shared guard for all branches. Tags are checked in order, and the first match clears it, so
	/// one contact triggers at most one branch per form.
	/// </summary>
	public bool canHit = true;

	//creates space for a hit sound effect (drag the sound effect in the inspector after)
	public AudioClip audioHit;
	
	GameObject pauseButton;

	
	//gets gameObject
	public virtual void  Awake (){

        // May be null. Every use below checks for that first.
        pauseButton = GameObject.FindWithTag("GameController");

        //finds gameObject based on tag name
        redapple = GameObject.FindWithTag("Player");
        // Requires an object tagged "Player" with an Animation that has a "RedHit" clip, or this
        // line throws. The wrap mode is set again before every play, so this line only covers the
        // first frame.
        redapple.GetComponent <Animation>()["RedHit"].wrapMode=WrapMode.Once;
        //find gameObject with "colorFlash" tag
        appleColor = GameObject.FindWithTag("ColorFlash");	
	}

    VampireController controllerScript;
	
	public virtual void  Start (){

        // Collected once. Later hits reuse this list rather than searching again.
        enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
        // Must be on the same object. Every hit branch calls OnDeath on it without a null check.
        controllerScript = (VampireController)GetComponent(typeof(VampireController));
	}
	
	GameObject[] enemyTriggers;

	/// <summary>
	/// Also called by name through Invoke-style callers. Renaming either method breaks the string
	/// in the Invoke calls.
	/// </summary>
	public virtual void  NoHit (){
		
		canHit = false;
	}

	public virtual void  CanHit (){
		
		canHit = true;
	}


	//looks for collisions with particular object on the gameObject
	public virtual IEnumerator OnControllerColliderHit ( ControllerColliderHit hit  ){
		
		
		//executes code based on the tag of the gameObject the player collided with
		if (this.enabled) {
			
			if (red == true) {
				
				if (hit.gameObject.tag == "EnemyWorm" && canHit == true) {

                    // canHit is cleared before anything else, so contacts in the following frames
                    // skip every branch. Only the Invoke below sets it back, and that Invoke is
                    // reached only while hitCount is below 3. Once hitCount reaches 3, hits stay
                    // blocked from here on.
                    NoHit();


					// Reported on every accepted hit, including those where hitCount is 3 or more
					// and no hit effect plays.
					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						// colors must hold at least 4 entries. The red form uses 0 for the flash
						// and 1 afterwards. The vampire form uses 2 and 3.
						appleColor.GetComponent<Renderer> ().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent <Animation>().Play("RedHit");
                        // Counters the time scale so the clip runs at normal real-time speed: 1 /
                        // 0.0001 = 10000.
                        redapple.GetComponent<Animation>()["RedHit"].speed=1 / Time.timeScale;
                        // Only triggers that were active when Start ran are in this list. A
                        // trigger that was inactive then, or that spawns later, is never paused.
                        // Destroyed entries compare equal to null, so they are skipped.
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						// Invoke runs on scaled time. The next 0.0001 scaled seconds take about 1
						// real second, then 3 seconds pass at normal speed, so hits are accepted
						// again about 4 real seconds after this one.
						Invoke ("CanHit", 3f);
						
						// The wait below is in scaled time. At a scale of 0.0001, 1 * 0.0001
						// scaled seconds is about 1 real second. If the scale set above changes,
						// this wait changes with it unless it uses the same value.
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						// Restored in the same step as the triggers, so the pause button comes
						// back only after the 2 normal seconds have passed.
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor.GetComponent<Renderer> ().material.color = colors[1];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);
						
						// The collision ignore is global and was set at the start of the hit. This
						// is its only reset, about 3 real seconds after the hit. It stays ignored
						// if the coroutine stops before here, for example when the object is
						// disabled or destroyed.
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				if (hit.gameObject.tag == "ChefKnife" && canHit == true) {

                    NoHit();


					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor.GetComponent<Renderer> ().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent <Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed=1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor.GetComponent<Renderer> ().material.color = colors[1];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);
						
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				// Hazards use the same sequence as enemies. They are not destroyed, so staying in
				// contact starts a new hit as soon as canHit returns.
				if (hit.gameObject.tag == "Danger" && canHit == true) {

                    NoHit();


					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor.GetComponent<Renderer> ().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent <Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed=1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor.GetComponent<Renderer> ().material.color = colors[1];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);
						
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				if (hit.gameObject.tag == "bullet1" && canHit == true) {

                    NoHit();

                    // The bullet is removed before the death is reported, so a second contact with
                    // it in a later frame cannot happen even after canHit returns.
                    Destroy(hit.gameObject);	

					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor.GetComponent<Renderer> ().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent <Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed=1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor.GetComponent<Renderer> ().material.color = colors[1];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);
						
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
			}
			
			if (vampire == true) {

                // Requires objects tagged "Player2" and "ColorFlash2". Each needs a Renderer, and
                // the Player2 object needs an Animation with a "VampireHit" clip.
                vampireapple = GameObject.FindWithTag("Player2");
                appleColor2 = GameObject.FindWithTag("ColorFlash2"); 

                // The vampire branches repeat the red ones, using vampire objects, clips and color
                // slots 2 and 3. Any timing change must be made in all eight branches.
                if (hit.gameObject.tag == "EnemyWorm" && canHit == true) {

                    NoHit();

					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        vampireapple.GetComponent<Animation>()["VampireHit"].wrapMode = WrapMode.Once;
                        vampireapple.GetComponent<Animation>().Play("VampireHit");
                        // Same real-time correction as the red form: 1 / 0.0001 = 10000.
                        vampireapple.GetComponent<Animation>()["VampireHit"].speed = 1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor2.GetComponent<Renderer> ().material.color = colors[3];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);

						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				if (hit.gameObject.tag == "ChefKnife" && canHit == true) {

                    NoHit();

					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        vampireapple.GetComponent<Animation>()["VampireHit"].wrapMode = WrapMode.Once;
                        vampireapple.GetComponent<Animation>().Play("VampireHit");
                        vampireapple.GetComponent<Animation>()["VampireHit"].speed = 1/Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor2.GetComponent<Renderer> ().material.color = colors[3];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);

						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				if (hit.gameObject.tag == "Danger" && canHit == true) {

                    NoHit();

					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        vampireapple.GetComponent<Animation>()["VampireHit"].wrapMode = WrapMode.Once;
                        vampireapple.GetComponent<Animation>().Play("VampireHit");
                        vampireapple.GetComponent<Animation>()["VampireHit"].speed = 1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor2.GetComponent<Renderer> ().material.color = colors[3];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);

						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
				if (hit.gameObject.tag == "bullet1" && canHit == true) {

                    NoHit();

                    Destroy(hit.gameObject);	

					controllerScript.OnDeath();
						
                    //code that executes if hitCount is less than "3"
                    if (hitCount < 3){

                        GetComponent<AudioSource>().PlayOneShot(audioHit);
						
						//slows down time inside the game
						Time.timeScale = 0.0001f;
						
						//ignores collisions between selected layers
						Physics.IgnoreLayerCollision(9,10,true);
						
						appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        vampireapple.GetComponent<Animation>()["VampireHit"].wrapMode = WrapMode.Once;
                        vampireapple.GetComponent<Animation>().Play("VampireHit");
                        vampireapple.GetComponent<Animation>()["VampireHit"].speed = 1 / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (false);

						Invoke ("CanHit", 3f);
						
						if (pauseButton!=null)
						pauseButton.SetActive (false);

						//waits for 1 real-time second before executing the code below
						yield return new WaitForSeconds(1*Time.timeScale); 

						//returns time back to normal speed
						Time.timeScale = 1f;
						
						//waits for "2" seconds
						yield return new WaitForSeconds (2);
						
						if (pauseButton!=null)
						pauseButton.SetActive (true);

						//change alpha to indicate different mode
						appleColor2.GetComponent<Renderer> ().material.color = colors[3];
						
						foreach (GameObject obj in enemyTriggers)
						if (obj!=null)
						obj.SetActive (true);
						
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				
			}

		}

	}

}
