/*
 * Each parameterless play method puts a fixed clip slot on the AudioSource that RequireComponent
 * guarantees and plays it.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class AnimationEvent_PlaySounds : MonoBehaviour {

	public AudioClip[] audioClips;
	
	/// <summary>
	/// play_N uses slot N-1, so audioClips needs at least N entries or the index throws.
	/// </summary>
	void play_1(){
		audio.clip = audioClips[0];
		audio.Play();
	}
	
	void play_2(){
		audio.clip = audioClips[1];
		audio.Play();
	}
	
	void play_3(){
		audio.clip = audioClips[2];
		audio.Play();
	}
	
	void play_4(){
		audio.clip = audioClips[3];
		audio.Play();
	}
	
	void play_5(){
		audio.clip = audioClips[4];
		audio.Play();
	}
}
