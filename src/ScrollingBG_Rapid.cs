/*
 * Sets the main texture's y offset to -Time.time × scrollSpeed, e.g. -2 at 4 s with 0.5, so it
 * scrolls continuously.
 */
using UnityEngine;

public class ScrollingBG_Rapid : MonoBehaviour
{
      
    public float scrollSpeed = 0.5f;
      
      // Update is called once per frame
      public virtual void  Update (){
          var offset = Time.time * scrollSpeed;
          GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, -offset);
      }
}
