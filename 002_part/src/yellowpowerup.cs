using UnityEngine;

[System.Serializable]
public class yellowpowerup : MonoBehaviour
{
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;
	
	public virtual void Awake ()
	{

		yellowapple = (GameObject)GameObject.FindWithTag("Player2");
		redapple = (GameObject)GameObject.FindWithTag("Player");
		powerup = gameObject;
	}
	
	 /// <summary>
	 /// Any collider triggers this, not only the player.
	 /// </summary>
	 public virtual void OnTriggerEnter(Collider other)
	{
		
		// Both models must be active at load for Awake to find them by tag.
		yellowapple.SetActive(true);
		redapple.SetActive(false);
		powerup.SetActive(false);
		
	}		
}
