/*
 * Holds inspector references to two cameras, a platform, an explosion and a sound, and on Awake
 * caches the object tagged "Parent".
 */
using System;
using UnityEngine;

[Serializable]
public class IceBlockDrop : MonoBehaviour
{
	public Camera camera1;

	public Camera camera3;

	public GameObject platform;

	public Transform explosion;

	public AudioClip bling;

	private GameObject apple;

	public void Awake()
	{
		apple = GameObject.FindWithTag("Parent");
	}

	public void Main()
	{
	}
}
