// Stand-in for the parts of NGUI the scripts call (NGUITools.SetActive, UILabel, UIRoot): own code
// written from the callers. A click on a button is NGUI's OnClick message, which the host sends
// to the button's object with SendMessage.
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	// Off switches the object only, its children keeping their own state. On switches it on and,
	// where none of its children is on, switches them on too, down the tree.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null)
			return;
		go.SetActive(state);
		if (state && !go.transform.children.Any(c => c.gameObject.activeSelf))
			foreach (Transform child in go.transform.children.ToList())
				SetActive(child.gameObject, true);
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
}
