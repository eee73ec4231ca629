/*
 * Drives one text button on the level-selection screen and the fade-out that leaves the screen.
 * Awake finds the overlay, scroller, title and page objects by name, and Start then fetches the
 * tile generator from the scroller, so Start depends on Awake having run. A click needs both the
 * press and the release to land on this text. Back either slides the scroller away and rebuilds
 * the packs, or fades out to the main menu. Escape also starts the fade, and Update raises the
 * overlay's alpha until it is opaque, then loads the chosen scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelection_TextController : MonoBehaviour
{
    public GameObject Overlay;
    public GameObject LevelScroller;
    public GameObject TopTitle;
    public GameObject Page;
    public bool FadeOut;
    public LevelSelection_TileGen LSTG;
    public string LevelToLoad;
    public int LevelToLoadInt;
    /// <summary>
    /// Holds the name of the object that was pressed; a release only acts when this value equals
    /// this object's name.
    /// </summary>
    public object Focus;

    public virtual void Awake()
    {
        Overlay = GameObject.Find("Overlay");
        LevelScroller = GameObject.Find("LevelScroller");
        TopTitle = GameObject.Find("GUI/Title");
        Page = GameObject.Find("Page");
    }

    public virtual void Start()
    {
        LSTG = (LevelSelection_TileGen)LevelScroller.GetComponent(typeof(LevelSelection_TileGen));
    }

    public virtual void Update()
    {
        if (FadeOut)
        {
            // Alpha rises by 0.025 per frame, so a fade from 0 takes 40 frames. The scene loads
            // once and FadeOut is then cleared.
            if (Overlay.guiTexture.color.a >= 1)
            {
                // A non-empty LevelToLoad is used first; otherwise the scene is loaded by its
                // build index from LevelToLoadInt.
                if (LevelToLoad != string.Empty)
                {
                    Application.LoadLevel(LevelToLoad);
                }
                else
                {
                    Application.LoadLevel(LevelToLoadInt);
                }
                FadeOut = false;
            }
            else
            {
                Color overlayColor = Overlay.guiTexture.color;
                overlayColor.a = Overlay.guiTexture.color.a + 0.025f;
                Overlay.guiTexture.color = overlayColor;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LevelToLoad = "MainMenu";
            FadeOut = true;
        }
        if (Input.touches.Length > 0)
        {
            if (guiText.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Focus = name;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended && object.Equals(name, Focus))
                {
                    if (transform.name == "Back")
                    {
                        audio.Play();
                        iTween.FadeTo(TopTitle, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
                        iTween.FadeTo(Page, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
                        // With PackStatus false, the scroller moves to x = -TotalScreens over 0.5
                        // seconds, and iTween then calls Completed on this object. With PackStatus
                        // true, the click fades out to MainMenu instead.
                        if (LevelSelection_TileGen.PackStatus == false)
                        {
                            iTween.MoveTo(LevelScroller, iTween.Hash("position", new Vector3(-LevelSelection_TileGen.TotalScreens, 0, 0), "time", 0.5f, "oncomplete", "Completed", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                        }
                        else if (LevelSelection_TileGen.PackStatus == true)
                        {
                            LevelToLoad = "MainMenu";
                            FadeOut = true;
                        }
                    }
                    Focus = string.Empty;
                }
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (guiText.HitTest(Input.mousePosition))
            {
                Focus = name;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // The mouse path checks the hit, the focus and the Back name in a single condition,
            // then takes the same actions as the touch release.
            if (guiText.HitTest(Input.mousePosition) && object.Equals(name, Focus) && transform.name == "Back")
            {
                audio.Play();
                iTween.FadeTo(TopTitle, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
                iTween.FadeTo(Page, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
                if (LevelSelection_TileGen.PackStatus == false)
                {
                    iTween.MoveTo(LevelScroller, iTween.Hash("position", new Vector3(-LevelSelection_TileGen.TotalScreens, 0, 0), "time", 0.5f, "oncomplete", "Completed", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
                }
                else if (LevelSelection_TileGen.PackStatus == true)
                {
                    LevelToLoad = "MainMenu";
                    FadeOut = true;
                }
            }
        }
    }

    public virtual void Completed()
    {
        // Tiles are cleared before packs are generated, and this runs only after the scroller has
        // finished moving.
        LSTG.ClearTiles();
        LSTG.GeneratePacks();
    }
}
