/*
 * Turns touches inside a GUI texture into an eight-way direction. Start sizes the pad in pixels;
 * Update rebuilds actualMoviment every frame and shows or hides the first child as a highlight.
 */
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

	public virtual void Start()
	{
		width = guiTexture.transform.localScale.x * Screen.width;
		height = guiTexture.transform.localScale.y * Screen.height;
		center = new Vector2(width / 2f, height / 2f);
		// An axis counts only past a sixth of the pad's size from center; a 300-pixel-wide pad
		// needs over 50 pixels.
		thresholdW = width / 6f;
		thresholdH = height / 6f;
		lightElement = transform.GetChild(0).gameObject;
	}

	public virtual void Update()
	{
		actualMoviment = Vector2.zero;
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				if (!guiTexture.HitTest(touch.position))
				{
					continue;
				}
				// A later touch overwrites only the axes it sets.
				Vector2 offset = touch.position - center;
				if (offset.y < -thresholdH)
				{
					actualMoviment.y = -1f;
				}
				if (offset.y > thresholdH)
				{
					actualMoviment.y = 1f;
				}
				if (offset.x < -thresholdW)
				{
					actualMoviment.x = -1f;
				}
				if (offset.x > thresholdW)
				{
					actualMoviment.x = 1f;
				}
			}
			if (actualMoviment.x != 0f || actualMoviment.y != 0f)
			{
				// LightMoviment scales the unit direction into the highlight's offset.
				lightElement.transform.localPosition = new Vector3(LightMoviment.x * actualMoviment.x, LightMoviment.y * actualMoviment.y, -1f);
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
}
