/*
 * Shows saved progress on the world-select screen by checking PlayerPrefs keys and switching
 * markers on or off. UpdateUserStatus runs at Start and again each time StoryModeButton opens the
 * world select. It first shows or hides every objectParents entry to match whether worlds[0] is
 * active, then refreshes the level and seed markers. Both refresh methods act only while worlds[0]
 * is active; otherwise they change nothing. Only whether a key exists matters; its stored value is
 * never read.
 */
using UnityEngine;

public class MenuButtonLock : MonoBehaviour {

	/// <summary>
	/// Entry k goes with babyGreens[k], buttons[k] and key "Level" + (k + 2) + "Unlocked", so nine
	/// entries are needed.
	/// </summary>
	public GameObject[] leafs;
    public GameObject[] buttons;
    public GameObject[] worlds;
    public GameObject[] worldSelect;
    /// <summary>
    /// Ten entries are needed: indices 0 to 8 follow the level keys, and index 9 follows
    /// "Level11Unlocked" alone.
    /// </summary>
    public GameObject[] babyGreens;
    public GameObject[] yellowSeeds;
    public GameObject[] objectParents;
    public GameObject worldSelectUI;
		
    public GameObject dashUI;
        
    void Start ()
	{
		UpdateUserStatus();
	}
	
	/// <summary>
	/// Public so StoryModeButton can refresh the markers each time the world select opens.
	/// </summary>
	public void UpdateUserStatus ()
	{
		// Only worlds[0] is read anywhere in this class, so worlds needs at least one entry.
		if(worlds[0].activeSelf == true)
		{
			foreach(GameObject parent in objectParents)
			{
				parent.SetActive(true);
			}
		}
		else
		{
			foreach(GameObject parent in objectParents)
			{
				parent.SetActive(false);
			}
		}
		
		ShowLevelProgress();
		ShowSeedProgress();
	}
	
	/// <summary>
	/// The two checks for each level exclude each other, so exactly one branch runs per level while
	/// worlds[0] is active. For example, with "Level5Unlocked" saved, leafs[3] is hidden and
	/// babyGreens[3] and buttons[3] are shown. Without that key, the leaf shows and the baby green
	/// and button stay hidden.
	/// </summary>
	void ShowLevelProgress()
	{
		if(PlayerPrefs.HasKey("Level2Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[0],true);
			NGUITools.SetActive(babyGreens[0],false);
			NGUITools.SetActive(buttons[0],false);
		}
		if(PlayerPrefs.HasKey("Level2Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[0],false);
			NGUITools.SetActive(babyGreens[0],true);
			NGUITools.SetActive(buttons[0],true);
		}
		
		if(PlayerPrefs.HasKey("Level3Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[1],true);
			NGUITools.SetActive(babyGreens[1],false);
			NGUITools.SetActive(buttons[1],false);
		}
		if(PlayerPrefs.HasKey("Level3Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[1],false);
			NGUITools.SetActive(babyGreens[1],true);
			NGUITools.SetActive(buttons[1],true);
		}
		
		if(PlayerPrefs.HasKey("Level4Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[2],true);
			NGUITools.SetActive(babyGreens[2],false);
			NGUITools.SetActive(buttons[2],false);
		}
		if(PlayerPrefs.HasKey("Level4Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[2],false);
			NGUITools.SetActive(babyGreens[2],true);
			NGUITools.SetActive(buttons[2],true);
		}
		
		if(PlayerPrefs.HasKey("Level5Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[3],true);
			NGUITools.SetActive(babyGreens[3],false);
			NGUITools.SetActive(buttons[3],false);
		}
		if(PlayerPrefs.HasKey("Level5Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[3],false);
			NGUITools.SetActive(babyGreens[3],true);
			NGUITools.SetActive(buttons[3],true);
		}

		if(PlayerPrefs.HasKey("Level6Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[4],true);
			NGUITools.SetActive(babyGreens[4],false);
			NGUITools.SetActive(buttons[4],false);
		}
		if(PlayerPrefs.HasKey("Level6Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[4],false);
			NGUITools.SetActive(babyGreens[4],true);
			NGUITools.SetActive(buttons[4],true);
		}

		if(PlayerPrefs.HasKey("Level7Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[5],true);
			NGUITools.SetActive(babyGreens[5],false);
			NGUITools.SetActive(buttons[5],false);
		}
		if(PlayerPrefs.HasKey("Level7Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[5],false);
			NGUITools.SetActive(babyGreens[5],true);
			NGUITools.SetActive(buttons[5],true);
		}

		if(PlayerPrefs.HasKey("Level8Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[6],true);
			NGUITools.SetActive(babyGreens[6],false);
			NGUITools.SetActive(buttons[6],false);
		}
		if(PlayerPrefs.HasKey("Level8Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[6],false);
			NGUITools.SetActive(babyGreens[6],true);
			NGUITools.SetActive(buttons[6],true);
		}

		if(PlayerPrefs.HasKey("Level9Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[7],true);
			NGUITools.SetActive(babyGreens[7],false);
			NGUITools.SetActive(buttons[7],false);
		}
		if(PlayerPrefs.HasKey("Level9Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[7],false);
			NGUITools.SetActive(babyGreens[7],true);
			NGUITools.SetActive(buttons[7],true);
		}

		if(PlayerPrefs.HasKey("Level10Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[8],true);
			NGUITools.SetActive(babyGreens[8],false);
			NGUITools.SetActive(buttons[8],false);
		}
		if(PlayerPrefs.HasKey("Level10Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(leafs[8],false);
			NGUITools.SetActive(babyGreens[8],true);
			NGUITools.SetActive(buttons[8],true);
		}
		
		
		// The tenth marker has no leaf or button and only toggles babyGreens[9].
		if(PlayerPrefs.HasKey("Level11Unlocked") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(babyGreens[9],false);
		}
		if(PlayerPrefs.HasKey("Level11Unlocked") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(babyGreens[9],true);
		}
	}
	
	/// <summary>
	/// Follows the same pattern as the level markers: "Seed1" maps to yellowSeeds[0] and "Seed9" to
	/// yellowSeeds[8], so nine entries are needed.
	/// </summary>
	void ShowSeedProgress()
	{
		if(PlayerPrefs.HasKey("Seed1") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[0],false);
		}
		if(PlayerPrefs.HasKey("Seed1") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[0],true);
		}
		
		if(PlayerPrefs.HasKey("Seed2") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[1],false);
		}
		if(PlayerPrefs.HasKey("Seed2") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[1],true);
		}
		
		if(PlayerPrefs.HasKey("Seed3") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[2],false);
		}
		if(PlayerPrefs.HasKey("Seed3") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[2],true);
		}
		
		if(PlayerPrefs.HasKey("Seed4") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[3],false);
		}
		if(PlayerPrefs.HasKey("Seed4") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[3],true);
		}
		
		if(PlayerPrefs.HasKey("Seed5") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[4],false);
		}
		if(PlayerPrefs.HasKey("Seed5") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[4],true);
		}
		
		if(PlayerPrefs.HasKey("Seed6") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[5],false);
		}
		if(PlayerPrefs.HasKey("Seed6") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[5],true);
		}
		
		if(PlayerPrefs.HasKey("Seed7") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[6],false);
		}
		if(PlayerPrefs.HasKey("Seed7") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[6],true);
		}
		
		if(PlayerPrefs.HasKey("Seed8") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[7],false);
		}
		if(PlayerPrefs.HasKey("Seed8") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[7],true);
		}
		
		if(PlayerPrefs.HasKey("Seed9") == false && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[8],false);
		}
		if(PlayerPrefs.HasKey("Seed9") == true && worlds[0].activeSelf == true)
		{
			NGUITools.SetActive(yellowSeeds[8],true);
		}
	}
}
