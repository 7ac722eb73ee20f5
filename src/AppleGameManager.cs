/*
 * Counts the objects tagged Pickup and shows the win or loss menus once the game ends. Awake hides
 * the menus, resets time scale, stores the pickup count and publishes the instance through SP.
 * ApplePickup calls FoundMinis after each pickup, and SetGameOver is the loss entry point. Both
 * end paths go through DisplayGameOver, which picks menus by the build index read in Awake, and
 * then request an interstitial when a plugin manager exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AppleGameManager : MonoBehaviour
{
	public static AppleGameManager SP;

	private int totalMinis;
	private int foundMinis;

	public GameObject gameMenuWon;
	public GameObject completeUI;

	public GameObject gameMenuLost;

 int loadedLevel;

    void Awake()
    {
	
	loadedLevel =  SceneManager.GetActiveScene().buildIndex;

	NGUITools.SetActive(gameMenuWon, false);
	NGUITools.SetActive(gameMenuLost, false);

	if (completeUI != null)
		completeUI.SetActive(false);

		SP =this;
		foundMinis = 0;
		// The count is fixed here, so pickups created later are not counted; with none tagged, the
		// first FoundMinis call wins at once because 1 >= 0.
		totalMinis = GameObject.FindGameObjectsWithTag ("Pickup").Length;

		Time.timeScale = 1.0f;
	}

	public void FoundMinis()
	{
		foundMinis++;	
		if(foundMinis>=totalMinis)
		{
			WonGame();
		}
	}
	
	public void WonGame()
	{
		DisplayGameOver (AppleGameState.won);
		
		if (PluginsManager.instance != null) 
			PluginsManager.instance.ShowInterstitial ();
		
	}

	public void SetGameOver()
	{
            DisplayGameOver(AppleGameState.lost);

		if (PluginsManager.instance != null) 
			PluginsManager.instance.ShowInterstitial ();
		
	}


        private void DisplayGameOver(AppleGameState state)
        {		
            // Build indices 13 and 14 show both menus on a loss, and index 12 on a win hides the
            // menus and runs LoadCutScene instead.
            if (state == AppleGameState.lost && loadedLevel != 13 && loadedLevel != 14)
            {
			NGUITools.SetActive(gameMenuLost,true);
            }
		else if(state == AppleGameState.lost && loadedLevel == 13 || state == AppleGameState.lost && loadedLevel == 14)
		{
			NGUITools.SetActive(gameMenuLost,true);
			NGUITools.SetActive(gameMenuWon,true);
		}
            else if (state == AppleGameState.won)
            {

			if(loadedLevel == 12)
			{
			NGUITools.SetActive(completeUI,false);
			NGUITools.SetActive(gameMenuWon,false);
			StartCoroutine("LoadCutScene");
			}
			else
			{
		    NGUITools.SetActive(completeUI,true);
		    NGUITools.SetActive(gameMenuWon,true);
			}
            }
		
		
	}

	
   public IEnumerator LoadCutScene()
   {
   if(loadedLevel == 12)
   {
   Camera.main.SendMessage("fadeOut");
   yield return new WaitForSeconds(2.0f);
   SceneManager.LoadScene(2);
   }
   }


}
