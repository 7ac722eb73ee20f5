/*
 * Scrolls the material's main texture leftward by scrollSpeed UV units per second of game time.
 */
using System;
using UnityEngine;

[Serializable]
public class Scroller : MonoBehaviour
{
	public float scrollSpeed;
	
	public Scroller()
	{
		scrollSpeed = 0.5f;
	}
	
	public virtual void Update()
	{
		var offset = Time.time * scrollSpeed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(-offset, 0);
	}
}
