using UnityEngine;
using System.Reflection;

/// <summary>
/// The game's store settings, held by the menu scene: Awake writes the store, the rate-game
/// threshold and each link into PlayerPrefs under its field's name, where the game scenes read
/// them. The links are placeholders of each store's form.
/// </summary>
[System.Serializable]
public class GameSettings : MonoBehaviour
{
	public AppStores appstore = AppStores.google;
	public int numberOfTimesNeededToPlayForRateGameToAppear = 3;
	public string rateGameLink_googlePlay = "market://details?id=com.example.game";
	public string moreGamesPage_googlePlay = "market://search?q=pub:Example";
	public string rateGameLink_amazon = "amzn://apps/android?p=com.example.game";
	public string moreGamesPage_amazon = "amzn://apps/android?s=Example";
	public string rateGameLink_ios = "itms-apps://itunes.apple.com/app/id000000000";
	public string moreGamesPage_ios = "itms-apps://itunes.apple.com/artist/id000000000";
	public string rateGameLink_slideme = "sam://details?id=com.example.game";
	public string moreGamesPage_slideme = "sam://search?q=Example";
	public string rateGameLink_opera = "http://apps.opera.com/en_us/example_game.html";
	public string moreGamesPage_opera = "http://apps.opera.com/en_us/catalog.php?vendor=Example";
	public string rateGameLink_samsung = "samsungapps://ProductDetail/com.example.game";
	public string moreGamesPage_samsung = "samsungapps://SellerDetail/example";
	public string rateGameLink_mobango = "http://www.mobango.com/example_game";
	public string moreGamesPage_mobango = "http://www.mobango.com/developer/example";
	public virtual void Awake()
	{
	PlayerPrefs.SetString("appstore", appstore.ToString());
	PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", numberOfTimesNeededToPlayForRateGameToAppear);
	foreach (FieldInfo link in GetType().GetFields())
	{
	if (link.FieldType == typeof(string)) PlayerPrefs.SetString(link.Name, (string)link.GetValue(this));
	}
	}
}
