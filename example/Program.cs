using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in: builds the scene and runs the frames at 30 per second,
/// holding the D-pad as the arguments say, then prints the level and the player's state.
/// </summary>
public static class Program
{
	const float FrameTime = 1f / 30;

	public static int Main(string[] args)
	{
		if (args.Length % 2 != 0)
			return Usage();
		Scene scene = Scene.Build();
		Engine.Step(FrameTime);
		if (args.Length == 0)
			Run(scene, Vector2.zero, 3);
		for (int i = 0; i < args.Length; i += 2)
		{
			float seconds;
			Vector2 direction;
			switch (args[i])
			{
				case "up": direction = new Vector2(0, 1); break;
				case "down": direction = new Vector2(0, -1); break;
				case "left": direction = new Vector2(-1, 0); break;
				case "right": direction = new Vector2(1, 0); break;
				default: return Usage();
			}
			if (!float.TryParse(args[i + 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				return Usage();
			Run(scene, direction, seconds);
		}
		Input.touches = new Touch[0];
		Engine.Step(FrameTime);
		Print(scene);
		return 0;
	}

	static int Usage()
	{
		Console.WriteLine("usage: Example [up|down|left|right SECONDS]...");
		return 1;
	}

	static void Run(Scene scene, Vector2 direction, float seconds)
	{
		Input.touches = direction.x == 0 && direction.y == 0 ? new Touch[0] : new[] { scene.DPadTouch(direction.x * 0.8f, direction.y * 0.8f) };
		for (int frame = 0; frame < seconds * 30; frame++)
			Engine.Step(FrameTime);
	}

	// The tile grid, north at the top: '#' wall, '.' walkable, 'T' trap, '@' the player.
	static void Print(Scene scene)
	{
		byte[,] trapState = scene.levelCreateScript.trapState;
		Vector3 position = scene.player.transform.position;
		int playerX = (int)(position.x + 1.5f), playerY = (int)(position.z + 1.5f);
		for (int y = trapState.GetLength(1) - 1; y >= 0; y--)
		{
			StringBuilder line = new StringBuilder();
			for (int x = 0; x < trapState.GetLength(0); x++)
				line.Append(x == playerX && y == playerY ? '@' : "#T."[Math.Min((int)trapState[x, y], 2)]);
			Console.WriteLine(line);
		}
		int active = 0;
		foreach (GameObject group in scene.levelCreateScript.mazeGroups)
			if (group.active)
				active++;
		Console.WriteLine("player at " + position + ", status " + scene.colliderChecker.status + ", map pieces " + scene.gameGUI.mapFounds
			+ ", minimap pixels shown " + scene.MiniMapPixelsShown() + ", active maze groups " + active);
	}
}
