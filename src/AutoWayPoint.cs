/*
 * Draws the Waypoint.tif gizmo icon at this object's position in the Scene view.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoWayPoint : MonoBehaviour {
	public virtual void OnDrawGizmos() => Gizmos.DrawIcon(transform.position, "Waypoint.tif");
	public virtual void Main() {
	}
}
