/*
 * Sets the attached Animation component to loop when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class LoopAnimation : MonoBehaviour
{

	public virtual void Start()
	{
		GetComponent<Animation>().wrapMode = WrapMode.Loop;

	}
}
