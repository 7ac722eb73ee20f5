using UnityEngine;

public class WorldSelectBackNew : MonoBehaviour {
	public GameObject worldSelectUI;
	public GameObject[] mainUIAssets;
    public GameObject[] dashAssets;

	void OnClick () {
        foreach (GameObject mA in mainUIAssets)
        {
            mA.SetActive(true);
        }
        foreach (GameObject d in dashAssets)
        {
            // Dash entries may be destroyed or unassigned, so nulls are skipped; main menu entries
            // are not checked.
            if(d != null)
            {
                d.SetActive(true);
            }
        }
		NGUITools.SetActive (worldSelectUI, false);
	}
}
