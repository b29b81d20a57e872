using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelLaysSectionsTrapsMapPiecesStartAndFence()
	{
		Scene scene = Play.Start(2, s => s.colliderChecker.enabled = false);
		LevelCreateScript level = scene.levelCreateScript;
		byte[,] state = level.trapState;
		Assert.Equal(30, state.GetLength(0));
		for (int i = 0; i < 10; i++)
			for (int j = 0; j < 10; j++)
			{
				int x = 3 * i + 1, y = 3 * j + 1;
				Assert.InRange(state[x, y], 1, 2);
				Assert.Equal(0, state[x - 1, y - 1]);
				if (i < 9)
					Assert.Equal(state[x + 1, y] != 0, state[x + 2, y] != 0);
				if (j < 9)
					Assert.Equal(state[x, y + 1] != 0, state[x, y + 2] != 0);
			}

		int traps = 0, maps = 0, trapTiles = 0;
		foreach (GameObject group in level.mazeGroups)
		{
			Assert.False(group.active);
			for (int i = 0; i < group.transform.childCount; i++)
			{
				Transform section = group.transform.GetChild(i);
				if (section.gameObject.name == "map(Clone)")
					maps++;
				for (int k = 0; k < section.childCount; k++, traps++)
				{
					Vector3 trap = section.GetChild(k).position;
					Assert.Equal(1, state[(int)(1.2 + trap.x), (int)(1.2 + trap.z)]);
				}
			}
		}
		foreach (byte tile in state)
			trapTiles += tile == 1 ? 1 : 0;
		Assert.Equal(traps, trapTiles);
		Assert.True(traps > 0);
		Assert.Equal(16, maps);

		Vector3 player = scene.player.transform.position;
		Assert.Equal(new Vector3(player.x, 1, -3), player);
		Assert.NotEqual(0, state[(int)player.x + 1, 0]);
		Assert.Equal(new Vector3(player.x, 0, -3), level.transform.Find("StartSection(Clone)").position);
		Assert.Equal(30, level.transform.Find("FinishSection(Clone)").position.z);
		Assert.Equal(42, level.transform.Find("Fence").childCount);

		Play.Run(1.9f);
		Assert.True(level.loadingObject.active);
		Play.Run(0.2f);
		Assert.False(level.loadingObject.active);
	}
}
