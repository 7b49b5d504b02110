/*
 * Keeps spanner1 hidden until the first left mouse press, then shows it and removes this popup.
 */
using UnityEngine;

[System.Serializable]
public class ReadyPopupScript : MonoBehaviour
{
	public GameObject spanner1;
	public virtual void Awake()
	{
	spanner1.SetActive(false);
	}
	public virtual void Update()
	{
	if(Input.GetMouseButtonDown(0))
	{
	spanner1.SetActive(true);
	Destroy(gameObject);
	}
	}
	public virtual void Main()
	{
	}
}
