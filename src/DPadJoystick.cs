using System;
using UnityEngine;

[Serializable]
public class DPadJoystick : MonoBehaviour
{
	private float width;

	private float height;

	private Vector2 center;

	private float thresholdW;

	private float thresholdH;

	public Vector2 LightMoviment;

	private GameObject lightElement;

	public Vector2 actualMoviment;

	public DPadJoystick()
	{
	}

	public virtual void Start()
	{
		width = guiTexture.transform.localScale.x * (float) Screen.width;
		height = guiTexture.transform.localScale.y * (float) Screen.height;
		center = new Vector2(width / 2f, height / 2f);
		// This is a dead zone of a sixth of the pad per side: a 300-pixel-wide pad gives 50, and
		// smaller offsets leave the axis at zero.
		thresholdW = width / 6f;
		thresholdH = height / 6f;
		lightElement = transform.GetChild(0).gameObject;
	}

	public virtual void Update()
	{
		// Cleared every frame so that it stays zero unless a touch inside the pad passes a
		// threshold.
		actualMoviment = Vector2.zero;
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (!guiTexture.HitTest(touch.position))
				{
					continue;
				}
				Vector2 vector = touch.position - center;
				// Each axis is set on its own, so diagonals come out. A later touch overwrites an
				// earlier one on the same axis.
				if (vector.y < -thresholdH)
				{
					actualMoviment.y = -1f;
				}
				if (vector.y > thresholdH)
				{
					actualMoviment.y = 1f;
				}
				if (vector.x < -thresholdW)
				{
					actualMoviment.x = -1f;
				}
				if (vector.x > thresholdW)
				{
					actualMoviment.x = 1f;
				}
			}
			if (actualMoviment.x != 0f || actualMoviment.y != 0f)
			{
				GameObject gameObject = lightElement;
				Vector3 vector3 = new Vector3(LightMoviment.x * actualMoviment.x, LightMoviment.y * actualMoviment.y, -1f);
				gameObject.transform.localPosition = vector3;
				lightElement.active = true;
			}
			else
			{
				lightElement.active = false;
			}
		}
		else
		{
			lightElement.active = false;
		}
	}

	public virtual void Main()
	{
	}
}
