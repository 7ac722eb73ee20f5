/*
 * On click, sets canFight on the Boss1UI of the object tagged Parent, and that script's next
 * Update resumes the fight.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour
{
    private GameObject apple;
    // Use this for initialization
    void Start()
    {
        apple = GameObject.FindWithTag("Parent");
    }

    void OnClick()
    {
        apple.GetComponent<Boss1UI>().canFight = true;
    }
}
