/*
 * Fades the screen to black, then loads a level. FadeOut records the level and the start time.
 * OnGUI stretches blackTexure over the screen with alpha rising linearly from 0 to 1, so with
 * fadeDuration 1 the alpha is 0.5 after half a second. Update loads the level once fadeDuration
 * has passed and clears levelToLoad, which also stops the drawing.
 */
using UnityEngine;

/// <summary>
/// Darkens the screen with blackTexure over fadeDuration seconds, then loads the given level.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public static Texture2D blackTexure = newBlackTexture ();
	private static CameraFade instance;

	public float fadeDuration = 1;

	private string levelToLoad;
	private float fadeStart;

	static Texture2D newBlackTexture ()
	{
		Texture2D texture = new Texture2D (1, 1);
		texture.SetPixel (0, 0, Color.black);
		texture.Apply ();
		return texture;
	}

	public static CameraFade GetInstance ()
	{
		if (instance == null)
			instance = new GameObject ("CameraFade").AddComponent<CameraFade> ();
		return instance;
	}

	public void FadeOut (string level)
	{
		levelToLoad = level;
		fadeStart = Time.time;
	}

	void Update ()
	{
		if (levelToLoad != null && Time.time - fadeStart >= fadeDuration) {
			Application.LoadLevel (levelToLoad);
			levelToLoad = null;
		}
	}

	void OnGUI ()
	{
		if (levelToLoad == null)
			return;
		Color bak = GUI.color;
		GUI.color = new Color (1, 1, 1, Mathf.Lerp (0, 1, (Time.time - fadeStart) / fadeDuration));
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexure, ScaleMode.StretchToFill, true);
		GUI.color = bak;
	}
}
