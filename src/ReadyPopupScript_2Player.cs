/*
 * On the first left mouse press, removes this popup and sets timerStarted on the MainGame_2Players
 * component found in Awake.
 */
using UnityEngine;

[System.Serializable]
public class ReadyPopupScript_2Player : MonoBehaviour
{
	public MainGame_2Players mainGame_2player;
	public virtual void Awake()
	{
	mainGame_2player = (MainGame_2Players)(GameObject.Find("MainGame_2Players").GetComponent(typeof(MainGame_2Players)));
	}
	public virtual void Update()
	{
	if(Input.GetMouseButtonDown(0))
	{
	// Destroy takes effect after the frame, so the flag below is still set.
	Destroy(gameObject);
	mainGame_2player.timerStarted=true;
	}
	}
	public virtual void Main()
	{
	}
}
