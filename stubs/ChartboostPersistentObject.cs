// Stand-in for the game's link to an ad network: not rebuilt. It only logs that an ad was asked for.
using UnityEngine;

/// <summary>
/// On the object ChartboostPersistentObject, kept across level loads.
/// </summary>
public class ChartboostPersistentObject : MonoBehaviour {
	public void ShowChartboostAd(){
		Debug.Log("ad asked for: ShowChartboostAd");
	}

	public void ShowChartboostAd_invoked(){
		Debug.Log("ad asked for: ShowChartboostAd_invoked");
	}
}
