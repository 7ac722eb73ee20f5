using UnityEngine;

/// <summary>
/// On the player: how YellowCameraScrolling frames it. The controllers set maxLookAhead by the
/// facing and the zoom zones change heightOffset.
/// </summary>
public class CameraTargetAttributes : MonoBehaviour
{
	public float heightOffset = 0.0f;
	public float distanceModifier = 1.0f;
	public float velocityLookAhead = 0.15f;
	public Vector2 maxLookAhead = new Vector2(3.0f, 3.0f);
}
