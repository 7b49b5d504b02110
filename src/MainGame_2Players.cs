/*
 * Runs the two-player split-screen round, where each player has a camera, a score text, a timer
 * text and jump buttons. Once timerStarted is true, Update schedules UpdateTime every second to
 * count givenTimeInGame down. When the count reaches 0, Update hides all jump buttons and starts
 * GameOver exactly once. GameOver adds a win to the stored tally of the higher scorer and shows
 * the matching win, lose or draw popups, then two seconds later the post-game popup. Taps are cast
 * through both cameras, and each button is matched through a fixed one of them.
 */
using UnityEngine;
using System.Collections;

public class MainGame_2Players : MonoBehaviour {
	public int player1Score;
	public int player2Score;
	
	public Camera camera1;
	public Camera camera2;

	public TextMesh player1Score3DText;
	public TextMesh player2Score3DText;
	
	public TextMesh timer13DText;
	public TextMesh timer23DText;
	
	public TextMesh player1Wins3DText;
	public TextMesh player2Wins3DText;

	public GameObject PostGamePopUp;
	public GameObject PreGamePopUp;
	
	public GameObject player1winPopUp;
	public GameObject player2winPopUp;
	
	public GameObject player1loosePopUp;
	public GameObject player2loosePopUp;
	
	public GameObject drawPopUp;

	public GameObject removeAdsButton;

	public GameObject p1OneJumpButton;
	public GameObject p1TwoJumpButton;
	public GameObject p2OneJumpButton;
	public GameObject p2TwoJumpButton;

	/// <summary>
	/// This is a one-shot trigger: Update clears it in the same frame it schedules UpdateTime, so
	/// each true value sets up the repeating call once.
	/// </summary>
	public bool timerStarted;
	/// <summary>
	/// givenTimeInGame stays at 0 on every later frame, so this flag keeps GameOver from being
	/// started again.
	/// </summary>
	private bool gameOver;

	/// <summary>
	/// Countdown length in seconds. Start displays it and UpdateTime lowers it.
	/// </summary>
	public int givenTimeInGame = 30;

	public GameObject rateGameButton;
	
	public Sounds sounds;

	public void Awake(){
		Time.timeScale = 1.0f;
		// Only a stored value of 1 hides the button; an unset key reads 0 and leaves it showing.
		if(PlayerPrefs.GetInt("playerMadeAPurchase") == 1) removeAdsButton.SetActive(false);
		
		PreGamePopUp.SetActive(true);	
		
		p1OneJumpButton.SetActive(true);
		p2OneJumpButton.SetActive(true);	
		p1TwoJumpButton.SetActive(true);	
		p2TwoJumpButton.SetActive(true);	
		
		player1winPopUp.SetActive(false);
		player1loosePopUp.SetActive(false);
		
		player2winPopUp.SetActive(false);
		player2loosePopUp.SetActive(false);
		
		drawPopUp.SetActive(false);
		
		PostGamePopUp.SetActive(false);
		
		sounds = GameObject.Find("Sounds").GetComponent<Sounds>();
	}

	public void Start () {
		timer13DText.text = "Timer" + "\n" + givenTimeInGame;
		timer23DText.text = "Timer" + "\n" + givenTimeInGame;
		player1Score3DText.text = "Score" + "\n" + player1Score;
		player2Score3DText.text = "Score" + "\n" + player2Score;
		
		// MainMenu.Awake zeroes these tallies, so they count wins since the menu was last opened
		// and survive play-again reloads of this scene.
		player1Wins3DText.text = "P1 wins" + "\n" + PlayerPrefs.GetInt("Player1Wins");
		player2Wins3DText.text = "P2 wins" + "\n" + PlayerPrefs.GetInt("Player2Wins");

		PlayerPrefs.SetInt("numberOfTimesPlayed", PlayerPrefs.GetInt("numberOfTimesPlayed") + 1);
		Debug.Log("############ numberOfTimesPlayed = " + PlayerPrefs.GetInt("numberOfTimesPlayed"));
	}
	
	public void Update () {
		if(Input.GetMouseButtonDown(0)){
			// The same screen point is cast through both cameras. Each branch below tests the hit
			// from only one of them, so MoreGames and MainMenu respond to camera1's ray, and
			// RemoveAds and RateGame respond to camera2's ray.
			Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hitList = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			Ray ray2 = camera2.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hitList2 = Physics2D.GetRayIntersection(ray2, Mathf.Infinity);
	
			// Play again is accepted through either camera; camera1's hit is checked first.
			if (hitList.collider != null && hitList.collider.transform.name == "PlayAgainButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGame_2Players");
			}else if (hitList2.collider != null && hitList2.collider.transform.name == "PlayAgainButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGame_2Players");
			}else if (hitList.collider != null && hitList.collider.transform.name == "MoreGamesButton"){
				sounds.PlayTouchSound();
				OpenMoreGames();
			}else if (hitList.collider != null && hitList.collider.transform.name == "MainMenuButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainMenuScene");
			}else if (hitList2.collider != null && hitList2.collider.transform.name == "RemoveAdsButton"){
				sounds.PlayTouchSound();
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
			}else if (hitList2.collider != null && hitList2.collider.transform.name == "RateGameButton"){
				sounds.PlayTouchSound();
				ShowRateGameLink();
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)){
			// Escape returns straight to the menu, while the single-player scene pauses instead.
			Application.LoadLevel("acc_mainMenuScene");
		}
	
		if(timerStarted){
			timerStarted = false;
			// The first call comes after 1 second and then one every second, so a start value of
			// 30 reaches 0 about 30 seconds later.
			InvokeRepeating("UpdateTime", 1, 1);
		}
		
		// Tested every frame, so the round ends on the first frame after UpdateTime writes 0.
		if(givenTimeInGame <= 0 && !gameOver){
			p1OneJumpButton.SetActive(false);
			p2OneJumpButton.SetActive(false);
			
			p1TwoJumpButton.SetActive(false);
			p2TwoJumpButton.SetActive(false);
			
			gameOver = true;
			StartCoroutine(GameOver());
		}
	}

	public IEnumerator GameOver () {
		ShowChartBoostAd();
		
		if(PlayerPrefs.GetInt("numberOfTimesPlayed") >= PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear")){
			rateGameButton.SetActive(true);
		}else{
			rateGameButton.SetActive(false);
		}
		
		// A tie adds to neither tally. For example, scores of 7 and 7 only show drawPopUp.
		if(player1Score > player2Score){
			PlayerPrefs.SetInt("Player1Wins", PlayerPrefs.GetInt("Player1Wins") + 1);
			player1winPopUp.SetActive(true);
			player2loosePopUp.SetActive(true);
			
		}else if (player1Score < player2Score){
			PlayerPrefs.SetInt("Player2Wins", PlayerPrefs.GetInt("Player2Wins") + 1);
			player2winPopUp.SetActive(true);
			player1loosePopUp.SetActive(true);
			
		}else if (player1Score == player2Score){
			drawPopUp.SetActive(true);
		}
		// The result popups stay active when the post-game popup appears.
		yield return new WaitForSeconds(2);
		
		PostGamePopUp.SetActive(true);
	}

	public void UpdatePlayer1Score (int score){
		player1Score += score;
		player1Score3DText.text = "Score" + "\n" + player1Score;
	}
	
	public void UpdatePlayer2Score (int score){
		player2Score += score;
		player2Score3DText.text = "Score" + "\n" + player2Score;
	}
	
	/// <summary>
	/// Trace from 1: the value drops to 0 and both texts show 0. On the next call the value is 0,
	/// so the repeat is cancelled and the texts redraw the same value.
	/// </summary>
	public void UpdateTime () {
		if(givenTimeInGame > 0){
			givenTimeInGame --;
		}else if(givenTimeInGame == 0){
			CancelInvoke("UpdateTime");
		}
		
		timer13DText.text = "Timer" + "\n" + givenTimeInGame + "";
		timer23DText.text = "Timer" + "\n" + givenTimeInGame + "";
	}
	
	public void ShowChartBoostAd(){
		if(GameObject.Find("ChartboostPersistentObject") != null){
			// The message name here differs from the single-player version, so the ad object's
			// children must have a method with this name to react.
			GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		}			
	}
	
	public void ShowRateGameLink(){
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
