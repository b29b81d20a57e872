using UnityEngine;

/// <summary>
/// Plays the level's music from the start until StopNow.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class BackgroundMusicManager : MonoBehaviour
{
	private static BackgroundMusicManager instance;
	private BackgroundMusicManagerState state = BackgroundMusicManagerState.Stopped;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		audio.Play ();
		state = BackgroundMusicManagerState.Playing;
	}

	public static void StopNow ()
	{
		instance.audio.Stop ();
		instance.state = BackgroundMusicManagerState.Stopped;
	}
}
