/*
 * Builds by hand the objects the game's components read and the links between them. Each
 * GameObject joins Engine.scene when it is constructed. Every reference is wired before the first
 * Engine.Step, because that step runs Awake and Start, where components look up what they were
 * given. MiniMapPixelsShown and DPadTouch are probes for the host: one counts the minimap pixels
 * with any alpha, and the other turns a D-pad side into a screen touch.
 */
using UnityEngine;

/// <summary>
/// What the game's scene holds, as the engine would load it: the level generator, the player with
/// his meshes and camera, the D-pad and the music and sound managers. Art is placeholders named
/// after the fields that hold them.
/// </summary>
public class Scene
{
	public LevelCreateScript levelCreateScript;
	public GameObject player;
	public ColliderChecker colliderChecker;
	public DotardPersonController controller;
	public GameObject cameraControl;
	public GameGUI gameGUI;
	public DPadJoystick dPadJoystick;
	public BackgroundMusicManager music;
	public SoundEffectsManager soundEffects;

	/// <summary>
	/// The parent is set before localPosition because setting parent keeps the world position. In
	/// the other order, the offset would be converted to hold the world spot rather than stay
	/// relative to the parent.
	/// </summary>
	static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.transform.localPosition = localPosition;
		return child;
	}

	static T Art<T>(T asset, string name) where T : Object
	{
		asset.name = name;
		return asset;
	}

	public static Scene Build()
	{
		Scene scene = new Scene();

		scene.player = new GameObject("Player");
		scene.player.tag = "Player";
		scene.player.transform.position = new Vector3(0, 1, 0);
		// DotardPersonController calls animation.Play and animation.Stop on this object in every
		// Update, so the Animation must be present.
		scene.player.AddComponent<AudioSource>();
		scene.player.AddComponent<Animation>();
		ColliderChecker checker = scene.colliderChecker = scene.player.AddComponent<ColliderChecker>();
		scene.controller = scene.player.AddComponent<DotardPersonController>();
		checker.HeadPlayerMesh = Child("Head", scene.player.transform, new Vector3(0, 0.5f, 0));
		checker.BodyPlayerMesh = Child("Body", scene.player.transform, Vector3.zero);
		checker.ShadowPlayerMesh = Child("Shadow", scene.player.transform, new Vector3(0, -1, 0));
		foreach (GameObject mesh in new[] { checker.HeadPlayerMesh, checker.BodyPlayerMesh, checker.ShadowPlayerMesh })
			mesh.AddComponent<Renderer>();
		Child("Flame", checker.HeadPlayerMesh.transform, Vector3.zero).AddComponent<Animation>();
		// Every public AudioClip field of ColliderChecker gets a placeholder named after that
		// field, so a new clip field needs no change here.
		foreach (System.Reflection.FieldInfo field in typeof(ColliderChecker).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(checker, Art(new AudioClip(), field.Name));
		checker.OriginalPlayerTexture = Art(new Texture2D(1, 1), "OriginalPlayerTexture");
		checker.FlamePlayerTexture = Art(new Texture2D(1, 1), "FlamePlayerTexture");

		scene.cameraControl = Child("CameraControl", scene.player.transform, Vector3.zero);
		scene.cameraControl.tag = "CameraControl";
		GameObject mainCamera = Child("Main Camera", scene.cameraControl.transform, Vector3.zero);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		// GameGUI.Start fetches the player's ColliderChecker, so player must be set before the
		// first Engine.Step.
		scene.gameGUI = mainCamera.AddComponent<GameGUI>();
		scene.gameGUI.player = scene.player;

		GameObject levelGenerator = new GameObject("LevelGenerator");
		levelGenerator.tag = "LevelGenerator";
		scene.levelCreateScript = levelGenerator.AddComponent<LevelCreateScript>();
		scene.levelCreateScript.player = scene.player;
		scene.levelCreateScript.loadingObject = new GameObject("Loading");

		GameObject dPad = new GameObject("DPad");
		// GUITexture reads position as the centre and localScale as the size, both in screen
		// fractions. The pad therefore spans x 0 to 0.3 and y 0 to 0.5, which is 240 by 240 pixels
		// from the origin on an 800 by 480 screen.
		dPad.transform.position = new Vector3(0.15f, 0.25f, 0);
		dPad.transform.localScale = new Vector3(0.3f, 0.5f, 1);
		dPad.AddComponent<GUITexture>();
		scene.dPadJoystick = dPad.AddComponent<DPadJoystick>();
		scene.dPadJoystick.LightMoviment = new Vector2(0.3f, 0.3f);
		Child("Light", dPad.transform, Vector3.zero);
		scene.controller.dPadJoystick = scene.dPadJoystick;

		scene.music = new GameObject("BackgroundMusic").AddComponent<BackgroundMusicManager>();
		// audio exists because RequireComponent on BackgroundMusicManager made AddComponent add an
		// AudioSource first.
		scene.music.audio.clip = Art(new AudioClip(), "Music");
		scene.soundEffects = new GameObject("SoundEffects").AddComponent<SoundEffectsManager>();
		scene.soundEffects.soundEffects = new[] { Art(new AudioClip(), "Effect0"), Art(new AudioClip(), "Effect1") };
		return scene;
	}

	public int MiniMapPixelsShown()
	{
		Texture2D miniMap = colliderChecker.miniMapTexture;
		int shown = 0;
		for (int x = 0; x < miniMap.width; x++)
			for (int y = 0; y < miniMap.height; y++)
				if (miniMap.GetPixel(x, y).a > 0)
					shown++;
		return shown;
	}

	// A touch at that side of the D-pad, in screen pixels.
	public Touch DPadTouch(float x, float y)
	{
		// x and y scale half the pad. For right, Program passes 0.8, giving (0.15 + 0.15 × 0.8) ×
		// 800 = 216 and 0.25 × 480 = 120 pixels.
		Vector3 centre = dPadJoystick.transform.position, size = dPadJoystick.transform.localScale;
		Touch touch = new Touch();
		touch.position = new Vector2((centre.x + size.x / 2 * x) * Screen.width, (centre.y + size.y / 2 * y) * Screen.height);
		return touch;
	}
}
