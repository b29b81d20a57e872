using UnityEngine;
using Xunit;

public class DeathTests
{
	static void RunUntilPlaying(ColliderChecker checker)
	{
		for (int frame = 0; frame < 300 && checker.status != ColliderChecker.GameStatus.Playing; frame++)
			Engine.Step(Play.Frame);
	}

	[Theory]
	[InlineData("DoorTrap", ColliderChecker.FadeMode.Scroll)]
	[InlineData("WallTrap", ColliderChecker.FadeMode.Fade)]
	[InlineData("FlameTrap", ColliderChecker.FadeMode.Scroll)]
	[InlineData("CatapultTrap", ColliderChecker.FadeMode.Fade)]
	[InlineData("BladeTrap", ColliderChecker.FadeMode.Scroll)]
	public void TrapCostsTimeRunsItsEffectAndRespawnsOnTheLastValidTile(string tag, ColliderChecker.FadeMode fadeMode)
	{
		Scene scene = Play.Start(1, s => s.colliderChecker.fadeMode = fadeMode);
		ColliderChecker checker = scene.colliderChecker;
		Transform player = scene.player.transform;
		player.position = new Vector3(player.position.x, 1, 0);
		Engine.Step(Play.Frame);
		(int, int) tile = Play.Tile(player);

		GameObject trap = Play.Tagged(tag);
		GameObject keyPlane = new GameObject("KeyPlane");
		keyPlane.AddComponent<Renderer>().enabled = false;
		GameObject catapult = new GameObject("Catapult"), arm = new GameObject("Arm");
		keyPlane.transform.parent = arm.transform.parent = catapult.transform;
		trap.transform.parent = arm.transform;
		float timeLeft = scene.gameGUI.timeLeft;
		Play.Touch(scene, trap);

		Assert.Equal(7, timeLeft - scene.gameGUI.timeLeft);
		Assert.Equal("Audio" + tag, scene.player.audio.clip.name);
		Assert.True(scene.player.audio.isPlaying);
		Assert.False(scene.controller.enabled);
		Animation animation = scene.player.animation;
		switch (tag)
		{
			case "DoorTrap":
				Assert.True(animation.IsPlaying("run"));
				Assert.Equal(3, animation["run"].speed);
				Play.Run(1);
				Assert.True(player.position.y < 0);
				break;
			case "WallTrap":
				Assert.Equal(0.3f, player.localScale.x);
				Assert.Equal(tile, Play.Tile(player));
				break;
			case "FlameTrap":
				Assert.Same(checker.FlamePlayerTexture, checker.HeadPlayerMesh.renderer.material.mainTexture);
				Assert.Same(checker.FlamePlayerTexture, checker.BodyPlayerMesh.renderer.material.mainTexture);
				Assert.True(checker.HeadPlayerMesh.transform.GetChild(0).animation.IsPlaying("FlameEffect"));
				break;
			case "CatapultTrap":
				Assert.False(checker.HeadPlayerMesh.active || checker.BodyPlayerMesh.active || checker.ShadowPlayerMesh.active);
				Assert.True(keyPlane.renderer.enabled);
				break;
		}

		RunUntilPlaying(checker);
		Assert.Equal(ColliderChecker.GameStatus.Playing, checker.status);
		Assert.True(scene.controller.enabled);
		Assert.Equal(tile, Play.Tile(player));
		Assert.Equal(1, player.position.y);
		Assert.Equal(new Vector3(1, 1, 1), player.localScale);
		Assert.True(checker.HeadPlayerMesh.active && checker.BodyPlayerMesh.active && checker.ShadowPlayerMesh.active);
		Assert.Same(checker.OriginalPlayerTexture, checker.HeadPlayerMesh.renderer.material.mainTexture);
		Assert.False(keyPlane.renderer.enabled);
		Assert.Equal(fadeMode == ColliderChecker.FadeMode.Fade, scene.soundEffects.audio.clip == scene.soundEffects.soundEffects[1]);
	}

	[Fact]
	public void BladeDeathJumpsAndLands()
	{
		Scene scene = Play.Start();
		Transform player = scene.player.transform;
		Play.Touch(scene, Play.Tagged("BladeTrap"));
		Assert.True(scene.player.animation.IsPlaying("run"));
		float top = player.position.y;
		for (int frame = 0; frame < 45; frame++, Engine.Step(Play.Frame))
			top = System.Math.Max(top, player.position.y);
		Assert.True(top > 2);
		Assert.Equal(1, player.position.y);
		Assert.False(scene.player.animation.IsPlaying("run"));
	}

	[Theory]
	[InlineData(ColliderChecker.FadeMode.Fade)]
	[InlineData(ColliderChecker.FadeMode.Scroll)]
	public void TimeOutStopsTheMusicAndLosesUnlessADeathRuns(ColliderChecker.FadeMode fadeMode)
	{
		Scene scene = Play.Start(0, s =>
		{
			s.gameGUI.levelTime = 1;
			s.colliderChecker.fadeMode = fadeMode;
		});
		Assert.True(scene.music.audio.isPlaying);
		Play.Run(1.1f);
		Assert.Equal(0, scene.gameGUI.timeLeft);
		Assert.False(scene.music.audio.isPlaying);
		Assert.Equal("AudioTimeOut", scene.player.audio.clip.name);
		Assert.Equal(ColliderChecker.GameStatus.ManagingDeadAnimation, scene.colliderChecker.status);
		Play.Run(9);
		Assert.NotEqual("LoseScene", Application.loadedLevelName);
		Play.Run(2);
		Assert.Equal("LoseScene", Application.loadedLevelName);

		scene = Play.Start();
		Play.Touch(scene, Play.Tagged("DoorTrap"));
		scene.player.SendMessage("TimeOut");
		Assert.True(scene.music.audio.isPlaying);
		Assert.Equal("AudioDoorTrap", scene.player.audio.clip.name);
	}

	[Fact]
	public void FinishWalksOutAndFadesToTheWinScene()
	{
		Scene scene = Play.Start();
		Transform player = scene.player.transform;
		GameObject exit = Play.Tagged("Finish");
		exit.transform.position = new Vector3(player.position.x, 0, 30);
		Play.Touch(scene, exit);
		Assert.Equal(ColliderChecker.GameStatus.Winning, scene.colliderChecker.status);
		Assert.False(scene.controller.enabled);
		Assert.Equal("AudioFinish", scene.player.audio.clip.name);
		Assert.Equal(Color.white, CameraFade.blackTexure.GetPixel(0, 0));
		Assert.Equal(Time.time, GlobalVariable.justCompletedLevelTime);
		float z = player.position.z;
		Play.Run(3.9f);
		Assert.True(player.position.z > z + 10);
		Assert.NotEqual("WinScene", Application.loadedLevelName);
		Play.Run(0.2f);
		Assert.Equal("WinScene", Application.loadedLevelName);
	}
}
