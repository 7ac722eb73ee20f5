/*
 * Coroutines end a hit's grace period by turning layer collisions back on after two scaled
 * seconds; a projectile hit also sends Life first.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AppleProjectile : MonoBehaviour
{
	public AppleProjectile()
	{
	}

	public virtual IEnumerator HitByProjectile()
	{
		// DontRequireReceiver lets this pass quietly when no component on the object has a Life
		// method.
		this.SendMessage("Life", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2);
		Physics.IgnoreLayerCollision(9, 10, false);
	}

	public virtual IEnumerator HitByMissile()
	{
		yield return new WaitForSeconds(2);
		Physics.IgnoreLayerCollision(0, 11, false);
		Physics.IgnoreLayerCollision(9, 11, false);
	}

}
