// Stand-in for the Unity engine: the built-in components and assets. Nothing is drawn or heard;
// each keeps the state that the game sets and reads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class Collider : Component
	{
	}

	// Clip contents are art: a clip only records that it plays and at what speed.
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void Play(string animation)
		{
			Play(animation, AnimationPlayMode.Stop);
		}

		public void Play(string animation, AnimationPlayMode mode)
		{
			// An unknown name creates and plays a new state here, whereas Unity plays nothing and
			// returns false.
			AnimationState state = this[animation];
			if (state == null)
			{
				state = new AnimationState();
				state.name = animation;
				states.Add(state);
			}
			if (mode != AnimationPlayMode.Mix)
				Stop();
			state.enabled = true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
				state.enabled = false;
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public bool enabled;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false when a clip that does
		/// not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		// Coordinates outside the texture wrap around.
		int Index(int x, int y)
		{
			return (y % height + height) % height * width + (x % width + width) % width;
		}

		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		/// <summary>
		/// Apply does nothing here, since pixels are read straight from the array; Unity needs it
		/// to upload changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	// Position is the centre and localScale the size, both as fractions of the screen.
	public class GUITexture : Behaviour
	{
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 centre = transform.position, size = transform.localScale;
			return Math.Abs(screenPosition.x / Screen.width - centre.x) <= size.x / 2
				&& Math.Abs(screenPosition.y / Screen.height - centre.y) <= size.y / 2;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type requiredComponent;

		public RequireComponent(Type requiredComponent)
		{
			this.requiredComponent = requiredComponent;
		}
	}

	public enum AnimationPlayMode { Stop, Queue, Mix }
	public enum Space { World, Self }
	public enum TextureFormat { RGBA32 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
