using UnityEngine;
using System.Collections;

/// <summary>
/// A player of the two-player round: it jumps only on what its own camera sees, its coins go to
/// its own score, and a mine knocks it out for the rest of the round, which the timer ends.
/// </summary>
[System.Serializable]
public class PlayerScript_2Players : PlayerScript
{
	public int playerNumber = 1;
	public MainGame_2Players mainGame_2PlayersScript;
	public override void Awake()
	{
	groundCheck = transform.Find("GroundCheck");
	anim = (Animator)(gameObject.GetComponent(typeof(Animator)));
	mainGame_2PlayersScript = (MainGame_2Players)(GameObject.Find("MainGame_2Players").GetComponent(typeof(MainGame_2Players)));
	playerCamera = playerNumber == 1 ? mainGame_2PlayersScript.camera1 : mainGame_2PlayersScript.camera2;
	particles_mine = (GameObject)(Resources.Load("Particles_mine"));
	sounds = (Sounds)(GameObject.Find("Sounds").GetComponent(typeof(Sounds)));
	}
	public override IEnumerator OnTriggerEnter2D ( Collider2D  other  )
	{
	if (other.gameObject.tag=="Apple")
	{
	if (playerNumber == 1) mainGame_2PlayersScript.UpdatePlayer1Score(1);
	else mainGame_2PlayersScript.UpdatePlayer2Score(1);
	Destroy(other.gameObject);
	sounds.PlayCoinSound();
	}
	if(other.gameObject.tag == "Mine")
	{
	SpinAfterCollision();
	Instantiate(particles_mine,other.transform.position,Quaternion.identity);
	Destroy(other.gameObject);
	}
	yield break;
	}
}
