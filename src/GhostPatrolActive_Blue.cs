/*
 * Keeps this object's GhostWormPatrol_Blue disabled from Start until the player first comes within
 * distance units, then enables it; this code never disables it again.
 */
using UnityEngine;

[System.Serializable]
public class GhostPatrolActive_Blue : MonoBehaviour {
	public Transform player;
	public float distance = 40;
	
	public virtual void  Start () {
		((GhostWormPatrol_Blue)GetComponent(typeof(GhostWormPatrol_Blue))).enabled = false;
	}
	
	public virtual void  Update () {	
		if ((player.position - transform.position).magnitude < distance) {
			((GhostWormPatrol_Blue)GetComponent(typeof(GhostWormPatrol_Blue))).enabled = true;
		}
	}
}
