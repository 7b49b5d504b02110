/*
 * Keeps the life count in a static field shared by all instances. UpdateHealth removes a life on
 * each call, swaps this object's sprite to match, and starts MainGame.GameOver once lives fall
 * below 1.
 */
using UnityEngine;

public class PlayerLivesScript : MonoBehaviour {
	[System.NonSerialized]
	public static int health = 3;
	
	public Sprite life1;
	public Sprite life2;
	public Sprite life3;
	
	public void Start () {
		mainGameScript = GameObject.Find("MainGame").GetComponent<MainGame>();
	}
	
	public void Update () {		
	}	
	
	public void UpdateHealth () {
		health--;
		
		if(health < 1){
			StartCoroutine(mainGameScript.GameOver());
		}
		
		// At 0 or below no case matches, so the sprite keeps showing the last life.
		switch(health){
			case 3:
				(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = life3;
				break;
			case 2:
				(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = life2;
				break;
			case 1:
				(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = life1;
				break;
		}			
	}
	
	public MainGame mainGameScript;
}
