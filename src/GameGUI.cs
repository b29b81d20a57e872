using UnityEngine;

/// <summary>
/// Sits on the main camera: counts the level's time down, sends TimeOut to the player when it runs
/// out, and shows the time left and the player's minimap.
/// </summary>
public class GameGUI : MonoBehaviour
{
	public GameObject player;
	public float levelTime = 180;
	public float timeLeft;
	public int mapFounds;
	public float effectMapFoundStart;
	public bool effectMapActive;

	private ColliderChecker colliderChecker;
	private bool timeOutSent;

	void Start ()
	{
		timeLeft = levelTime;
		colliderChecker = (ColliderChecker)player.GetComponent ("ColliderChecker");
	}

	public void timeLose (int seconds)
	{
		timeLeft -= seconds;
	}

	void Update ()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			if (!timeOutSent) {
				timeOutSent = true;
				player.SendMessage ("TimeOut");
			}
		}
	}

	void OnGUI ()
	{
		GUI.Label (new Rect (10, 10, 200, 30), ((int)timeLeft).ToString ());
		float size = Screen.height / 2f;
		Rect miniMapRect = new Rect (Screen.width - size - 10, 10, size, size);
		if (colliderChecker.miniMapBaseTexture != null)
			GUI.DrawTexture (miniMapRect, colliderChecker.miniMapBaseTexture, ScaleMode.StretchToFill, true);
		GUI.DrawTexture (miniMapRect, colliderChecker.miniMapTexture, ScaleMode.StretchToFill, true);
		if (colliderChecker.overMiniMap != null)
			GUI.DrawTexture (miniMapRect, colliderChecker.overMiniMap, ScaleMode.StretchToFill, true);
	}
}
