/*
 * Lets a swipe over this object's GUI texture shift the tiles beneath it sideways. For each touch
 * on the texture, Began records the start point. Moved shifts every child tile's BlackBackground,
 * WhiteBackground, LevelText and Time elements by the step since the previous event, and tracks
 * the whole swipe as a fraction of screen width in MoveDistance. On Ended, unless the parent's
 * LevelText reads "Locked", a swipe beyond half the screen adds one more fixed shift in the same
 * direction, and the swipe state is reset. The static Dragging flag is set by any Moved touch and
 * cleared on Ended.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelection_Touch : MonoBehaviour
{
	public bool MouseDown;

	public bool MouseMoved;

	public Vector2 StartPos;

	public Vector2 CurrentPos;

	/// <summary>
	/// Static name of the object where the latest touch began; it is cleared to empty when a swipe
	/// over an unlocked tile ends.
	/// </summary>
	[NonSerialized]
	public static object Focus;

	public float MoveDistance;

	public float OffsetDivision;

	public int TotalScreens;

	[NonSerialized]
	public static bool Dragging;

	public virtual void Start()
	{
		// Integer division before the float store: a 1080-wide screen gives 108, so the
		// end-of-swipe shift of Screen.width * 1 / OffsetDivision is 10 pixels.
		OffsetDivision = Screen.width / 10;
	}

	public virtual void Update()
	{
		Debug.Log(Dragging);
		if (Input.touches.Length > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (guiTexture.HitTest(Input.GetTouch(i).position))
				{
					if (Input.GetTouch(i).phase == TouchPhase.Began)
					{
						Focus = transform.name;
						StartPos = Input.GetTouch(i).position;
						CurrentPos = StartPos;
					}
					else if (Input.GetTouch(i).phase == TouchPhase.Moved)
					{
						Dragging = true;
						// A Moved event with no change in position is ignored, so CurrentPos only
						// changes when the finger actually moves.
						if (Input.GetTouch(i).position != CurrentPos)
						{
							// The part of the swipe made since the last event.
							float step = (CurrentPos.x - Input.GetTouch(i).position.x) / Screen.width;
							CurrentPos = Input.GetTouch(i).position;
							MoveDistance = (StartPos.x - CurrentPos.x) / Screen.width;
							foreach (Transform tile in transform)
							{
								foreach (Transform element in tile.transform)
								{
									if (element.name == "BlackBackground" || element.name == "WhiteBackground")
									{
										Rect inset = element.guiTexture.pixelInset;
										// Each Moved event adds width * step / OffsetDivision, so
										// at 1080 px a whole 0.2 swipe adds 2 px.
										inset.x = element.guiTexture.pixelInset.x + Screen.width * step / OffsetDivision;
										element.guiTexture.pixelInset = inset;
									}
									else if (element.name == "LevelText" || element.name == "Time")
									{
										Vector2 offset = element.guiText.pixelOffset;
										offset.x = element.guiText.pixelOffset.x + Screen.width * step / OffsetDivision;
										element.guiText.pixelOffset = offset;
									}
								}
							}
						}
					}
					else if (Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						Dragging = false;
						// Swipes over a locked tile end without the extra shift and without
						// resetting MoveDistance or Focus.
						if (transform.parent.Find("LevelText").guiText.text != "Locked")
						{
							// A net swipe of more than half the screen is needed here: moving from
							// x 900 to x 300 on a 1080-wide screen gives 0.56.
							if (MoveDistance > 0.5f)
							{
								foreach (Transform tile in transform)
								{
									foreach (Transform element in tile.transform)
									{
										if (element.name == "BlackBackground" || element.name == "WhiteBackground")
										{
											Rect inset = element.guiTexture.pixelInset;
											inset.x = element.guiTexture.pixelInset.x + Screen.width * 1 / OffsetDivision;
											element.guiTexture.pixelInset = inset;
										}
										else if (element.name == "LevelText" || element.name == "Time")
										{
											Vector2 offset = element.guiText.pixelOffset;
											offset.x = element.guiText.pixelOffset.x + Screen.width * 1 / OffsetDivision;
											element.guiText.pixelOffset = offset;
										}
									}
								}
							}
							else if (MoveDistance < -0.5f)
							{
								foreach (Transform tile in transform)
								{
									foreach (Transform element in tile.transform)
									{
										if (element.name == "BlackBackground" || element.name == "WhiteBackground")
										{
											Rect inset = element.guiTexture.pixelInset;
											inset.x = element.guiTexture.pixelInset.x + Screen.width * -1 / OffsetDivision;
											element.guiTexture.pixelInset = inset;
										}
										else if (element.name == "LevelText" || element.name == "Time")
										{
											Vector2 offset = element.guiText.pixelOffset;
											offset.x = element.guiText.pixelOffset.x + Screen.width * -1 / OffsetDivision;
											element.guiText.pixelOffset = offset;
										}
									}
								}
							}
							MoveDistance = 0;
							MouseDown = false;
							Focus = string.Empty;
						}
					}
				}
			}
		}
	}
}
