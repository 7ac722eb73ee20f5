using System;
using UnityEngine;
using System.Collections;



/// <summary>
/// Handles the player touching a hazard. Each hit freezes the game for about one real second, then
/// runs for two more seconds with enemy triggers, the pause button and layer 9/10 collisions
/// disabled. Hits are accepted again about one second after that.
/// </summary>
[System.Serializable]
public class EnemyDestroyPlayer_Camo  : MonoBehaviour
{
	private GameObject appleColor;
	/// <summary>
	/// Needs at least two entries. Index 0 is the flash colour shown during a red hit and index 1
	/// is the colour restored afterwards.
	/// </summary>
	public  Color[] colors = new Color[2];
	private GameObject redapple;
	private GameObject camoapple;
	public  bool red = true;
	public  bool camo = false;
	public  int hitCount = 0;
	public  bool canHit = true;
	public  AudioClip audioHit;
	private GameObject pauseButton;
	private GameObject[] enemyTriggers;
	private CamoController controllerScript;
	
	public virtual void Awake()
	{
		pauseButton = GameObject.FindWithTag("GameController");
		redapple = GameObject.FindWithTag("Player");
		// Throws if the object tagged "Player" is missing, has no Animation, or has no "RedHit"
		// clip.
		redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
		appleColor = GameObject.FindWithTag("ColorFlash");
	}
	
	public virtual void Start()
	{
		// Collected once, so triggers spawned later are never disabled or restored here. Entries
		// destroyed since then become null and are skipped below.
		enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
		// Assumes CamoController is on this same object; every accepted hit calls it.
		controllerScript = (CamoController)GetComponent(typeof(CamoController));
	}
	
	public virtual void NoHit()
	{
		canHit = false;
	}
	
	public virtual void CanHit()
	{
		canHit = true;
	}
	
	/// <summary>
	/// Because this returns IEnumerator, Unity runs it as a coroutine. The waits below therefore
	/// span several frames while other collisions keep arriving.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (this.enabled)
		{
			// If both red and camo are true, both blocks run. The camo block only sees canHit as
			// false, because the red block already cleared it.
			if (red)
			{
				//EnemyWorm1, EnemyWorm2, EnemyWorm3
				if ((hit.gameObject.tag == "EnemyWorm") && (canHit))
				{
					// Cleared before anything else so contacts in the following frames are
					// ignored. Only the delayed CanHit invoke sets it back.
					NoHit();
					// OnDeath is called for every accepted hit, including when hitCount is 3 or
					// more. At that point the freeze and effects below are skipped, and canHit
					// stays false because no CanHit is scheduled.
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					// A very small scale rather than 0, so scaled waits and invokes still advance,
					// just very slowly.
					Time.timeScale = 0.0001F; // Freeze Game
					// Stops layers 9 and 10 colliding for the whole sequence. It must be reset at
					// the end; if the coroutine is stopped early, the layers stay ignored.
					Physics.IgnoreLayerCollision(9,10,true);
					
					appleColor.GetComponent<Renderer>().material.color = colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					// Cancels the freeze for this clip. At timeScale 0.0001 the speed is 10000, so
					// the clip plays at its normal real-time rate.
					redapple.GetComponent<Animation>()["RedHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					// Invoke runs on scaled time. One frozen real second advances only 0.0001 game
					// seconds, so CanHit fires about 3 seconds after the resume below. That
					// is roughly one second after the triggers come back.
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					// A scaled wait of 1 × 0.0001 = 0.0001 game seconds, which at this timeScale
					// lasts about one real second. Changing the freeze scale changes this wait
					// with it.
					yield return new WaitForSeconds (1*Time.timeScale);
					
					// Restored to exactly 1, not to any earlier value, so any other slowdown
					// active before the hit is lost.
					Time.timeScale = 1;   // Resume Game
					// Measured at timeScale 1, so this is about two real seconds of play with the
					// triggers still off.
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					// Only the red branch swaps the flash colour; the camo branch leaves
					// appleColor unchanged.
					appleColor.GetComponent<Renderer>().material.color = colors[1];
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//ChefKnife1, ChefKnife2, ChefKnife3
				if ((hit.gameObject.tag == "ChefKnife") && (canHit))
				{
					NoHit();
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					appleColor.GetComponent<Renderer>().material.color = colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					appleColor.GetComponent<Renderer>().material.color = colors[1];
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//Danger1, Danger2, Danger3
				if ((hit.gameObject.tag == "Danger") && (canHit))
				{
					NoHit();
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					appleColor.GetComponent<Renderer>().material.color = colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					appleColor.GetComponent<Renderer>().material.color = colors[1];
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//bullet1
				if ((hit.gameObject.tag == "bullet1") && (canHit))
				{
					NoHit();
					// The bullet is removed before OnDeath, so it cannot touch the player again
					// during the sequence.
					Destroy(hit.gameObject);
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					appleColor.GetComponent<Renderer>().material.color = colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					appleColor.GetComponent<Renderer>().material.color = colors[1];
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
			} // end if red
			if (camo)
			{
				// Looked up on every hit. This throws below if no object tagged "Player2" exists
				// or it lacks a "CamoHit" clip.
				camoapple = GameObject.FindWithTag("Player2");
				
				//EnemyWorm1, EnemyWorm2, EnemyWorm3
				if ((hit.gameObject.tag == "EnemyWorm") && (canHit))
				{
					NoHit();
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					camoapple.GetComponent<Animation>()["CamoHit"].wrapMode = WrapMode.Once;
					camoapple.GetComponent<Animation>().Play("CamoHit");
					// Same speed compensation as the red hit: 1 / 0.0001 = 10000, so the clip runs
					// at real-time speed while the game is frozen.
					camoapple.GetComponent<Animation>()["CamoHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					// On scaled time, as in the red branch, this ends the grace period about a second
					// after the triggers are re-enabled.
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					// About one real second at the 0.0001 freeze scale.
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//ChefKnife1, ChefKnife2, ChefKnife3
				if ((hit.gameObject.tag == "ChefKnife") && (canHit))
				{
					NoHit();
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					camoapple.GetComponent<Animation>()["CamoHit"].wrapMode = WrapMode.Once;
					camoapple.GetComponent<Animation>().Play("CamoHit");
					camoapple.GetComponent<Animation>()["CamoHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//Danger1, Danger2, Danger3
				if ((hit.gameObject.tag == "Danger") && (canHit))
				{
					NoHit();
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					camoapple.GetComponent<Animation>()["CamoHit"].wrapMode = WrapMode.Once;
					camoapple.GetComponent<Animation>().Play("CamoHit");
					camoapple.GetComponent<Animation>()["CamoHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
				
				//bullet1
				if ((hit.gameObject.tag == "bullet1") && (canHit))
				{
					NoHit();
					// The camo branch also destroys the bullet first, so repeated contact with it
					// cannot retrigger the sequence.
					Destroy(hit.gameObject);
					controllerScript.OnDeath(); // play death sound
					if (hitCount>=3)
					{}
					else
					{
					GetComponent<AudioSource>().PlayOneShot(audioHit);
					
					Time.timeScale = 0.0001F; // Freeze Game
					Physics.IgnoreLayerCollision(9,10,true);
					
					camoapple.GetComponent<Animation>()["CamoHit"].wrapMode = WrapMode.Once;
					camoapple.GetComponent<Animation>().Play("CamoHit");
					camoapple.GetComponent<Animation>()["CamoHit"].speed = 1/Time.timeScale; // Play Apple "Hit" animation
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(false);
						}
					}
					
					Invoke ("CanHit", 3.0F);
					if (pauseButton != null)
					{
					pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds (1*Time.timeScale);
					
					Time.timeScale = 1;   // Resume Game
					yield return new WaitForSeconds (2);
					if (pauseButton != null)
					{
					pauseButton.SetActive(true);
					}
					
					foreach (GameObject trigger in enemyTriggers)    // Can the player be hit again?
					{
						if (trigger != null)
						{
							trigger.SetActive(true);
						}
					}
					
					Physics.IgnoreLayerCollision(9,10,false);
					} // end if hitcount before release
				}
			} // end if camo
		} // end if script is enabled
	} // end OnControllerColliderHit
} // end of EnemyDestroyPlayer_Camo
