using System;
using UnityEngine;

[Serializable]
public class IceDropManager : MonoBehaviour
{
	/// <summary>
	/// Touching a "Danger" block shakes it for 1 second, then lets it fall under gravity, and hides
	/// it 10 seconds later. Needs an IceShake and a Rigidbody on the block. A block already falling
	/// is left alone, so standing on it does not shake it again.
	/// </summary>
	public System.Collections.IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Danger" && !hit.rigidbody.useGravity)
		{
			((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = true;
			yield return new WaitForSeconds(1f);
			hit.rigidbody.useGravity = true;
			((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = false;
			yield return new WaitForSeconds(10f);
			hit.gameObject.SetActive(false);
		}
	}

	public void Main()
	{
	}
}
