/*
 * Tracks three lives for the pink mode. Each coroutine run of Health takes one life, plays that
 * heart's HeartExplode clip, then deactivates the heart's parent. Start must run first, as it
 * caches sibling components, finds the pause controller and the red apple by tag, and sets each
 * heart clip to play once. At zero the game clock is nearly stopped and the last heart explodes
 * first. The flagged apple then plays AppleDie, the music objects are switched off, a death clip
 * plays, and about five real seconds later AppleGameManager.SP ends the game.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Signifies apple's life in the game which apples ever comes in its path.
/// Keeps track of all the lives divided in 3 phases and plays the heart and death animations.
/// </summary>
[System.Serializable]
public class AppleLife_Pink : MonoBehaviour
{
    /// <summary>
    /// Lowered by one per Health run. Only 2, 1 and 0 trigger anything, so values below zero match
    /// no branch.
    /// </summary>
    public int currentLife = 3;	
    /// <summary>
    /// Both arrays are indexed 0 to 2 without length checks. Parents are deactivated, not
    /// destroyed, after their heart's clip.
    /// </summary>
    public GameObject[] healthHeart;		
    public GameObject[] healthParent;		
    private GameObject apple;
    private GameObject pinkApple;
    /// <summary>
    /// These flags choose which apple dies at zero. This class never clears them, so with both set,
    /// both branches run and each ends the game.
    /// </summary>
    public bool red = true;
    public bool pink = false;
    public AudioClip appleDeath;
    public GameObject gameMusic;
    public GameObject propellerMusic;

    private GameObject pauseButton;
    private bool canPlayDeathMusic = true;
    public ApplePauseButton applePauseButton;
    public RedPinkAnimation redPinkAnimation;
    public EnemyDestroyPlayer_Pink enemyDestroyPlayer;
	
	// Called before the first frame
	public virtual void Start()
	{
		enemyDestroyPlayer = GetComponent(typeof(EnemyDestroyPlayer_Pink)) as EnemyDestroyPlayer_Pink;
        redPinkAnimation = GetComponent(typeof(RedPinkAnimation)) as RedPinkAnimation;
        //for pause button
        pauseButton = GameObject.FindWithTag("GameController");
        if(pauseButton != null)
            applePauseButton = pauseButton.GetComponent(typeof(ApplePauseButton)) as ApplePauseButton;
        //reference to the apple
        apple = GameObject.FindWithTag("Player");
        
        healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}

	//reduce the life value by 1
	public System.Collections.IEnumerator  Health()
	{
        // Lowered before any yield, so overlapping calls each take exactly one life.
        currentLife--;
        if(currentLife == 2 && healthHeart[0] != null)
        {
            healthHeart[0].GetComponent<Animation>().Play("HeartExplode");
            // Speed 1/timeScale and a wait of 1*timeScale scaled seconds keep both near one real
            // second: at timeScale 0.5, speed is 2 and the scaled wait is 0.5 seconds.
            healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
            healthParent[0].SetActive(false);
        }
        if(currentLife == 1 && healthHeart[1] != null)
        {
            healthHeart[1].GetComponent<Animation>().Play("HeartExplode");
            healthHeart[1].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
            healthParent[1].SetActive(false);
        }
        if(currentLife == 0)
		{
            // Passing false turns collision between layers 9 and 10 back on.
            Physics.IgnoreLayerCollision(9,10, false);
            if(healthHeart[2] != null)
            {
                // Time is slowed before this clip, so its speed becomes 1/0.0001 = 10000 and the
                // 0.0001-second wait still lasts about one real second.
                Time.timeScale = 0.0001f;
                healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
                healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
                yield return new WaitForSeconds(1f * Time.timeScale);
                healthParent[2].SetActive(false);
            }
			if(red == true)
            {                    
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                Time.timeScale = 0.0001f;
                apple.GetComponent<Animation>().Play("AppleDie");
                apple.GetComponent<Animation>()["AppleDie"].speed = 1.0f / Time.timeScale;
                apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
                if(this.enabled == true)
                {
                    gameMusic.SetActive(false);
                    if(canPlayDeathMusic == true)
                    {
                        // appleDeath replaces the source's clip, and spatialBlend 0 plays it as 2D
                        // sound, heard the same wherever the listener is.
                        GetComponent<AudioSource>().clip = appleDeath;
                        GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().loop = false;
                        GetComponent<AudioSource>().volume = 0.1f;
                        GetComponent<AudioSource>().spatialBlend = 0.0f;
                        canPlayDeathMusic = false;
                    }
                    // 5 * 0.0001 scaled seconds is about five real seconds, letting the death clip
                    // play before game over.
                    yield return new WaitForSeconds(5f * Time.timeScale);
                    AppleGameManager.SP.SetGameOver();
                }
            }
            if(pink == true)
            {                    
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                Time.timeScale = 0.0001f;
                redPinkAnimation.enabled = false;
                pinkApple = GameObject.FindWithTag("Player2");
                // Sets the component's default wrap mode, not the AppleDie state's as the red
                // branch does.
                pinkApple.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
                pinkApple.GetComponent<Animation>().Play("AppleDie");
                pinkApple.GetComponent<Animation>()["AppleDie"].speed = 1.0f / Time.timeScale;
                if(this.enabled == true)
                {
                    gameMusic.SetActive(false);
                    // Only the pink death also switches off the propellerMusic object.
                    propellerMusic.SetActive(false);
                    if(canPlayDeathMusic == true)
                    {
                        GetComponent<AudioSource>().clip = appleDeath;
                        GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().loop = false;
                        GetComponent<AudioSource>().volume = 0.1f;
                        GetComponent<AudioSource>().spatialBlend = 0.0f;
                        canPlayDeathMusic = false;
                    }
                    yield return new WaitForSeconds(5f * Time.timeScale);
                    AppleGameManager.SP.SetGameOver();
                }
            }
		}
    }
}
