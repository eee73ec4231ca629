/*
 * Shows the frame rate as a whole number, refreshed about once a second, with the text offset to
 * the screen's top-right corner.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_FPS : MonoBehaviour
{
	public float fps;

	public float DisplayTime;

	public virtual void Start()
	{
		guiText.pixelOffset = new Vector2((float)Screen.width, (float)Screen.height);
	}

	public virtual void Update()
	{
		if (Time.time > DisplayTime + 1)
		{
			// This is one frame's sample, not an average: a 0.02 s frame shows 50.
			fps = 1 / Time.deltaTime;
			guiText.text = fps.ToString("F0");
			DisplayTime = Time.time;
		}
	}
}
