/*
 * Runs the score and level flow for a dash level. Start freezes play with a tiny timeScale, runs a
 * four-step countdown, then restores normal time and starts the music. The public CanAdd methods
 * add fixed point values and refresh the score label. Two of them are coroutines that show a
 * pop-up for a second, so they only run when passed to StartCoroutine. Touching a trigger tagged
 * "Finish" starts FinishLevel, which plays the finish effects, adds the completion bonus and then
 * runs UpdateScores to compare the run with a PlayerPrefs high score chosen by level index.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DashScore : MonoBehaviour
{
	int currentScore;
	/// <summary>
	/// Points for each kind of pickup; each CanAdd method adds exactly one of these to
	/// currentScore.
	/// </summary>
	int seedPoint = 10;
	int specialPoint = 50;
	int killPoint = 100;
	int completePoint = 250;
	
	public GameObject pow50;
	public GameObject pow100;
	public GameObject finishGUI;
	public GameObject completionBonusGUI;
	public GameObject newHighScoreGUI;
	public GameObject scoreLabel;
	public AudioClip powSound;
	UILabel scoreGUIVar;
	UILabel highScoreGUIVar;
	
	public GameObject scoreGUI;
	public GameObject highScoreGUI;
	CharacterController controller;
		
	DashAnimation dashAnimation;
	GameObject redApple;
	public GameObject gameMusic;
	public AudioClip appleHoorah;
	public Transform starParticles;
	public AudioClip fireWorks;
	public AudioClip appleCollect;
	public GameObject collectiblesUI;
	public int currentHighScore;
	public GameObject[] dashCountDown;
	
	/// <summary>
	/// Cleared after the new-high-score banner has played, so this component shows that banner at
	/// most once.
	/// </summary>
	bool canAddScore = true;
	AppleLife_Dash appleLife;
	
	public AudioClip countdownClip;
	
	int loadedLevel;
	DashController_Lightning dashController;
	
	public Transform finishLookAt;
	
	UILabel scoreLabelVar;
	
	void Awake(){
		
		// Music stays off until the countdown in Start finishes.
		gameMusic.SetActive(false);
		
		//get reference to current level
		loadedLevel = Application.loadedLevel;
	}
	
	IEnumerator Start ()
	{
		// A near-zero timeScale stalls scaled gameplay during the countdown. The waits below are
		// multiplied by the same value, so WaitForSeconds(0.0001) at timeScale 0.0001 still lasts
		// about one real second per step.
		Time.timeScale = 0.0001f;
		// dashCountDown needs at least four entries: index 2 shows first, then 1, then 0, and 3
		// shows once time resumes.
		dashCountDown[0].SetActive(false);
		dashCountDown[1].SetActive(false);
		dashCountDown[3].SetActive(false);
		dashCountDown[2].SetActive(false);
		currentScore = 0;
		pow50.SetActive(false);
		pow100.SetActive(false);
		finishGUI.SetActive(false);
		
		//Get references to GUI widgets
		scoreGUIVar = (UILabel)scoreGUI.GetComponent(typeof(UILabel));
		highScoreGUIVar = (UILabel)highScoreGUI.GetComponent(typeof(UILabel));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		scoreLabelVar = (UILabel)scoreLabel.GetComponent(typeof(UILabel));
		
		//Get reference to AppleLife script
		appleLife = (AppleLife_Dash)GetComponent(typeof(AppleLife_Dash));
		
		//Get reference to Dash Controller
		dashController = (DashController_Lightning)GetComponent(typeof(DashController_Lightning));
		
		//Get reference to dashAnimation script
		dashAnimation = (DashAnimation)GetComponent(typeof(DashAnimation));
		
		//Get reference to red apple
		redApple = GameObject.FindWithTag("Player");
		
		//Countdown
		yield return new WaitForSeconds(1 * Time.timeScale);
		dashCountDown[2].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		dashCountDown[2].SetActive(false);
		dashCountDown[1].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		dashCountDown[1].SetActive(false);
		dashCountDown[0].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		dashCountDown[0].SetActive(false);
		dashCountDown[3].SetActive(true);
		// Normal time is restored before the last wait, so WaitForSeconds(1) below is an
		// unscaled-looking one second and the final banner hides after it.
		Time.timeScale = 1f;
		gameMusic.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(appleHoorah);
		yield return new WaitForSeconds(1);
		dashCountDown[3].SetActive(false);
	}
	/// <summary>
	/// Adds 10 points with no pop-up; concatenating with "" turns the integer into the label text.
	/// </summary>
	public void CanAddSeed(){
		currentScore = currentScore + seedPoint;
		scoreLabelVar.text = "" + currentScore;
	}
	
	/// <summary>
	/// Adds 50 points and shows pow50 with its animation and sound, then hides it after one second
	/// of scaled time.
	/// </summary>
	public IEnumerator CanAddSpecial(){
		currentScore = currentScore + specialPoint;
		scoreLabelVar.text = "" + currentScore;
		NGUITools.SetActive(pow50, true);
		
		//Play a bubble blurb animation
		pow50.GetComponent<Animation>().Play();
		GetComponent<AudioSource>().PlayOneShot(powSound);
		
		yield return new WaitForSeconds(1);
		NGUITools.SetActive(pow50, false);
	}
	
	/// <summary>
	/// Same pattern as CanAddSpecial, but adds 100 points and uses pow100.
	/// </summary>
	public IEnumerator CanAddKill(){
		currentScore = currentScore + killPoint;
		scoreLabelVar.text = "" + currentScore;
		NGUITools.SetActive(pow100, true);
		
		//Play a bubble blurb animation
		pow100.GetComponent<Animation>().Play();
		GetComponent<AudioSource>().PlayOneShot(powSound);
		
		yield return new WaitForSeconds(1);
		NGUITools.SetActive(pow100, false);
	}
	
	/// <summary>
	/// Adds the 250-point completion bonus. FinishLevel calls it before UpdateScores, so the saved
	/// score includes it.
	/// </summary>
	public void CanAddComplete(){
		currentScore = currentScore + completePoint;
		scoreLabelVar.text = "" + currentScore;
		
		GetComponent<AudioSource>().PlayOneShot(powSound);
	}
	
	public void OnTriggerEnter(Collider other){
		// Deactivating the finish object stops it from raising more trigger events, so FinishLevel
		// starts only once per finish line.
		if(other.tag == "Finish"){
			//Deactivate the finish line
			other.gameObject.SetActive(false);
			StartCoroutine(FinishLevel());
			
		}
	}
	
	/// <summary>
	/// Runs the finish sequence over about 1 + 1 + 2 + 2 = 6 seconds of scaled time, then hands off
	/// to UpdateScores.
	/// </summary>
	public IEnumerator FinishLevel(){
		
		NGUITools.SetActive(finishGUI, true);
		finishGUI.GetComponent<Animation>().Play();
		GetComponent<AudioSource>().PlayOneShot(powSound);
		// Disabled components stop receiving Update calls, so animation and movement scripts stay
		// off for the rest of the level.
		dashAnimation.enabled = false;
		transform.LookAt(Camera.main.transform);

		// WrapMode.Once makes the AppleCollect clip play a single time instead of looping.
		redApple.GetComponent<Animation>()["AppleCollect"].wrapMode = WrapMode.Once;
		redApple.GetComponent<Animation>().Play("AppleCollect");
		gameMusic.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(appleHoorah);
		Instantiate(starParticles, transform.position, starParticles.transform.rotation);
		GetComponent<AudioSource>().PlayOneShot(fireWorks);
		
		dashController.enabled = false;
		
		
		yield return new WaitForSeconds(1);
		
		GetComponent<AudioSource>().PlayOneShot(appleCollect);
		
		yield return new WaitForSeconds(1);

		NGUITools.SetActive(finishGUI, false);
		
		GetComponent<AudioSource>().PlayOneShot(fireWorks);
		// The bonus is added here. For example, a run that collected 300 points reaches 550 before
		// the high-score check.
		CanAddComplete();
		completionBonusGUI.SetActive(true);
		
		completionBonusGUI.GetComponent<Animation>().Play();
		GetComponent<AudioSource>().PlayOneShot(powSound);
		
		yield return new WaitForSeconds(2);
		completionBonusGUI.SetActive(false);
		
		GetComponent<AudioSource>().PlayOneShot(fireWorks);
		
		yield return new WaitForSeconds(2);
		
		//Display animation for collectables if found
		AppleGameManager.SP.FoundMinis();
		// The collectibles UI is hidden before scores are shown, after FoundMinis has run.
		collectiblesUI.SetActive(false);
		
		StartCoroutine(UpdateScores());
	}
	
	/// <summary>
	/// Level index 13 uses key "Score1" and 14 uses "Score4"; any other level leaves the labels and
	/// PlayerPrefs unchanged. Both branches follow the same three cases: no key yet, a score at or
	/// above the stored one, or a lower score.
	/// </summary>
	public IEnumerator UpdateScores(){
		//Star1 Hide and Seek
		if(loadedLevel == 13){
			// First completion: no stored key, so this run's score becomes the high score and the
			// banner plays.
			if(!PlayerPrefs.HasKey("Score1")){
				//Sets current and high score
				PlayerPrefs.SetInt("Score1", currentScore);
				currentHighScore = currentScore;
				scoreGUIVar.text = "Last Run: " + currentScore;
				highScoreGUIVar.text = "High Score: " + currentHighScore;
								
				//Show new High Score message
				if(canAddScore == true){
					newHighScoreGUI.SetActive(true);
					newHighScoreGUI.GetComponent<Animation>().Play();
					// Speed 1/timeScale and a wait of 2*timeScale keep the banner at real-time
					// speed whatever timeScale is. At timeScale 1 this gives speed 1 and a
					// two-second wait.
					newHighScoreGUI.GetComponent<Animation>()["LogoAnimation"].speed = 1F/Time.timeScale;
					GetComponent<AudioSource>().PlayOneShot(powSound);
					yield return new WaitForSeconds(2 * Time.timeScale);
					canAddScore = false;
					newHighScoreGUI.SetActive(false);
				}
			}
			else if(PlayerPrefs.HasKey("Score1")){
			
				currentHighScore = PlayerPrefs.GetInt("Score1");
				
				// Ties count as a new high score. For example, stored 400 and run 400 saves again
				// and plays the banner.
				if(currentHighScore <= currentScore){
					//Set new score if score is higher
					PlayerPrefs.SetInt("Score1", currentScore);
				
					scoreGUIVar.text = "Last Run: " + currentScore;
					highScoreGUIVar.text = "High Score: " + currentScore;
				
					//Show new High Score message
					if(canAddScore == true){
						// AppleLife_Dash is disabled only in this existing-key branch and its
						// Score4 twin, not on a first save.
						appleLife.enabled = false;
						newHighScoreGUI.SetActive(true);
						newHighScoreGUI.GetComponent<Animation>().Play();
						newHighScoreGUI.GetComponent<Animation>()["LogoAnimation"].speed = 1F/Time.timeScale;
						GetComponent<AudioSource>().PlayOneShot(powSound);
						yield return new WaitForSeconds(2 * Time.timeScale);
						canAddScore = false;
						newHighScoreGUI.SetActive(false);
					}
				}
				//Don't set new score if score is lower
				else if(currentScore < currentHighScore){
				
					// A lower score leaves PlayerPrefs unchanged; only the labels update.
					scoreGUIVar.text = "Last Run: " + currentScore;
					highScoreGUIVar.text = "High Score: " + currentHighScore;
				}
			}
		}
		//Star4 Swimming
		else if(loadedLevel == 14){
			// Same three-case logic as level 13, stored under "Score4".
			if(!PlayerPrefs.HasKey("Score4")){
				//Sets current and high score
				PlayerPrefs.SetInt("Score4", currentScore);
				currentHighScore = currentScore;
				scoreGUIVar.text = "Last Run: " + currentScore;
				highScoreGUIVar.text = "High Score: " + currentHighScore;
				
				//Show new High Score message
				if(canAddScore == true){
					newHighScoreGUI.SetActive(true);
					newHighScoreGUI.GetComponent<Animation>().Play();
					newHighScoreGUI.GetComponent<Animation>()["LogoAnimation"].speed = 1F/Time.timeScale;
					GetComponent<AudioSource>().PlayOneShot(powSound);
					yield return new WaitForSeconds(2 * Time.timeScale);
					canAddScore = false;
					newHighScoreGUI.SetActive(false);
				}
			}
			else if(PlayerPrefs.HasKey("Score4")){
			
				currentHighScore = PlayerPrefs.GetInt("Score4");
				
				// As above, an equal score is treated as a new high score and overwrites the
				// stored value.
				if(currentHighScore <= currentScore){
					//Set new score if score is higher
					PlayerPrefs.SetInt("Score4", currentScore);
				
					scoreGUIVar.text = "Last Run: " + currentScore;
					highScoreGUIVar.text = "High Score: " + currentScore;
				
					//Show new High Score message
					if(canAddScore == true){
						appleLife.enabled = false;
						newHighScoreGUI.SetActive(true);
						newHighScoreGUI.GetComponent<Animation>().Play();
						newHighScoreGUI.GetComponent<Animation>()["LogoAnimation"].speed = 1F/Time.timeScale;
						GetComponent<AudioSource>().PlayOneShot(powSound);
						yield return new WaitForSeconds(2 * Time.timeScale);
						canAddScore = false;
						newHighScoreGUI.SetActive(false);
					}
				}
				//Don't set new score if score is lower
				else if(currentScore < currentHighScore){
				
					scoreGUIVar.text = "Last Run: " + currentScore;
					highScoreGUIVar.text = "High Score: " + currentHighScore;
				}
			}
		}
	}
}
