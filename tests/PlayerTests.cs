using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void DPadMovesThePlayerPastItsDeadZone()
	{
		Scene scene = Play.Start();
		DPadJoystick pad = scene.dPadJoystick;
		GameObject light = pad.transform.GetChild(0).gameObject;
		Play.Hold(scene, 0.8f, 0.8f);
		Engine.Step(Play.Frame);
		Assert.Equal(new Vector2(1, 1), pad.actualMoviment);
		Assert.True(light.active);
		Assert.Equal(new Vector3(0.3f, 0.3f, -1), light.transform.localPosition);
		foreach (Vector2 outside in new[] { new Vector2(0.1f, -0.1f), new Vector2(3, 0) })
		{
			Play.Hold(scene, outside.x, outside.y);
			Engine.Step(Play.Frame);
			Assert.Equal(Vector2.zero, pad.actualMoviment);
			Assert.False(light.active);
		}

		Vector3 start = scene.player.transform.position;
		Play.Hold(scene, 0, 0.8f);
		Play.Run(0.5f);
		Vector3 moved = scene.player.transform.position;
		Assert.True(moved.z > start.z + 1);
		Assert.Equal(start.x, moved.x, 3);
		Assert.True(scene.controller.GetSpeed() > 0);
		Assert.True(scene.player.animation.IsPlaying("run"));
		Input.touches = new Touch[0];
		Play.Run(0.1f);
		Assert.Equal(0, scene.controller.GetSpeed());
		Assert.False(scene.player.animation.IsPlaying("run"));
	}

	[Fact]
	public void WalkingAndMapPiecesFillTheMinimapAndOcclusionFollowsTheCamera()
	{
		Scene scene = Play.Start();
		Texture2D miniMap = scene.colliderChecker.miniMapTexture;
		Transform player = scene.player.transform;
		int room = (int)player.position.x / 3;
		Assert.Equal(0.6f, miniMap.GetPixel(3 * room + 1, 1).a);
		Assert.Equal(0, miniMap.GetPixel(3 * room + 1, 4).a);
		player.position = new Vector3(3 * room, 1, 3);
		Engine.Step(Play.Frame);
		Assert.Equal(0.6f, miniMap.GetPixel(3 * room + 1, 4).a);

		int shown = scene.MiniMapPixelsShown();
		GameObject piece = Play.Tagged("map");
		piece.AddComponent<Animation>();
		Play.Touch(scene, piece);
		Assert.Equal(1, scene.gameGUI.mapFounds);
		Assert.True(scene.MiniMapPixelsShown() > shown);
		Assert.True(piece.animation.IsPlaying("MapCapture"));

		GameObject[,] groups = scene.levelCreateScript.mazeGroups;
		Assert.True(groups[(3 * room + 1) / 12, 0].active);
		player.position = new Vector3(27, 1, 27);
		Engine.Step(Play.Frame);
		Assert.True(groups[2, 2].active && groups[1, 1].active);
		Assert.False(groups[(3 * room + 1) / 12, 0].active);
	}

	[Fact]
	public void MapPieceOrderIsAShuffleThatCanMoveTheLastZone()
	{
		Scene scene = Play.Start();
		int pieces = GlobalVariable.mapPartNumberOfPieces;
		FieldInfo mix = typeof(ColliderChecker).GetField("miniMapIndexPartMix", BindingFlags.Instance | BindingFlags.NonPublic);
		bool lastMoved = false;
		for (int seed = 1; seed <= 5; seed++)
		{
			Random.seed = seed;
			scene.player.SendMessage("Start");
			int[] order = (int[])mix.GetValue(scene.colliderChecker);
			Assert.Equal(Enumerable.Range(0, pieces), order.OrderBy(zone => zone));
			lastMoved |= order[pieces - 1] != pieces - 1;
		}
		Assert.True(lastMoved);
	}

	[Fact]
	public void StepSoundsPlayOnlyWhileRunning()
	{
		Scene scene = Play.Start();
		scene.player.SendMessage("step1_Event");
		Assert.False(scene.player.audio.isPlaying);
		Play.Hold(scene, 0, 0.8f);
		Play.Run(0.1f);
		scene.player.SendMessage("step1_Event");
		Assert.True(scene.player.audio.isPlaying);
		Assert.Equal("AudioStep1", scene.player.audio.clip.name);
	}

	[Fact]
	public void AnimationEventsDestroyAndPlay()
	{
		Engine.Reset();
		GameObject effect = Play.Tagged("Effect");
		effect.AddComponent<AnimationEvent_Destroy>();
		effect.SendMessage("SelfDestroy");
		Assert.True(effect == null);
		Assert.Null(GameObject.FindGameObjectWithTag("Effect"));

		GameObject sound = new GameObject("Sound");
		sound.AddComponent<AnimationEvent_PlaySound>();
		sound.SendMessage("play");
		Assert.True(sound.audio.isPlaying);

		AnimationEvent_PlaySounds sounds = new GameObject("Sounds").AddComponent<AnimationEvent_PlaySounds>();
		sounds.audioClips = new AudioClip[5];
		for (int i = 0; i < 5; i++)
			sounds.audioClips[i] = new AudioClip { name = "Clip" + (i + 1) };
		sounds.gameObject.SendMessage("play_3");
		Assert.Equal("Clip3", sounds.audio.clip.name);
		Assert.True(sounds.audio.isPlaying);
	}
}
