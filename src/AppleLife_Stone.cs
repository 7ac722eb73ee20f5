/*
 * Tracks three lives for the stone mode, split between a counter and a per-frame watcher. Life or
 * a direct write lowers currentLife, and Update compares it with shownLife to start Health as a
 * coroutine once for each new value. Health never changes the count: it plays the matching heart's
 * HeartExplode clip and deactivates its parent. At zero it nearly stops game time, plays AppleDie
 * on each flagged apple and swaps the level music for a death clip. After about five real seconds
 * it ends the game through the main camera's AppleGameManager, then explodes the last heart.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Signifies apple's life in the game which apples ever comes in its path.
/// Keeps track of all the lives divided in 3 phases and plays the heart and death animations.
/// </summary>
[System.Serializable]
public class AppleLife_Stone : MonoBehaviour
{
    /// <summary>
    /// Only 2, 1 and 0 trigger effects in Health, so values below zero match no branch.
    /// </summary>
    public int currentLife = 3;	
    /// <summary>
    /// Both arrays are indexed 0 to 2 without length checks, and parents are deactivated after
    /// their heart's clip.
    /// </summary>
    public GameObject[] healthHeart;		
    public GameObject[] healthParent;		
	private GameObject apple;
    private GameObject stoneApple;
    /// <summary>
    /// These flags choose which apple dies at zero. Red is handled first, and this class clears
    /// neither flag.
    /// </summary>
    public bool red = true;
    public bool stone = false;
    public AudioClip appleDeath;
    public GameObject gameMusic;
    private GameObject pauseButton;
    private bool canPlayDeathMusic = true;
    // The life count that Health was last started for.
    private int shownLife = 3;
    public ApplePauseButton applePauseButton;
    public EnemyDestroyPlayer_Stone enemyDestroyPlayer;
    public RedStoneAnimation redStoneAnimation;
	
	// Called before the first frame
	public virtual void Start()
	{
        redStoneAnimation = GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation;
		enemyDestroyPlayer = GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone;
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

	
	// Called every frame
	public virtual void Update()
	{
        // Health starts once for each new value of currentLife, which is lowered elsewhere:
        // through Life, or set by the controller.
        if(currentLife != shownLife)
        {
            // Set before starting the run so each value starts it once. A drop of two within one
            // frame, say 3 to 1, starts one run at 1, and that run skips heart 0.
            shownLife = currentLife;
            StartCoroutine(Health());
        }
	}

	//reduce the life value by 1
	public virtual void Life()
	{
        // Only lowers the count. The effects follow when the next Update sees the change.
        currentLife--;
	}

    /// <summary>
    /// A run still waiting on a heart may overlap with the run for the next life count.
    /// </summary>
    public System.Collections.IEnumerator  Health()
	{
        // Every check reads currentLife as it is at that moment, so a value lowered during an
        // earlier wait is seen by the later checks.
        if(currentLife == 2 && healthHeart[0] != null)
        {
            healthHeart[0].GetComponent<Animation>().Play("HeartExplode");
            // Speed 1/timeScale and a wait of 1*timeScale scaled seconds keep both near one real
            // second: at timeScale 0.5, speed is 2 and the wait is 0.5 scaled seconds.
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
            Physics.IgnoreLayerCollision(9,10, false);
            if(red == true)
            {
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                // 0.0001 all but stops game time. AppleDie's speed becomes 10000, so it still
                // plays at real-time pace.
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
                        // sound.
                        GetComponent<AudioSource>().clip = appleDeath;
                        GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().loop = false;
                        GetComponent<AudioSource>().volume = 0.1f;
                        GetComponent<AudioSource>().spatialBlend = 0.0f;
                        canPlayDeathMusic = false;
                    }
                    // 5 * 0.0001 scaled seconds is about five real seconds before game over.
                    yield return new WaitForSeconds(5f * Time.timeScale);
                    // Needs an AppleGameManager on the camera tagged MainCamera. Camera.main is
                    // null when no such camera exists.
                    Camera.main.GetComponent<AppleGameManager>().SetGameOver();
                }
            }
            if(stone == true)
            {
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                redStoneAnimation.enabled = false;
                Time.timeScale = 0.0001f;
                stoneApple = GameObject.FindWithTag("Player2");
                stoneApple.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
                stoneApple.GetComponent<Animation>().Play("AppleDie");
                stoneApple.GetComponent<Animation>()["AppleDie"].speed = 1.0f / Time.timeScale;
                if(this.enabled == true)
                {
                    gameMusic.SetActive(false);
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
                    Camera.main.GetComponent<AppleGameManager>().SetGameOver();
                }
            }

            // Reached only after the death branches and their waits. The time scale is set again
            // so this clip and its wait stay near one real second.
            if(healthHeart[2] != null)
            {
                Time.timeScale = 0.0001f;
                healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
                healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
                yield return new WaitForSeconds(1f * Time.timeScale);
                healthParent[2].SetActive(false);
            }
		}
    }
}
