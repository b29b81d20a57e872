/// <summary>
/// Lists the states a background music manager moves through, from fading in to stopped.
/// </summary>
enum BackgroundMusicManagerState{
	FadeIn = 0,
	FadeToMute = 1,
	Stopped = 2,
	FadeToOtherClip = 3,
	Playing = 4
}
