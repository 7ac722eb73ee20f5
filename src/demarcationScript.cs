using UnityEngine;

/// <summary>
/// Holds levelRestart, which the floor buttons clear while they are pressed.
/// </summary>
public class demarcationScript : MonoBehaviour
{
	public static bool levelRestart;
}
