/*
 * Every second, starting after one second, moves the object to a random x and y while keeping its
 * z.
 */
using UnityEngine;

[System.Serializable]
public class playerRandomMovement : MonoBehaviour
{
	public virtual void Start()
	{
	InvokeRepeating("RandomPosition",1f,1f);
	}
	public virtual void RandomPosition()
	{
	// Random.Range accepts its bounds in either order, so y falls between -3.3 and 0.1.
	transform.position = new Vector3(Random.Range(-1.5f,1.5f),Random.Range(0.1f,-3.3f),transform.position.z);
	}
	public virtual void Main()
	{
	}
}
