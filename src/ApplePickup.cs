/*
 * Reacts when the object tagged Pickup enters this trigger. It first saves unlock and seed flags
 * to PlayerPrefs and disables the pause button script. It then runs a timed celebration before
 * reporting to AppleGameManager. Awake caches the Pickup, greenApple and GameController objects by
 * tag. The coroutine's waits add up to 8.1 seconds (2.1 + 1 + 1 + 2 + 2), so FoundMinis, and with
 * it any win menu, comes only after the celebration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class ApplePickup : MonoBehaviour
{
 private GameObject greenApple;
 public Transform starParticles;
 public GameObject greenParent;
 public GameObject animatedControlledApple;

 public AudioClip appleHoorah;
 public GameObject gameMusic;
 public AudioClip appleCollect;
 public AudioClip fireWorks;

 private GameObject applePickup;
 private GameObject pauseButton;


  /// <summary>
  /// When this is true at pickup time, the current level's Seed key is stored as 2.
  /// </summary>
  public   bool gotAllSeeds = false;

    void Awake()
    {
        applePickup = GameObject.FindWithTag("Pickup");
        greenApple = GameObject.FindWithTag("greenApple");
        // Passing false makes layers 9 and 10 collide again, undoing any ignore set earlier for
        // that pair.
        Physics.IgnoreLayerCollision(9, 10, false);
		pauseButton = GameObject.FindWithTag("GameController");
		
    }

	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pickup")
        {
			// Progress is written before the coroutine starts, so it is stored even if the
			// celebration is cut short.
			LevelUpdates();

			if(pauseButton != null)
			{
			pauseButton.GetComponent<ApplePauseButton>().enabled = false;
			}
				
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			print("found apple");
			StartCoroutine(ApplePickupComplete());
		
        }
	}

	IEnumerator ApplePickupComplete()
        {
           greenApple.GetComponent<Animation>().Play("appleCollected");
           yield return new WaitForSeconds(2.1f);
    
           greenParent.GetComponent<Collider>().isTrigger = true;
           applePickup.GetComponent<Collider>().isTrigger = true;

           greenParent.GetComponent<Rigidbody>().AddForce(Vector3.up * 10000f);

          transform.LookAt(Camera.main.transform);

           // WrapMode.Once plays the clip a single time, whatever wrap mode the clip had before.
           animatedControlledApple.GetComponent<Animation>()["AppleCollect"].wrapMode = WrapMode.Once;
           animatedControlledApple.GetComponent<Animation>().Play("AppleCollect");

          gameMusic.SetActive(false);

          GetComponent<AudioSource>().PlayOneShot(appleHoorah);

          Instantiate(starParticles, greenApple.transform.position, starParticles.transform.rotation);

        	GetComponent<AudioSource>().PlayOneShot(fireWorks);

                     yield return new WaitForSeconds(1f);

         GetComponent<AudioSource>().PlayOneShot(appleCollect);


                   yield return new WaitForSeconds(1f);

         GetComponent<AudioSource>().PlayOneShot(fireWorks);

          // The green parent disappears 4.1 seconds after the trigger (2.1 + 1 + 1).
          greenParent.SetActive(false);

			yield return new WaitForSeconds(2f);
			GetComponent<AudioSource>().PlayOneShot(fireWorks);
                     yield return new WaitForSeconds(2f);
		// This is the last step, so the game manager's win check runs only after every sound and
		// effect has started.
		AppleGameManager.SP.FoundMinis();

            
        }



	/// <summary>
	/// Maps the active build index to PlayerPrefs keys. Indices 12, 23, 34 and 45 each set one
	/// unlock key, and 56 sets GameBeat. An index n from 3 to 11 sets Level(n-1)Unlocked and, with
	/// gotAllSeeds, Seed(n-2) = 2; for example, index 5 sets Level4Unlocked and Seed3. Any other
	/// index writes nothing, and PlayerPrefs.Save is not called here.
	/// </summary>
	void LevelUpdates()
	{
	
	if(SceneManager.GetActiveScene().buildIndex == 12) //world1
	{
	PlayerPrefs.SetInt("Level11Unlocked",1);
	}
	if(SceneManager.GetActiveScene().buildIndex == 23) //world2
	{
	PlayerPrefs.SetInt("Level21Unlocked",1);
	}	
	if(SceneManager.GetActiveScene().buildIndex == 34) //world3
	{
	PlayerPrefs.SetInt("Level31Unlocked",1);
	}	
	if(SceneManager.GetActiveScene().buildIndex == 45) //world4
	{
	PlayerPrefs.SetInt("Level41Unlocked",1);
	}	
	if(SceneManager.GetActiveScene().buildIndex == 56) //ultimate boss
	{
	PlayerPrefs.SetInt("GameBeat",1);
	}

	if(SceneManager.GetActiveScene().buildIndex == 3) //2
	{
	PlayerPrefs.SetInt("Level2Unlocked",1);
	
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed1",2);
	}
	
	}	
	if(SceneManager.GetActiveScene().buildIndex == 4) //3
	{
	PlayerPrefs.SetInt("Level3Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed2",2);
	}
	}	
	if(SceneManager.GetActiveScene().buildIndex == 5) //4
	{
	PlayerPrefs.SetInt("Level4Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed3",2);
	}
	}	
	if(SceneManager.GetActiveScene().buildIndex == 6) //5
	{
	PlayerPrefs.SetInt("Level5Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed4",2);
	}
	}		
	if(SceneManager.GetActiveScene().buildIndex == 7) //6
	{
	PlayerPrefs.SetInt("Level6Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed5",2);
	}
	}		
	if(SceneManager.GetActiveScene().buildIndex == 8) //7
	{
	PlayerPrefs.SetInt("Level7Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed6",2);
	}
	}	
	if(SceneManager.GetActiveScene().buildIndex == 9) //8
	{
	PlayerPrefs.SetInt("Level8Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed7",2);
	}
	}
	if(SceneManager.GetActiveScene().buildIndex == 10) //9
	{
	PlayerPrefs.SetInt("Level9Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed8",2);
	}
	}
	if(SceneManager.GetActiveScene().buildIndex == 11) //10 final boss
	{
	PlayerPrefs.SetInt("Level10Unlocked",1);
	if(gotAllSeeds)
	{
	PlayerPrefs.SetInt("Seed9",2);
	}
	}
	}
}
