/*
 * Tracks three lives for a player that may be the red apple, the vampire, or both, and plays the
 * heart and death effects. Life lowers currentLife, and Update starts the Health coroutine once
 * for each new value. Health explodes and hides the heart for that count. At zero it disables the
 * pause button and enemy component, nearly freezes time and plays the death animation at
 * compensated speed. It then plays the death clip once and asks AppleGameManager to end the game.
 * Start must run first to fetch sibling components and tagged objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AppleLife_Vampire : MonoBehaviour
{
	public int currentLife;

	public GameObject[] healthHeart;

	public GameObject[] healthParent;

	private GameObject apple;

	private GameObject vampireApple;

	public bool red;

	public bool vampire;

    public AudioClip appleDeath;

    public GameObject gameMusic;

    private GameObject pauseButton;

	/// <summary>
	/// Guards the death clip so it is set up and played once, even when both death branches run.
	/// </summary>
	private bool canPlayDeathMusic;

	/// <summary>
	/// The life count that Health was last started for.
	/// </summary>
	private int shownLife;

	public ApplePauseButton applePauseButton;

	public EnemyDestroyPlayer_Vampire enemyDestroyPlayer;

	public RedVampireAnimation redVampireAnimation;

	/// <summary>
	/// Defaults are three lives with the red branch on, and shownLife matches currentLife so Update
	/// does not start Health on the first frame.
	/// </summary>
	public AppleLife_Vampire()
	{
		this.currentLife = 3;
		this.red = true;
		this.canPlayDeathMusic = true;
		this.shownLife = 3;
	}

	public virtual void Start()
	{
		this.redVampireAnimation = (RedVampireAnimation)this.GetComponent(typeof(RedVampireAnimation));
		this.enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire)this.GetComponent(typeof(EnemyDestroyPlayer_Vampire));
		this.apple = GameObject.FindWithTag("Player");
		this.pauseButton = GameObject.FindWithTag("GameController");
		if (this.pauseButton != null)
		{
            this.applePauseButton = (ApplePauseButton)this.pauseButton.GetComponent(typeof(ApplePauseButton));
        }
		// Each heart explosion plays once and stops rather than looping; healthHeart needs at
		// least three entries here.
		this.healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		this.healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		this.healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}

	public virtual void Update()
	{
		// Health starts once for each new value of currentLife, lowered through Life or set by the
		// controller.
		if (this.currentLife != this.shownLife)
		{
			this.shownLife = this.currentLife;
			this.StartCoroutine(this.Health());
		}
	}

	public virtual void Life()
	{
		this.currentLife--;
	}

	public virtual IEnumerator Health()
	{
		// Hearts are spent from index 0 upward: two lives left explodes heart 0, one left explodes
		// heart 1, and zero explodes heart 2 after the death branches.
		if (this.currentLife == 2 && this.healthHeart[0] != null)
		{
			this.healthHeart[0].GetComponent<Animation>().Play("HeartExplode");
			// Speed is the inverse of timeScale so the clip runs at normal pace when time is
			// slowed; at 0.0001 the speed is 10000.
			this.healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1f / Time.timeScale;
			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps this near one
			// real second; at 0.0001 it waits 0.0001 scaled seconds.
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
				// Nearly stops the game, while the death animation below, at speed 1/timeScale,
				// still plays at normal pace.
				Time.timeScale = 0.0001f;
				this.apple.GetComponent<Animation>().Play("AppleDie");
				this.apple.GetComponent<Animation>()["AppleDie"].speed = 1f / Time.timeScale;
				this.apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.Loop;
				// Stopping the music, the death clip and game over happen only while this
				// component is enabled.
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
					// 5 × 0.0001 scaled seconds is about five real seconds before the game manager
					// on the main camera ends the game.
					yield return new WaitForSeconds(5f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			// This is not an else, so with red and vampire both true both death animations start
			// and canPlayDeathMusic keeps the clip from restarting.
			if (this.vampire)
			{
				if (this.pauseButton != null)
				{
					this.applePauseButton.enabled = false;
				}
				this.enemyDestroyPlayer.enabled = false;
				this.redVampireAnimation.enabled = false;
				Time.timeScale = 0.0001f;
				this.vampireApple = GameObject.FindWithTag("Player2");
				this.vampireApple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
				this.vampireApple.GetComponent<Animation>().Play("VampireDeath");
				this.vampireApple.GetComponent<Animation>()["VampireDeath"].speed = 1f / Time.timeScale;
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
			// The last heart explodes only after any waits in the death branches have finished.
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
