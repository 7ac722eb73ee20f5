/*
 * While canShoot is true, each Update starts a coroutine that waits three seconds and then spawns
 * a snowBall copy at this object's position with the prefab's rotation.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowBallShoot : MonoBehaviour
{
	public Transform snowBall;

	public bool canShoot;

	public virtual void Update()
	{
		if (canShoot)
		{
			StartCoroutine("DelayedShot", 3f);
		}
	}

	public virtual IEnumerator DelayedShot(float delay)
	{
		yield return new WaitForSeconds(3f);
		StopCoroutine("DelayedShot");
		Transform projectile = UnityEngine.Object.Instantiate(snowBall, transform.position, snowBall.rotation);
	}

	public virtual void Main()
	{
	}
}
