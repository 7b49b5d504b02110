/*
 * Tests 2D collisions for the Player tag but takes no action.
 */
using UnityEngine;

public class MineDestroyScript : MonoBehaviour {
	// Use this for initialization
	public void Awake () {
		
	}
	
	public void OnCollisionEnter2D (Collision2D coll) {
		if(coll.gameObject.tag == "Player"){
		}
	}	
}
