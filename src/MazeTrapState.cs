/// <summary>
/// The value LevelCreateScript leaves on wall tiles of trapState.
/// </summary>
public enum MazeTrapState{
	Unused = 0
}
