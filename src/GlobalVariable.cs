/// <summary>
/// Values shared between scenes; the menu sets both indices.
/// </summary>
public class GlobalVariable
{
	public static int mazeSizeIndex = 0;
	public static int mazeDifficultyIndex = 0;
	public static int mapPartNumberOfPiecesForLathe;
	public static int mapPartNumberOfPieces;
	public static float justCompletedLevelTime;
}
