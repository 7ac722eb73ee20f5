/*
 * Leaves world selection by showing mainUI and worm, then hiding worldSelect.
 */
using UnityEngine;

public class WorldSelectBackButton : MonoBehaviour {
	public GameObject worldSelect;
	public GameObject mainUI;
	public GameObject worm;

	void OnClick () {
		NGUITools.SetActive (mainUI, true);
		NGUITools.SetActive (worm, true);
		NGUITools.SetActive (worldSelect, false);

	}
}
