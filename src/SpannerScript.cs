/*
 * Spawns random prefabs from bases at this object's x and spawnPosition's y and z on a
 * self-rescheduling timer. Every three seconds, two repeating timers narrow the spawn range and
 * raise moveSpeed.
 */
using UnityEngine;

[System.Serializable]
public class SpannerScript : MonoBehaviour
{
	public GameObject[] bases;
	public float spawnMin=1f;
	public float spawnMax=2f;
	public Vector3 spawnPosition;
	public float moveSpeed=0.045f;
	public float speedIncrease=0.01f;
	public virtual void Start()
	{
	Invoke("Spawn",0.3f);
	InvokeRepeating("DecreaseSpawnTime",3f,3f);
	InvokeRepeating("IncreaseMoveSpeed",3f,3f);
	}
	public virtual void Spawn()
	{
	Instantiate(bases[Random.Range(0,bases.GetLength(0))],new Vector3(transform.position.x, spawnPosition.y , spawnPosition.z),Quaternion.identity);
	// The next spawn is drawn each time, so DecreaseSpawnTime's shrinking of the range reaches it.
	Invoke("Spawn",Random.Range(spawnMin,spawnMax));
	}
	public virtual void IncreaseMoveSpeed()
	{
	// From 0.045 in steps of 0.01, the last increase happens at 0.295, ending near 0.305.
	if(!(moveSpeed >= 0.3f))
	{
	moveSpeed+= speedIncrease;
	}
	}
	public virtual void DecreaseSpawnTime()
	{
	// From 1 and 2, three cuts give 0.73 and 1.76; spawnMin then fails the test, so the range
	// stops shrinking.
	if(spawnMin> 0.75f && spawnMax >1.5f)
	{
	spawnMin-= 0.09f;
	spawnMax-= 0.08f;
	}
	}
	public virtual void Main()
	{
	}
}
