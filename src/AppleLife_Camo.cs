using UnityEngine;

/// <summary>
/// A variant for two player characters, chosen by the red and camo flags. Hits call Life, and
/// Update shows the result.
/// </summary>
[System.Serializable]
public class AppleLife_Camo : MonoBehaviour
{
	//Integers
	public int currentLife = 3;

	//Game Objects
	public GameObject[] healthHeart;
	public GameObject[] healthParent;
	private GameObject apple;
	private GameObject camoApple;

	//Booleans
	public bool red = true;  
	public bool camo = false;
	private bool canPlayDeathMusic = true;
	// The life count that Health was last started for.
	private int shownLife = 3;

	//Audio Clips
	public AudioClip appleDeath;

    //Object
	public GameObject gameMusic;
	GameObject pauseButton;

	//Scripts
	public ApplePauseButton applePauseButton;
	public EnemyDestroyPlayer_Camo enemyDestroyPlayer;
	public RedCamoAnimation redCamoAnimation;

	// Use this for initialization
	public virtual void Start ()
	{
        // Grabs Script.
		redCamoAnimation = GetComponent(typeof(RedCamoAnimation)) as RedCamoAnimation;
		enemyDestroyPlayer = GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo;

        // Finds pause button
        pauseButton = GameObject.FindWithTag ("GameController");

        // See if the object is there.
        if (pauseButton != null)

        // Grabs script.
        applePauseButton = pauseButton.GetComponent(typeof(ApplePauseButton)) as ApplePauseButton;

        // Finds Player with tag.
		apple = GameObject.FindWithTag("Player");

        //Set animations wrep mode.
		healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}
	
    // Function to call health.
	public virtual void Update ()
	{
		// Starts Health once for each new value of the count, lowered through Life or set by the
		// controller.
		if (currentLife != shownLife)
		{
			shownLife = currentLife;
			StartCoroutine(Health());
		}
	}

    // Function for subtracting from the player's life count.
	public virtual void Life ()
	{
		// Only lowers the count. Hearts change on the next Update, and nothing here stops the
		// count from going below zero.
		currentLife -= 1;
	}
	
	// Function for taking a life away from the player every time a hit has occurred.
	public virtual System.Collections.IEnumerator Health ()
	{
		// Checks if the current life of player is 2 and heart object to not be null.
		if(currentLife == 2 && healthHeart[0] != null)
		{
			// Plays the animation of the heart for the player life when health is depleted.
			healthHeart [0].GetComponent<Animation>().Play("HeartExplode");
			// Uses the same real-time timing as AppleLife: speed is 1/timeScale and the wait is
			// 1*timeScale.
			healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;

			// Yields to wait 1 second.
			yield return new WaitForSeconds(1 * Time.timeScale);

			// Deactivates the heart object.
			healthParent [0].SetActive(false);
		}
		
		// Checks to see if current life is 1 and if the second heart object is there.
		if(currentLife == 1 && healthHeart[1] != null)
		{
			// Plays the animation of the heart for the player life when health is depleted.
			healthHeart [1].GetComponent<Animation>().Play("HeartExplode");
			healthHeart[1].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;

			// Yields to wait 1 second.
			yield return new WaitForSeconds(1 * Time.timeScale);

			// Deactivates the heart object.
			healthParent [1].SetActive(false);
		}
				
		// Checks to see if life is under 1
		if(currentLife == 0)
		{
			// Turns collision with layer 10, enemies, back on.
            Physics.IgnoreLayerCollision(9, 10, false);
			
			// sees if red apple is enabled.
			if(red == true)
			{
				// Disables pause function and destroy.
                if (pauseButton != null)
				applePauseButton.enabled = false;
				
				// Disables enemy destroying player script.
				enemyDestroyPlayer.enabled = false;
				
				// Slows time scale nearly to a stop.
				Time.timeScale = 0.0001f;
				
				// Plays animation of Red Apple dieing.
				apple.GetComponent<Animation>().Play("AppleDie");
				// Speed is set after Play at the near-zero timeScale, so the die clip runs at
				// about normal real-time speed.
				apple.GetComponent<Animation>()["AppleDie"].speed = 1/Time.timeScale;
				apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
			
				// canPlayDeathMusic keeps the clip from restarting when the camo branch runs too.
				if(this.enabled == true)
				{
					// Sets the game music game object to false.
            		gameMusic.SetActive(false);
            
					// Checks to see if the death audio can still be played.
					if ( canPlayDeathMusic == true)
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
		   				
		   				// Sets death audio bool to false.
						canPlayDeathMusic=false;
      				}
					
					// Yields for 5 seconds.
					yield return new WaitForSeconds(5 * Time.timeScale);
					
					// Goes to game over script.
                	((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			
			// Sees if camo apple is enabled.
			if(camo == true)
			{
				// Disables pause function and destroy.
                if (pauseButton != null)
                applePauseButton.enabled = false;
				
				// Disables enemy destroying player script.
				enemyDestroyPlayer.enabled = false;
				
				// Disables Camo red animating script.
				redCamoAnimation.enabled = false;
				
				// Slows time scale nearly to a stop.
				Time.timeScale = 0.0001f;
				
				// Grabs Camo.
				camoApple = GameObject.FindWithTag("Player2");
				
				// Plays animation of Camo dieing.
				camoApple.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
				// Here wrapMode is set on the whole Animation, not on the AppleDie state as on the
				// red path.
				camoApple.GetComponent<Animation>().Play("AppleDie");
				camoApple.GetComponent<Animation>()["AppleDie"].speed = 1/Time.timeScale;
				
				if(this.enabled == true)
				{
					// Sets the game music game object to false.
            		gameMusic.SetActive(false);
            
					// Checks to see if the death audio can still be played.
					if ( canPlayDeathMusic == true)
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
		   				
						// Sets death audio bool to false.
						canPlayDeathMusic=false;
      				}
					
					// Yields for 5 seconds.
					yield return new WaitForSeconds(5 * Time.timeScale);
					
					// Goes to game over screen.
                	((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}

			// Checks if the third heart object is there for when the player's life is 0.
			if(healthHeart[2] != null)
			{
				// Plays the animation of the heart for the player life when health is depleted.
				Time.timeScale = 0.0001f;
				// timeScale is set again here because this runs even when neither red nor camo is
				// set.
				healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
				healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1/Time.timeScale;
						
				// Yields to wait 1 second.
				yield return new WaitForSeconds(1 * Time.timeScale);
						
				// Deactivates the heart object.
				healthParent [2].SetActive(false);
			}
		}
	}
    public virtual void Main() {}
}
