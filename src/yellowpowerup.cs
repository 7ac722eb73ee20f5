using UnityEngine;

[System.Serializable]
public class yellowpowerup : MonoBehaviour
{
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;
	
	public virtual void Awake ()
	{

		yellowapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		powerup = gameObject;
	}
	
	 /// <summary>
	 /// Only the player, tagged "Parent", triggers this.
	 /// </summary>
	 public virtual void OnTriggerEnter(Collider other)
	{
		
		if(other.tag != "Parent") return;
		// Both models must be active at load for Awake to find them by tag.
		yellowapple.SetActive(true);
		redapple.SetActive(false);
		powerup.SetActive(false);
		
	}		
}
