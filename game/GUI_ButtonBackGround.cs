/*
 * At start, sizes this object's GUI texture to match the screen rectangle of its parent's GUI
 * text.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_ButtonBackGround : MonoBehaviour
{
	public Rect ParentSize;

	public virtual void Start()
	{
		ParentSize = transform.parent.transform.guiText.GetScreenRect();
		transform.guiTexture.pixelInset = new Rect(ParentSize.x, ParentSize.y, ParentSize.width, ParentSize.height);
	}
}
