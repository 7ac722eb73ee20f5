using UnityEngine;

/// <summary>
/// Life count and heart display for one player. Health is a coroutine, so it must be started with
/// StartCoroutine on each hit.
/// </summary>
[System.Serializable]
public class AppleLife : MonoBehaviour
{
	//Integers
	public int currentLife = 3;
	public int loadedLevel;

	//Game Objects
	public GameObject[] healthHeart;
	public GameObject[] healthParent;
	private GameObject apple;
	public GameObject gameMusic;
	public GameObject controlUI;
	/// <summary>
	/// Found by tag in Start and may be null. The pause script is touched only when this object
	/// exists.
	/// </summary>
	GameObject pauseButton;

	//Audio Clips
	public AudioClip appleDeath;

    //Script  
    EnemyDestroyPlayer enemyScript;
    RedController redController;
    RedAnimation redAnimation;
    ApplePauseButton applePauseButton;

    
    //Stores the loaded level.
    public virtual void Awake()
    {
		// Gets level index.
		loadedLevel = Application.loadedLevel;
    }
	// Use this for initialization
	public virtual void Start ()
	{
        // Finds pause button
        pauseButton = GameObject.FindWithTag ("GameController");
        
        // See if the object is there.
        if (pauseButton != null)
       
        // Get Script.
        applePauseButton = pauseButton.GetComponent(typeof(ApplePauseButton)) as ApplePauseButton;
        
        // Grabs Script.
		enemyScript = GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer;
        redController = GetComponent(typeof(RedController)) as RedController;
        redAnimation = GetComponent(typeof(RedAnimation)) as RedAnimation;

        // Finds Player with tag.
		apple = GameObject.FindWithTag("Player");

        // Set animations wrap mode.
		healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		// WrapMode.Once makes the explode clip stop after one play instead of looping.
		healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}
	
	// Function for taking a life away from the player every time a hit has occurred.
	public virtual System.Collections.IEnumerator Health ()
	{
		// Takes one life away from the player.
        currentLife--;

        // Checks to see if life is under three and if the first heart object is there and not yet
        // exploded.
        if (currentLife < 3 && healthHeart[0] != null && healthHeart[0].GetComponent<Renderer>().enabled)
        
        // See if the loaded level is different from three.
        if (loadedLevel != 3)
		{
			// Plays the animation of the heart for the player life when health is depleted.
			healthHeart [0].GetComponent<Animation>().Play("HeartExplode");
			// The clip speed is 1/timeScale and the wait is 1*timeScale, so the explode takes
			// about one real second at any timeScale, including the near-zero one after death.
			healthHeart [0].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;
				
			// Yields to wait 1 second.
			yield return new WaitForSeconds(1 * Time.timeScale);
				
			// Deactivates the heart object.
			healthHeart [0].GetComponent<Renderer>().enabled = false;
		}
		
		else
		{
			// This else belongs to the inner loadedLevel check, so it runs only when the outer
			// life and null check passed.
			healthHeart [0].GetComponent<Renderer>().material.color = Color.black;
		}

		// Checks to see if life is under two and if the second heart object is there and not yet
		// exploded.
		if (currentLife < 2 && healthHeart[1] != null && healthHeart[1].GetComponent<Renderer>().enabled)
        
        // See if loaded level is different from three.
        if (loadedLevel != 3)
		{
			// Plays the animation of the heart for the player life when health is depleted.
			healthHeart [1].GetComponent<Animation>().Play("HeartExplode");
			healthHeart [1].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;
				
			// Yields to wait 1 second.
			yield return new WaitForSeconds(1 * Time.timeScale);
				
			// Deactivates the heart object.
			healthHeart [1].GetComponent<Renderer>().enabled = false;
		}
		
		else
		{
			healthHeart [1].GetComponent<Renderer>().material.color = Color.black;
		}
				
		// Checks to see if life is under 1
		if(currentLife < 1)
		{
			// Turns collision with layer 10, enemies, back on.
            Physics.IgnoreLayerCollision(9, 10, false);
			
			// Disables pause function and destroy.
            if (pauseButton != null)
				applePauseButton.enabled = false;

			// Disables script to disable enemy destroying player.
			enemyScript.enabled = false;

			// Disables movement from player.
			redController.enabled = false;

			// Disables animation on player.
			redAnimation.enabled = false;

			// Slows time scale nearly to a stop.
			Time.timeScale = 0.0001f;

			// Plays the "AppleDie" animation.
			apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
			apple.GetComponent<Animation>()["AppleDie"].speed = 1/Time.timeScale;
			apple.GetComponent<Animation>().Play("AppleDie");
			
			// Music stops and game over follows only while this component is enabled. The enabled
			// flag is cleared at the end of the non-level-3 path.
			if(this.enabled == true)
			{
				// Sets the game music game object to false.
            	gameMusic.SetActive(false);
            
				// Checks to see if the death audio is playing.
				if ( GetComponent<AudioSource>().isPlaying == false )
            	{
                	// Adds the death audio clip to the audio source.
	           		GetComponent<AudioSource>().clip = appleDeath;
   	         
					// Plays the death audio.
					GetComponent<AudioSource>().Play();
					
					// Turns looping off.
		   			GetComponent<AudioSource>().loop = false;
		   			
		   			// Sets volume to quiter.
		   			GetComponent<AudioSource>().volume = 0.1f;
		   			
					// Turns spatial blend off.
		   			GetComponent<AudioSource>().spatialBlend = 0;
      			}
      			
				// Yields for 5 seconds.
				yield return new WaitForSeconds(5 * Time.timeScale);
				
				// Goes to set gameover.
                AppleGameManager.SP.SetGameOver();

                // Chekcs to see if the loaded level is different from 3.
                if (loadedLevel != 3)
				{
					// Plays hear explode animation.
					healthHeart [2].GetComponent<Animation>().Play("HeartExplode");
					// Heart 2 is exploded only after SetGameOver, so the final heart changes after
					// the game over call.
					healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;
						
					// Yields for 1 second.
					yield return new WaitForSeconds(1 * Time.timeScale);
						
					// Disables renderer for the heart objects below.
					healthHeart [2].GetComponent<Renderer>().enabled = false;

					// Yields for 1 second.
					yield return new WaitForSeconds(1 * Time.timeScale);

					// Disables script.
					this.enabled = false;
				}
				else
				{
					healthHeart [2].GetComponent<Renderer>().material.color = Color.black;
				}
			}
		}
	}
    public virtual void Main() {}
}
