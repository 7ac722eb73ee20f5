using UnityEngine;

/// <summary>
/// The level's bounds, which YellowCameraScrolling keeps the view inside. One per level scene.
/// </summary>
public class LevelAttributes : MonoBehaviour
{
	public Rect bounds;

	public static LevelAttributes GetInstance()
	{
		return (LevelAttributes)FindObjectOfType(typeof(LevelAttributes));
	}
}
