/*
 * Reacts to the player's character controller touching a hazard with any of six tags. While a hit
 * is allowed, it blocks further hits, reports the death to a RedController on the same object and,
 * if hitCount is below 3, runs a timed hit sequence. The sequence plays a sound, drops
 * Time.timeScale to 0.0001, tints the ColorFlash object, plays RedHit at compensated speed,
 * disables the enemy death triggers and the GameController object, and ignores collisions between
 * layers 9 and 10. About one real second later time returns to normal, and two seconds after that
 * everything is restored. canHit is the shared gate, cleared by NoHit and set again by a delayed
 * CanHit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EnemyDestroyPlayer : MonoBehaviour
{
	/// <summary>
	/// Renderer whose material colour is swapped to colors[0] during a hit and back to colors[1]
	/// afterwards.
	/// </summary>
	private GameObject appleColor;

	/// <summary>
	/// Index 0 is the hit tint and index 1 the colour restored at the end, so the array needs at
	/// least two entries.
	/// </summary>
	public Color[] colors = new Color[2];

	public GameObject redapple;
	/// <summary>
	/// The hit sequence runs only while this is below 3; this class reads it but does not change
	/// it.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// Gate checked by every tag branch; cleared at the start of a hit and set again by the delayed
	/// CanHit call.
	/// </summary>
	public bool canHit = true;
	public AudioClip audioHit;

	private GameObject pauseButton;

	/// <summary>
	/// Collected once in Start, so triggers created later are not toggled; entries destroyed since
	/// then are skipped by the null checks.
	/// </summary>
	private GameObject[] enemyTriggers;

	private RedController controllerScript;

	/// <summary>
	/// The Player object must exist when this runs, because its Animation component is accessed
	/// straight after the lookup.
	/// </summary>
	public void Awake()
	{

		pauseButton = GameObject.FindWithTag("GameController");
		this.redapple = GameObject.FindWithTag("Player");
        // Set up front and again before each play so RedHit stops after one pass instead of
        // looping.
        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
		this.appleColor = GameObject.FindWithTag("ColorFlash");

	}

	public void Start()
	{
		this.enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
		// Looked up on this same GameObject; OnDeath is called on it for every accepted hit,
		// whatever hitCount is.
		this.controllerScript = GetComponent<RedController>();
	}


	public void NoHit()
	{
		this.canHit = false;
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops hits from being re-enabled.
	/// </summary>
	public void CanHit()
	{
		this.canHit = true;
	}



	public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		// A disabled component ignores all hits.
		if (base.enabled)
		{
			if (hit.gameObject.tag == "EnemyWorm" && this.canHit && hit.gameObject != null)
			{
				// Clearing canHit first means further contacts during the sequence are ignored.
				this.NoHit();
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					// At this scale one scaled second lasts about 10,000 real seconds, so the game
					// appears frozen while the hit plays.
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					// 1 / 0.0001 = 10000, which cancels the slowdown so the animation plays at its
					// normal real-time pace.
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					// Invoke counts scaled time: the frozen phase covers only 0.0001 scaled
					// seconds. CanHit therefore fires about 3 real seconds after time resumes,
					// roughly one second after the restore below.
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					// WaitForSeconds uses scaled time and reads timeScale while it is still
					// 0.0001. The wait is 1 * 0.0001 = 0.0001 scaled seconds, which is about one
					// real second.
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					// Runs at normal speed, so this is two real seconds before the scene is
					// restored.
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					// Collisions between these layers resume only at the end, after the triggers
					// are active again.
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}
			// Same sequence as the EnemyWorm branch. Tags differ and canHit is cleared first, so
			// one contact starts at most one sequence.
			if (hit.gameObject.tag == "ChefKnife" && this.canHit && hit.gameObject != null)
			{
				this.NoHit();
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}

			// The kingWorm, Danger and EnemySpider branches run the identical sequence.
			if (hit.gameObject.tag == "kingWorm" && this.canHit)
			{
				this.NoHit();
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}
			if (hit.gameObject.tag == "Danger" && this.canHit)
			{
				this.NoHit();
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}
			if (hit.gameObject.tag == "EnemySpider" && this.canHit)
			{
				this.NoHit();
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}
			// The only branch that destroys the hitting object; the bullet is removed before the
			// hitCount check, so it goes even when no sequence runs.
			if (hit.gameObject.tag == "bullet1" && this.canHit)
			{
				this.NoHit();
				Destroy(hit.gameObject);
				this.controllerScript.OnDeath();
				if (this.hitCount < 3)
				{
					base.GetComponent<AudioSource>().PlayOneShot(this.audioHit);
					Time.timeScale = 0.0001f;
					Physics.IgnoreLayerCollision(9, 10, true);
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[0];
					redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
					redapple.GetComponent<Animation>().Play("RedHit");
					redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(false);
						}
					}
					this.Invoke("CanHit", 3f);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(false);
					}
					yield return new WaitForSeconds(1 * Time.timeScale);
					Time.timeScale = 1f;
					yield return new WaitForSeconds(2);
					if (this.pauseButton != null)
					{
						this.pauseButton.SetActive(true);
					}
					this.appleColor.GetComponent<Renderer>().material.color = this.colors[1];
					foreach (GameObject go in this.enemyTriggers)
					{
						if (go != null)
						{
							go.SetActive(true);
						}
					}
					Physics.IgnoreLayerCollision(9, 10, false);
				}
			}
			// Ends the iterator when no branch matched, or after the chosen sequence has finished.
			yield break;
		}
	}
}
