/*
 * Plays the attached audio, then destroys the object after destroyTime seconds.
 */
using UnityEngine;

public class ParicleDestroyScript : MonoBehaviour {
	public float destroyTime = 1;

	public void Start () {
		audio.Play();
		Destroy(gameObject, destroyTime);
	}
}
