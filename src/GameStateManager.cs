/// <summary>
/// Defines the gameplay pause modes and the phases of a story-screen fade.
/// </summary>
public enum PauseMode{
	Playing = 0,
	Paused = 1,
	ShowMap = 2
};

enum StoryState{
	FadeIn = 0,
	FadeOut = 1, 
	Waiting = 2
};
