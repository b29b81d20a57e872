// Stand-in for the Unity engine: time, screen, touches, GUI, levels, assets and the frame loop.
// The host (the example or a test) sets the screen size and the touches and steps the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;

		public static float timeSinceLevelLoad { get { return time - Application.levelLoadTime; } }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	// Scene files are not in the project: loading a level records its name and restarts its time.
	public static class Application
	{
		internal static float levelLoadTime;

		public static string loadedLevelName { get; private set; } = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			levelLoadTime = Time.time;
		}
	}

	// Prefabs are art and not in the project: each path gives a blank placeholder outside the scene.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return new GameObject(path, false);
		}
	}

	// The frame loop that Unity runs.
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Starts again from an empty scene: no objects, time 0, no touches.
		public static void Reset()
		{
			foreach (GameObject gameObject in scene.ToArray())
				if (gameObject.transform.parent == null)
					Object.Destroy(gameObject);
			Time.time = 0;
			Time.timeScale = 1;
			Application.LoadLevel("");
			Input.touches = new Touch[0];
		}

		// Awake, then Start, of the behaviours that have not had them, then Update and OnGUI of the
		// enabled ones on active objects; then time advances.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.awoken && Live(behaviour))
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake", null);
				}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started && behaviour.enabled && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			foreach (string message in new[] { "Update", "OnGUI" })
				foreach (MonoBehaviour behaviour in Behaviours())
					if (behaviour.enabled && Live(behaviour))
						Call(behaviour, message, null);
			Time.time += Time.deltaTime;
		}

		// An earlier call of this frame may have destroyed or deactivated it.
		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.gameObject.active && !behaviour.destroyed;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in scene)
				if (gameObject.active)
					foreach (Component component in gameObject.components)
						if (component is MonoBehaviour)
							behaviours.Add((MonoBehaviour)component);
			return behaviours;
		}

		// Calls a message method, public or not; as Unity does, an exception is logged and the
		// frame goes on.
		internal static void Call(object target, string name, object value)
		{
			MethodInfo method;
			if (!methods.TryGetValue((target.GetType(), name), out method))
				methods[(target.GetType(), name)] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
