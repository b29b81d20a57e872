using System;
using UnityEngine;

// Starts the example's scene on the engine stand-in and plays it as the engine would.
static class Play
{
	public const float Frame = 1f / 30;

	// As the menu would, sets the maze size and difficulty; setup sets inspector fields before the first frame.
	public static Scene Start(int difficulty = 0, Action<Scene> setup = null)
	{
		Engine.Reset();
		GlobalVariable.mazeSizeIndex = 0;
		GlobalVariable.mazeDifficultyIndex = difficulty;
		Scene scene = Scene.Build();
		if (setup != null)
			setup(scene);
		Engine.Step(Frame);
		return scene;
	}

	public static void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds * 30); frame++)
			Engine.Step(Frame);
	}

	public static void Hold(Scene scene, float x, float y)
	{
		Input.touches = new[] { scene.DPadTouch(x, y) };
	}

	// The engine delivers a collision as OnTriggerEnter on the player.
	public static void Touch(Scene scene, GameObject other)
	{
		scene.player.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
	}

	public static GameObject Tagged(string tag)
	{
		GameObject gameObject = new GameObject(tag);
		gameObject.tag = tag;
		return gameObject;
	}

	public static (int, int) Tile(Transform transform)
	{
		return ((int)(transform.position.x + 1.5f), (int)(transform.position.z + 1.5f));
	}
}
