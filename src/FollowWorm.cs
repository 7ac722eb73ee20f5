/*
 * Component with empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class FollowWorm : MonoBehaviour {
	public virtual void  Start () {
	}
	
	public virtual void  Update () {
	}
}
