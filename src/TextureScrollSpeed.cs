using System;
using UnityEngine;

[Serializable]
public class TextureScrollSpeed : MonoBehaviour
{
	public float scrollspeed;
	
	private float offset;
	
	public TextureScrollSpeed()
	{
		scrollspeed = 0.1f;
		offset = 0.5f;
	}
	
	public virtual void Update()
	{
		// The offset starts at 0.5 and gains scrollspeed UV units per second. Converting to
		// Vector2 drops z, so only y scrolls.
		offset += Time.deltaTime * scrollspeed;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector3(0, offset, offset));
	}
}
