/*
 * Runs the same heart and death flow as the vampire variant, but each run of Health first lowers
 * currentLife by one. So every start of the coroutine costs a life. Hearts 0, 1 and 2 explode at
 * two, one and zero lives. At zero, the red and yellow branches each disable the pause button and
 * enemy component, nearly freeze time and loop AppleDie. If this component is enabled, they also
 * play the death clip once and call SetGameOver after about five real seconds. Start fetches
 * sibling components and tagged objects and must run before Health.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AppleLife_Yellow : MonoBehaviour
{
	public int currentLife;

	public GameObject[] healthHeart;

	public GameObject[] healthParent;

	private GameObject apple;

	private GameObject yellowApple;

	public bool red;

	public bool yellow;

	public AudioClip appleDeath;

	public GameObject gameMusic;

	private GameObject pauseButton;

	/// <summary>
	/// Starts true and is cleared by the first death branch that plays the clip, so a second branch
	/// in the same run does not restart it.
	/// </summary>
	private bool canPlayDeathMusic;

	public ApplePauseButton applePauseButton;

	public Platformer_EnemyDestroyPlayer enemyDestroyPlayer;

	public RedYellowAnimation redYellowAnimation;

	public AppleLife_Yellow()
	{
		this.currentLife = 3;
		this.red = true;
		this.canPlayDeathMusic = true;
	}

	public virtual void Start()
	{
		this.redYellowAnimation = (RedYellowAnimation)this.GetComponent(typeof(RedYellowAnimation));
		this.enemyDestroyPlayer = (Platformer_EnemyDestroyPlayer)this.GetComponent(typeof(Platformer_EnemyDestroyPlayer));
		this.pauseButton = GameObject.FindWithTag("GameController");
		if (this.pauseButton != null)
		{
			this.applePauseButton = (ApplePauseButton)this.pauseButton.GetComponent(typeof(ApplePauseButton));
		}
		this.apple = GameObject.FindWithTag("Player");
		this.healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		this.healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		this.healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}

	public virtual IEnumerator Health()
	{
		// Decrementing before any check means the tested value is the count after this hit: 3
		// becomes 2 and explodes heart 0.
		this.currentLife--;
		if (this.currentLife == 2 && this.healthHeart[0] != null)
		{
			this.healthHeart[0].GetComponent<Animation>().Play("HeartExplode");
			// Inverse speed and a wait scaled by timeScale keep the explosion and the one-second
			// pause at real-time length when timeScale is low.
			this.healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1f / Time.timeScale;
			yield return new WaitForSeconds(1f * Time.timeScale);
			this.healthParent[0].SetActive(false);
		}
		if (this.currentLife == 1 && this.healthHeart[1] != null)
		{
			this.healthHeart[1].GetComponent<Animation>().Play("HeartExplode");
			this.healthHeart[1].GetComponent<Animation>()["HeartExplode"].speed = 1f / Time.timeScale;
			yield return new WaitForSeconds(1f * Time.timeScale);
			this.healthParent[1].SetActive(false);
		}
		if (this.currentLife == 0)
		{
			// Turns collisions between layers 9 and 10 back on.
			Physics.IgnoreLayerCollision(9, 10, false);
			if (this.red)
			{
				if (this.pauseButton != null)
				{
					this.applePauseButton.enabled = false;
				}
				this.enemyDestroyPlayer.enabled = false;
				Time.timeScale = 0.0001f;
				this.apple.GetComponent<Animation>().Play("AppleDie");
				this.apple.GetComponent<Animation>()["AppleDie"].speed = 1f / Time.timeScale;
				this.apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.Loop;
				if (this.enabled)
				{
					this.gameMusic.SetActive(false);
					if (this.canPlayDeathMusic)
					{
						GetComponent<AudioSource>().clip = appleDeath;
						GetComponent<AudioSource>().Play();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().volume = 0.1f;
						GetComponent<AudioSource>().spatialBlend = 0;
						this.canPlayDeathMusic = false;
					}
					yield return new WaitForSeconds(5f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			// This is not an else, so red and yellow deaths can both start in one run.
			if (this.yellow)
			{
				if (this.pauseButton != null)
				{
					this.applePauseButton.enabled = false;
				}
				this.enemyDestroyPlayer.enabled = false;
				this.redYellowAnimation.enabled = false;
				Time.timeScale = 0.0001f;
				this.yellowApple = GameObject.FindWithTag("Player2");
				// Here the wrap mode is set on Player2's AppleDie state before Play, so the clip
				// loops while time is frozen.
				this.yellowApple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.Loop;
				this.yellowApple.GetComponent<Animation>().Play("AppleDie");
				this.yellowApple.GetComponent<Animation>()["AppleDie"].speed = 1f / Time.timeScale;
				if (this.enabled)
				{
					this.gameMusic.SetActive(false);
					if (this.canPlayDeathMusic)
					{
						GetComponent<AudioSource>().clip = appleDeath;
						GetComponent<AudioSource>().Play();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().volume = 0.1f;
						GetComponent<AudioSource>().spatialBlend = 0;
						this.canPlayDeathMusic = false;
					}
					// 5 × 0.0001 scaled seconds is about five real seconds before game over.
					yield return new WaitForSeconds(5f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			if (this.healthHeart[2] != null)
			{
				Time.timeScale = 0.0001f;
				this.healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
				this.healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1f / Time.timeScale;
				yield return new WaitForSeconds(1f * Time.timeScale);
				this.healthParent[2].SetActive(false);
			}
		}
	}

}
