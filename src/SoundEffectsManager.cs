using UnityEngine;

/// <summary>
/// Plays the scene's sound effects by index.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SoundEffectsManager : MonoBehaviour
{
	private static SoundEffectsManager instance;

	public AudioClip[] soundEffects;

	void Awake ()
	{
		instance = this;
	}

	public static void PlaySoundEffect (int index)
	{
		instance.audio.clip = instance.soundEffects[index];
		instance.audio.Play ();
	}
}
