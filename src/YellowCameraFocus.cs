using UnityEngine;

/// <summary>
/// On the camera: hands YellowCameraScrolling the player, tagged "Parent", as its target.
/// </summary>
public class YellowCameraFocus : MonoBehaviour
{
	public virtual void Start ()
	{
		((YellowCameraScrolling)GetComponent(typeof(YellowCameraScrolling))).SetTarget(GameObject.FindWithTag("Parent").transform);
	}
}
