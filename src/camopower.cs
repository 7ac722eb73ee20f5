using UnityEngine;

[System.Serializable]
public class camopower : MonoBehaviour
{
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;
	
	/// <summary>
	/// Tagged objects are found in Awake because inactive objects cannot be found later. Both models
	/// must be active at load.
	/// </summary>
	public virtual void Awake ()
	{

		yellowapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		powerup = gameObject;
	}
	
	 /// <summary>
	 /// Only the player, tagged "Parent", triggers the swap.
	 /// </summary>
	 public virtual void OnTriggerEnter(Collider other)
	{
		
		if(other.tag != "Parent") return;
		yellowapple.SetActive(true);
		redapple.SetActive(false);
		powerup.SetActive(false);
		
	}		
}
