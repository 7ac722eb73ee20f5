/*
 * Keeps this object's GhostWormPatrol disabled from Start until the player first comes within
 * distance units, then enables it; this code never disables it again.
 */
using UnityEngine;

[System.Serializable]
public class GhostPatrolActive : MonoBehaviour {
	public Transform player;
	public float distance = 40;
	
	public virtual void  Start () {
		((GhostWormPatrol)GetComponent(typeof(GhostWormPatrol))).enabled = false;
	}
	
	public virtual void  Update () {	
		if ((player.position - transform.position).magnitude < distance) {
			((GhostWormPatrol)GetComponent(typeof(GhostWormPatrol))).enabled = true;
		}
	}
}
