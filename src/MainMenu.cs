/*
 * Runs the menu scene. Awake hides the remove-ads button after a stored purchase, restores normal
 * time and zeroes both two-player win tallies. Update maps taps to scene loads, to quitting, or to
 * messages for the persistent purchase object. Exiting requests an ad first and then quits two
 * seconds later.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GameObject exitGameButton;
	public Sounds sounds;
	public GameObject restorePurchasesButton;
	public GameObject removeAdsButton;
	
	public void Awake () {
		if(PlayerPrefs.GetInt("playerMadeAPurchase") == 1) removeAdsButton.SetActive(false);

		// A scene left while paused can arrive with timeScale at 0, and the delayed quit below
		// would then never fire.
		Time.timeScale = 1.0f;
		PlayerPrefs.SetInt("Player1Wins", 0);
		PlayerPrefs.SetInt("Player2Wins", 0);
		
		sounds = GameObject.Find("Sounds").GetComponent<Sounds>();
		
		PlayerPrefs.SetInt("Player1Wins", 0);
		PlayerPrefs.SetInt("Player2Wins", 0);
	}
	
	public void Start () {
		Time.timeScale = 1.0f;
		// The restore button starts hidden, so its tap branch in Update only matches if the button
		// is made active again.
		restorePurchasesButton.SetActive (false);
	}
		
	public void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hitList = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
	
			if (hitList.collider != null && hitList.collider.transform.name == "1PlayGameButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGameScene");
			}else if (hitList.collider != null && hitList.collider.transform.name == "2PlayGameButton"){
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGame_2Players");
			}else if (hitList.collider != null && hitList.collider.transform.name == "ExitGameButton"){
				sounds.PlayTouchSound();
				DoExitGame();
			}else if (hitList.collider != null && hitList.collider.transform.name == "RestorePurchasesButton"){
				sounds.PlayTouchSound();
				// This goes out as a broadcast, so every child of the purchase object with a
				// TryToRestorePurchases method receives it.
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToRestorePurchases");
			}else if (hitList.collider != null && hitList.collider.transform.name == "RemoveAdsButton"){
				sounds.PlayTouchSound();
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
			}			
		}
	}
	
	public void DoExitGame (){
		Debug.Log("exit game tapped");
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		// Invoke's delay counts scaled time, which is why Awake and Start set timeScale to 1.
		Invoke("ExitGameNow", 2);		
	}
	
	public void ExitGameNow (){
		Application.Quit();
	}
}
