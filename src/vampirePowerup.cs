using UnityEngine;

[System.Serializable]
public class vampirePowerup : MonoBehaviour
{
	private GameObject vampireapple;
	private GameObject redapple;
	private GameObject powerup;
	
	public virtual void Awake ()
	{

		vampireapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		powerup = gameObject;
	}
	
	 /// <summary>
	 /// Triggers only for the player, tagged "Parent". It activates the object tagged "Player2",
	 /// so it must have been active when Awake ran.
	 /// </summary>
	 public virtual void OnTriggerEnter(Collider other)
	{
		
		if(other.tag != "Parent") return;
		vampireapple.SetActive(true);
		redapple.SetActive(false);
		powerup.SetActive(false);
		
	}		
}
