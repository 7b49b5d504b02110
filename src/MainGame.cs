/*
 * Drives the single-player scene. Awake sets which popups and buttons start visible, Start shows
 * the coin count and the stored best and raises a play counter in PlayerPrefs, and Update turns
 * each tap into a 2D raycast that is matched against button object names. Score grows through
 * UpdateScoreInGame. GameOver, started as a coroutine by PlayerLivesScript, saves a beaten best,
 * shows the score popup for two seconds and then the post-game popup. Pause toggles Time.timeScale
 * between 0 and 1, and Escape can toggle it too until gameOver is set.
 */
using UnityEngine;
using System.Collections;


public class MainGame : MonoBehaviour {
	/// <summary>
	/// Coins collected this round; only UpdateScoreInGame raises it, and GameOver compares it with
	/// the stored best.
	/// </summary>
	public int scoreInGame;
	public TextMesh scoreInGame3DText;
	public TextMesh bestScore3DText;

	public TextMesh bestScoreGUI3DText;
	public TextMesh yourScoreGUI3DText;

	public GameObject PostGamePopUp;
	public GameObject PreGamePopUp;
	public GameObject YourScorePopUp;
	public GameObject PausePopUp;
	
	/// <summary>
	/// Flipped by every Pause call; its new value decides whether Time.timeScale becomes 0 or 1.
	/// </summary>
	public bool paused;

	public GameObject pauseButton;
	public GameObject oneJumpButton;
	public GameObject twoJumpButton;

	private bool tappedForFirstTime;
	private bool timerStarted;

	/// <summary>
	/// Set by GameOver and never cleared in this class, so Escape stops toggling pause once the
	/// round ends.
	/// </summary>
	private bool gameOver;
	public int givenTimeInGame = 30;

	public GameObject rateGameButton;
	
	public Sounds sounds;

	public void Awake(){
		// Resets time scale in case the scene was left while paused.
		Time.timeScale = 1.0f;
		PreGamePopUp.SetActive(true);	

		oneJumpButton.SetActive(true);	
		twoJumpButton.SetActive(true);	
		pauseButton.SetActive(true);	

		PausePopUp.SetActive(false);

		PostGamePopUp.SetActive(false);
		YourScorePopUp.SetActive(false);
		
		// Found by name when the object wakes; every button branch in Update plays its touch sound
		// through this reference.
		sounds = GameObject.Find("Sounds").GetComponent<Sounds>();
	}

	public void Start () {
		scoreInGame3DText.text = "Coins\n" + scoreInGame;

		bestScoreGUI3DText.text = "Best\n" + PlayerPrefs.GetInt("bestScore");

		// This count persists across sessions, and GameOver compares it with a threshold key. For
		// example, a stored count of 4 becomes 5 here, so a threshold of 5 shows the rate button
		// at the end of this round.
		PlayerPrefs.SetInt("numberOfTimesPlayed", PlayerPrefs.GetInt("numberOfTimesPlayed") + 1);
		Debug.Log("############ numberOfTimesPlayed = " + PlayerPrefs.GetInt("numberOfTimesPlayed"));

	}
	
	public void Update () {
		if(Input.GetMouseButtonDown(0)){
			// ScreenPointToRay builds a ray from the main camera through the tap, and
			// GetRayIntersection returns the first 2D collider along it; collider is null on a
			// miss.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hitList = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
	
			// A hit tagged PreGamePopUp ends the chain here with no action, even if that object
			// also carries one of the button names below.
			if ((hitList.collider != null) && (hitList.collider.transform.tag == "PreGamePopUp")){
			}else if (hitList.collider != null && hitList.collider.transform.name == "PlayAgainButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGameScene");
			}else if (hitList.collider != null && hitList.collider.transform.name == "MoreGamesButton"){
				sounds.PlayTouchSound();
				OpenMoreGames();
			}else if (hitList.collider != null && hitList.collider.transform.name == "MainMenuButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainMenuScene");
			}else if (hitList.collider != null && hitList.collider.transform.name == "PauseButton"){
				sounds.PlayTouchSound();
				Pause();
			}else if (hitList.collider != null && hitList.collider.transform.name == "ResumeButton"){
				// This reuses the same toggle as PauseButton, so it resumes only while paused is
				// true.
				sounds.PlayTouchSound();
				Pause();
			}else if (hitList.collider != null && hitList.collider.transform.name == "RateGameButton"){
				sounds.PlayTouchSound();
				ShowRateGameLink();
			}else if (hitList.collider != null && hitList.collider.transform.name == "RemoveAdsButton"){
				sounds.PlayTouchSound();
				// The 0 is passed as the single argument to every TryToPurchaseProduct method on
				// the persistent purchase object and its children.
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
			}			
		}
		
		if (Input.GetKeyDown(KeyCode.Escape) && !gameOver){
			Pause();
		}
	}

	public IEnumerator GameOver () {
		// Set first, so Escape can no longer pause during the two-second wait below.
		gameOver = true;
		pauseButton.SetActive(false);
		YourScorePopUp.SetActive(true);
		// A beaten best is saved first, so the popup and the GUI text below both show the new best.
		if (scoreInGame > PlayerPrefs.GetInt("bestScore")) PlayerPrefs.SetInt("bestScore", scoreInGame);
		yourScoreGUI3DText.text = "GameOver " + "\n\nCoins " + "\n" + scoreInGame + "\n" + "Best" + "\n" + PlayerPrefs.GetInt("bestScore");
		
		// GetInt returns 0 for unset keys, so with no stored threshold the rate button always
		// shows.
		if(PlayerPrefs.GetInt("numberOfTimesPlayed") >= PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear")){
			rateGameButton.SetActive(true);
		}else{
			rateGameButton.SetActive(false);
		}
		
		// WaitForSeconds runs on scaled time, so with timeScale at 0 the post-game popup below
		// would never appear.
		Time.timeScale = 1.0f;
		ShowChartBoostAd();
		
		bestScoreGUI3DText.text = "Best" + "\n" + PlayerPrefs.GetInt("bestScore");

		yield return new WaitForSeconds(2);
		
		YourScorePopUp.SetActive(false);
		PostGamePopUp.SetActive(true);
	}

	public void Pause () {
		paused = !paused;
		if(paused){
			// A timeScale of 0 freezes physics and scaled waits, but Update still runs, so taps on
			// ResumeButton and Escape are still read.
			Time.timeScale = 0.0f;
			PausePopUp.SetActive(true);
		}else if(!paused){
			Time.timeScale= 1.0f;
			PausePopUp.SetActive(false);
		}
	}
	
	public void ShowRateGameLink(){
		// The store key picks the URL key; any other value, including an unset one, opens nothing.
		if(PlayerPrefs.GetString("appstore") == "google"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
		}else if(PlayerPrefs.GetString("appstore") == "amazon"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
		}else if(PlayerPrefs.GetString("appstore") == "ios"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
		}else if(PlayerPrefs.GetString("appstore") == "slideme"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_slideme"));
		}else if(PlayerPrefs.GetString("appstore") == "opera"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_opera"));
		}else if(PlayerPrefs.GetString("appstore") == "samsung"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_samsung"));
		}else if(PlayerPrefs.GetString("appstore") == "mobango"){
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_mobango"));
		}			
	}
	
	public void UpdateScoreInGame (int score){
		// Adds an increment rather than setting a total. For example, a score of 5 on top of 12
		// shows "Coins 17".
		scoreInGame += score;
		scoreInGame3DText.text = "Coins" + "\n" + scoreInGame;
	}
	
	public void ShowChartBoostAd(){
		// If no object has this name in the loaded scenes, no ad is requested.
		if(GameObject.Find("ChartboostPersistentObject") != null){
			GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");
		}			
	}
	
	public void OpenMoreGames(){
		if(PlayerPrefs.GetString("appstore") == "google"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
		}else if(PlayerPrefs.GetString("appstore") == "amazon"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
		}else if(PlayerPrefs.GetString("appstore") == "ios"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
		}else if(PlayerPrefs.GetString("appstore") == "slideme"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_slideme"));
		}else if(PlayerPrefs.GetString("appstore") == "opera"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_opera"));
		}else if(PlayerPrefs.GetString("appstore") == "samsung"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_samsung"));
		}else if(PlayerPrefs.GetString("appstore") == "mobango"){
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_mobango"));
		}	
	}
	
	public void Showleaderboards () {
	}	
}
