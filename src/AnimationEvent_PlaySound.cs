/*
 * Plays the attached AudioSource's current clip when an animation event calls play.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class AnimationEvent_PlaySound : MonoBehaviour {
	void play ()
	{
		audio.Play();
	}
}
