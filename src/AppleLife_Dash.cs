/*
 * Tracks three lives for the dash mode. Each coroutine run of Health takes one life, plays that
 * heart's HeartExplode clip, then destroys the heart's parent object. Start must run first: it
 * caches sibling components, finds the pause controller and the red apple by tag, and sets each
 * heart clip to play once. At zero, Health nearly stops game time and plays AppleDie on each
 * flagged apple, then hides the collectibles UI, plays a laugh, ends the game through
 * AppleGameManager.SP and starts one DashScore update before exploding the last heart.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Signifies apple's life in the game which apples ever comes in its path.
/// Keeps track of all the lives divided in 3 phases and plays the heart and death animations.
/// </summary>
[System.Serializable]
public class AppleLife_Dash : MonoBehaviour
{
    /// <summary>
    /// Lowered by one per Health run. Only 2, 1 and 0 trigger anything, so values below zero match
    /// no branch.
    /// </summary>
    public int currentLife = 3;
    /// <summary>
    /// Both arrays are indexed 0 to 2 without length checks, and each heart's parent is destroyed
    /// after that heart's clip.
    /// </summary>
    public GameObject[] healthHeart;		
    public GameObject[] healthParent;
	private GameObject apple;
    private GameObject yellowApple;
    public bool red = true;
    public bool yellow = false;
    public AudioClip appleDeath;
    
    private GameObject pauseButton;
    /// <summary>
    /// Works with canDash as a once-only guard, so the laugh and the score update fire a single
    /// time even when both apple flags are set.
    /// </summary>
    private bool canPlayDeathMusic = true;
    public ApplePauseButton applePauseButton;
    
    private Dash_EnemyDestroyPlayer enemyDestroyPlayer;
    private DashAnimation redYellowAnimation;
    public GameObject collectiblesUI;
    public AudioClip evilLaugh;
    private DashScore dashScore;
    private bool canDash = true;
	
	// Called before the first frame
	public virtual void Start()
	{
        redYellowAnimation = GetComponent(typeof(DashAnimation)) as DashAnimation;
		enemyDestroyPlayer = GetComponent(typeof(Dash_EnemyDestroyPlayer)) as Dash_EnemyDestroyPlayer;
        //for pause button	
        pauseButton = GameObject.FindWithTag("GameController");
        if(pauseButton != null)
            applePauseButton = pauseButton.GetComponent(typeof(ApplePauseButton)) as ApplePauseButton;
        //reference to the apple
        apple = GameObject.FindWithTag("Player");
        
        // Throws if any of the three hearts lacks an Animation with a HeartExplode state.
        healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
        dashScore = GetComponent(typeof(DashScore)) as DashScore;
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
            // second: at timeScale 0.5 the clip runs at speed 2 and the wait is 0.5 scaled
            // seconds.
            healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
			UnityEngine.Object.Destroy(healthParent[0]);
        }
        if(currentLife == 1 && healthHeart[1] != null)
        {
            healthHeart[1].GetComponent<Animation>().Play("HeartExplode");
            healthHeart[1].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
			UnityEngine.Object.Destroy(healthParent[1]);
        }
        if(currentLife == 0)
		{
            // Passing false turns collision between layers 9 and 10 back on.
            Physics.IgnoreLayerCollision(9,10, false);
            if(red == true)
            {
                // applePauseButton is set only when the GameController object was found.
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                // 0.0001 all but stops game time. The speed below becomes 1/0.0001 = 10000, so
                // AppleDie still plays at real-time pace.
                Time.timeScale = 0.0001f;
                apple.GetComponent<Animation>().Play("AppleDie");
                apple.GetComponent<Animation>()["AppleDie"].speed = 1.0f / Time.timeScale;
                apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
                if(this.enabled == true)
                {
                    yield return new WaitForSeconds(1f * Time.timeScale);
                    NGUITools.SetActive(collectiblesUI, false);
                    if(canPlayDeathMusic == true)
                    {
                        GetComponent<AudioSource>().volume = 0.5f;
                        GetComponent<AudioSource>().PlayOneShot(evilLaugh);
                        canPlayDeathMusic = false;
                    }
                    AppleGameManager.SP.SetGameOver();
                    if(canDash == true)
                    {
                        // Runs as a separate coroutine on this behaviour alongside the current
                        // one.
                        StartCoroutine(dashScore.UpdateScores());
                        canDash = false;
                    }
                    red = false;
                }
            }
            // Checked after red. With both flags set, both apples die and this pass skips the
            // already used laugh and score update.
            if(yellow == true)
            {
                if(pauseButton != null)
                    applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                redYellowAnimation.enabled = false;
                Time.timeScale = 0.0001f;
                // The second apple is found by tag only here, not cached in Start.
                yellowApple = GameObject.FindWithTag("Player2");
                yellowApple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
                yellowApple.GetComponent<Animation>().Play("AppleDie");
                yellowApple.GetComponent<Animation>()["AppleDie"].speed = 1.0f / Time.timeScale;
                if(this.enabled == true)
                {
                    yield return new WaitForSeconds(1f * Time.timeScale);
                    NGUITools.SetActive(collectiblesUI, false);
                    if(canPlayDeathMusic == true)
                    {
                        GetComponent<AudioSource>().volume = 0.5f;
                        GetComponent<AudioSource>().PlayOneShot(evilLaugh);
                        canPlayDeathMusic = false;
                    }
                    AppleGameManager.SP.SetGameOver();
                    if(canDash == true)
                    {
                        StartCoroutine(dashScore.UpdateScores());
                        canDash = false;
                    }
                    yellow = false;
                }
            }
            // The last heart explodes only after the death branches and their waits have finished.
            if(healthHeart[2] != null)
            {
                healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
                healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.0f / Time.timeScale;
                yield return new WaitForSeconds(1f * Time.timeScale);
                UnityEngine.Object.Destroy(healthParent[2]);
            }
		}
    }
}
