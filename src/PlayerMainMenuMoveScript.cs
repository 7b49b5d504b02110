/*
 * Slides the object left by moveSpeed each physics step and wraps it back to startPoint once it
 * reaches endPoint, giving an endless scroll.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMainMenuMoveScript : MonoBehaviour
{
	public float moveSpeed=0.1f;
	public float endPoint;
	public float startPoint;
	public virtual void Start()
	{
	}
	public virtual void FixedUpdate()
	{
	transform.Translate(new Vector3(-moveSpeed,0f,0f));
	if(transform.position.x<=endPoint)
	{
	// Only x is reset, so the object keeps its height and depth on each loop.
	transform.position = new Vector3(startPoint,transform.position.y,transform.position.z);
	}
	}
	public virtual void Main()
	{
	}
}
