/*
 * Holds four audio sources and exposes one play method for each, so other scripts trigger sounds
 * by calling Sounds.
 */
using UnityEngine;

[System.Serializable]
public class Sounds : MonoBehaviour
{
	public AudioSource touch;
	public AudioSource jump;
	public AudioSource dead;
	public AudioSource coinpickup;
	public virtual void PlayTouchSound()
	{
	// Play restarts the clip if it is already playing.
	touch.Play();
	}
	public virtual void PlayJumpSound()
	{
	jump.Play();
	}
	public virtual void PlayDeadSound()
	{
	dead.Play();
	}
	public virtual void PlayCoinSound()
	{
	coinpickup.Play();
	}
	public virtual void Main()
	{
	}
}
