using UnityEngine;

[System.Serializable]
public class camopower : MonoBehaviour
{
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;
	
	/// <summary>
	/// Tagged objects are found in Awake because inactive objects cannot be found later. All three
	/// must be active at load.
	/// </summary>
	public virtual void Awake ()
	{

		yellowapple = (GameObject)GameObject.FindWithTag("Player2");
		redapple = (GameObject)GameObject.FindWithTag("Player");
		powerup = (GameObject)GameObject.FindWithTag("Powerup");
	}
	
	 /// <summary>
	 /// Any collider triggers the swap, not only the player.
	 /// </summary>
	 public virtual void OnTriggerEnter(Collider other)
	{
		
		yellowapple.SetActive(true);
		redapple.SetActive(false);
		powerup.SetActive(false);
		
	}		
}
