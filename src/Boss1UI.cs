/*
 * Runs the pauses before and after the boss fight. Start waits two seconds, tells the king worm
 * parent it can move, nearly freezes time and shows the begin UI. Buttons such as ContinueButton
 * and ContinueEndButton set the public flags, and Update handles each one to resume the fight,
 * pause at the end or resume afterwards.
 */
using UnityEngine;
using System.Collections;

public class Boss1UI : MonoBehaviour
{
        public GameObject beginUI;
        public GameObject endUI;
        public GameObject kingWormParent;
        public GameObject kingWorm;
        public bool canFight = false;

        private GameObject redApple;

        public bool pauseEnd = false;
        public bool unPause = false;
		public AudioClip kingLaugh;
 

       public IEnumerator Start()
        {
            NGUITools.SetActive(beginUI, false);
            NGUITools.SetActive(endUI, false);
        yield return new WaitForSeconds(2f);
         // DontRequireReceiver stops an error from being logged when nothing on the parent handles
         // CanMove.
         kingWormParent.SendMessage("CanMove",SendMessageOptions.DontRequireReceiver);
	    // At a time scale of 0.0001, setting an animation's speed to 1 / 0.0001 = 10000 keeps it
	    // at its normal real-time rate while the rest of the game is almost still.
	    Time.timeScale = 0.0001f;
        redApple = GameObject.FindWithTag("Player");
	    redApple.GetComponent<Animation>()["RedIdle"].speed = 1.0f / Time.timeScale;
		kingWorm.GetComponent<Animation>()["kingflight"].speed = 1.0f / Time.timeScale;
        AudioSource.PlayClipAtPoint(kingLaugh,Camera.main.transform.position);
		// WaitForSeconds counts scaled time, so 1 × 0.0001 scaled seconds last about one real
		// second.
		yield return new WaitForSeconds(1f * Time.timeScale);
		NGUITools.SetActive(beginUI, true);
        }

        // Update is called once per frame
        void Update()
        {
            // The flags are set from outside and cleared here, so each handler runs once per
            // request and later pauses keep their time scale.
            if (canFight)
            {
                FightKing();
                canFight = false;
            }

            if (pauseEnd)
            {
                PauseEnd();
                pauseEnd = false;
            }

            if (unPause)
            {
                UnPause();
                unPause = false;
            }
        }


        void FightKing()
        {
            if (kingWorm != null)
            {
		   Time.timeScale = 1.0f;
                kingWorm.GetComponent<Animation>()["kingflight"].speed = 1f;
				
                redApple.GetComponent<Animation>()["RedIdle"].speed = 1f;
                NGUITools.SetActive(beginUI, false);
            }
        }

        void PauseEnd()
        {
             if (kingWorm != null)
            {
                Time.timeScale = 0.0001f;
                NGUITools.SetActive(endUI, true);
		// The speed is set after the time scale changes, so the death animation plays at real-time
		// rate during the freeze; UnPause sets it back to 1.
		kingWorm.GetComponent<Animation>()["kingdeath"].speed = 1.0f / Time.timeScale;

            }
        }

        void UnPause()
        {
            if (kingWorm != null)
            {
                Time.timeScale = 1.0f;
                kingWorm.GetComponent<Animation>()["kingdeath"].speed = 1f;
                NGUITools.SetActive(endUI, false);
            }
        }
}
