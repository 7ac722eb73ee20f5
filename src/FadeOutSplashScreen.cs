/*
 * One second of scaled time after start, a coroutine loads the scene at build index 2.
 */
using UnityEngine;
using System.Collections;


public class FadeOutSplashScreen : MonoBehaviour
{

	void Start()
	{
	     StartCoroutine ("LoadGame", 1.0f);
	}

      IEnumerator LoadGame(float delay)
      {
         
                
            yield return new WaitForSeconds(delay);

            Application.LoadLevel(2);
        
      }


}
