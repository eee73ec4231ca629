/*
 * Plays this object's audio once, on the first frame the overlay's alpha is exactly 0 while the
 * Title object's x position is above -0.025.
 */
using System;
using UnityEngine;

[Serializable]
public class MenusSound : MonoBehaviour
{
	public GameObject Overlay;

	public GameObject Title;

	public bool SoundPlayed;

	public virtual void Awake()
	{
		Overlay = GameObject.Find("Overlay");
		Title = GameObject.Find("Title");
	}

	public virtual void Update()
	{
		print(Title.transform.position.x);
		if (Overlay.guiTexture.color.a == 0 && !SoundPlayed)
		{
			if (Title.transform.position.x > -0.025f)
			{
				audio.Play();
				SoundPlayed = true;
			}
		}
	}
}
