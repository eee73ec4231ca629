/*
 * Makes one level tile clickable and fades out to the scene named after the tile's parent. Start
 * stretches the overlay over the whole screen. Update cancels any pending load while the tile
 * generator reports Sliding; otherwise it raises the overlay's alpha until it is opaque and then
 * loads the scene. A click needs a press and a release on this texture with the parent's name
 * still held in Focus, and it is ignored when the parent's Time label reads X.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelection_TextureTouch : MonoBehaviour
{
    public object Focus;
    public bool MouseDown;
    public bool Dragging;
    public bool FadeOut;
    public Vector3 StartPos;
    public Vector3 CurrentPos;
    public GameObject Overlay;
    public string LevelToLoad;

    public virtual void Start()
    {
        Overlay = GameObject.Find("Overlay");
        Overlay.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
    }

    public virtual void Update()
    {
        // While Sliding is true, LevelToLoad and FadeOut are reset at the start of every frame, so
        // a pending fade only continues once sliding has stopped.
        if (LevelSelection_TileGen.Sliding == false)
        {
            if (FadeOut)
            {
                if (Overlay.guiTexture.color.a >= 1)
                {
                    Application.LoadLevel(LevelToLoad);
                    FadeOut = false;
                }
                else
                {
                    Color overlayColor = Overlay.guiTexture.color;
                    overlayColor.a = Overlay.guiTexture.color.a + 0.025f;
                    Overlay.guiTexture.color = overlayColor;
                }
            }
        }
        else
        {
            LevelToLoad = string.Empty;
            FadeOut = false;
        }
        if (Input.touches.Length > 0)
        {
            if (guiTexture.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (guiTexture.HitTest(Input.GetTouch(0).position))
                    {
                        StartPos = Input.GetTouch(0).position;
                        Focus = transform.parent.transform.name;
                    }
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    CurrentPos = Input.GetTouch(0).position;
                    // A horizontal move of more than 10 pixels from StartPos, in either direction,
                    // sets Dragging. For example, StartPos.x 100 and CurrentPos.x 85 differ by 15,
                    // so Dragging is set.
                    if (StartPos.x - CurrentPos.x > 10 || StartPos.x - CurrentPos.x < -10)
                    {
                        Dragging = true;
                    }
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (guiTexture.HitTest(Input.GetTouch(0).position) && object.Equals(transform.parent.transform.name, Focus))
                    {
                        if (transform.parent.Find("Time").guiText.text != "X")
                        {
                            // The sound is skipped during a slide, but LevelToLoad and FadeOut are
                            // still set below.
                            if (LevelSelection_TileGen.Sliding == false)
                            {
                                audio.Play();
                            }
                            LevelToLoad = transform.parent.name;
                            FadeOut = true;
                        }
                    }
                    Focus = string.Empty;
                    Dragging = false;
                }
            }
        }
        if (Input.GetMouseButton(0))
        {
            // MouseDown latches, so Focus is only taken on the first frame the button is held and
            // not when the cursor later moves over the tile.
            if (MouseDown == false)
            {
                MouseDown = true;
                if (guiTexture.HitTest(Input.mousePosition))
                {
                    Focus = transform.parent.transform.name;
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (guiTexture.HitTest(Input.mousePosition) && object.Equals(transform.parent.transform.name, Focus))
            {
                if (transform.parent.Find("Time").guiText.text != "X")
                {
                    if (LevelSelection_TileGen.Sliding == false)
                    {
                        audio.Play();
                    }
                    LevelToLoad = transform.parent.name;
                    FadeOut = true;
                }
            }
            // Every mouse release clears the latch and Focus, whether or not it hit this tile.
            MouseDown = false;
            Focus = string.Empty;
        }
    }
}
