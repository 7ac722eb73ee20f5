/*
 * Returns from world selection by activating every main UI asset and each non-null dash asset,
 * then hiding worldSelectUI.
 */
using UnityEngine;

public class WorldSelectBackNew : MonoBehaviour {
	public GameObject worldSelectUI;
	public GameObject[] mainUIAssets;
    public GameObject[] dashAssets;

	void OnClick () {
        foreach (GameObject mainUIAsset in mainUIAssets)
        {
            mainUIAsset.SetActive(true);
        }
        foreach (GameObject dashAsset in dashAssets)
        {
            // Empty slots in dashAssets are skipped.
            if(dashAsset != null)
            {
                dashAsset.SetActive(true);
            }
        }
		NGUITools.SetActive (worldSelectUI, false);
	}
}
