// Stand-in for the game's link to an in-app billing service: not rebuilt. It answers unpaid and
// records nothing; only a test's own call may set paid.
using UnityEngine;

/// <summary>
/// On the object IAPPersistentObject, kept across level loads.
/// </summary>
public class IAPPersistentObject : MonoBehaviour {
	public bool paid;

	/// <summary>
	/// Unpaid: logs the refusal. Paid: records the purchase as the game reads it.
	/// </summary>
	public void TryToPurchaseProduct(int product){
		if (!paid) {
			Debug.Log("purchase refused: product " + product + " unpaid");
			return;
		}
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		Debug.Log("purchase recorded: product " + product);
	}

	public void TryToRestorePurchases(){
		Debug.Log("restore refused: nothing paid");
	}
}
