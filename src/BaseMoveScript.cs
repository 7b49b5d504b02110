using UnityEngine;

/// <summary>
/// On each spawned base: slides it left by the spawner's moveSpeed every physics step, so the
/// bases speed up as the spawner's moveSpeed grows.
/// </summary>
[System.Serializable]
public class BaseMoveScript : MonoBehaviour
{
	public SpannerScript spannerScript;
	public virtual void Awake()
	{
	spannerScript = (SpannerScript)(GameObject.Find("Spanner").GetComponent(typeof(SpannerScript)));
	}
	public virtual void FixedUpdate()
	{
	transform.Translate(new Vector3(-spannerScript.moveSpeed,0f,0f));
	}
}
