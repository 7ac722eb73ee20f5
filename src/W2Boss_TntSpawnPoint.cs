/*
 * Draws an icon at this object's position in the Scene view to mark a spawn point.
 */
using System;
using UnityEngine;

[Serializable]
public class W2Boss_TntSpawnPoint : MonoBehaviour
{
    public W2Boss_TntSpawnPoint()
    {
    }
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Player Icon.tif");
    }
    public virtual void Main()
    {
    }
}
