/*
 * Makes this pickup grant extra time. When an object named Fish enters its trigger, it spawns the
 * Particles_+1sec prefab at its own position, raises MainGame's givenTimeInGame and destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class TimerScript : MonoBehaviour
{
	public MainGame mainGameScript;
	public GameObject particle_plusoneSec;
	public virtual void Start()
	{
	particle_plusoneSec = (GameObject)(Resources.Load("Particles_+1sec"));
	mainGameScript = (MainGame)(GameObject.Find("MainGame").GetComponent(typeof(MainGame)));
	}
	public virtual void OnTriggerEnter2D ( Collider2D  other  )
	{
	if(other.gameObject.name == "Fish")
	{
	Instantiate(particle_plusoneSec,transform.position,Quaternion.identity);
	// Each pickup adds one unit to the game's given time.
	mainGameScript.givenTimeInGame =  mainGameScript.givenTimeInGame+1;
	Destroy(gameObject);
	}
	}
	public virtual void Main()
	{
	}
}
