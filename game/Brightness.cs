/*
 * Sets the scene's ambient light to mid grey when the object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class Brightness : MonoBehaviour
{
	public virtual void Start()
	{
		RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
	}
}
