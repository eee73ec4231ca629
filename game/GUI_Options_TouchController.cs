/*
 * Each menu text item carries its own copy of this script, and the GameObject's name selects what
 * a click does. OnGUI turns a touch or mouse press and release on the item's GUIText into one
 * OptionsSelect call. OptionsSelect toggles settings stored in PlayerPrefs, slides the main and
 * reset panels with iTween, or starts a fade. While FadeOut is set, OnGUI raises the alpha of the
 * Overlay texture until it is opaque and then loads LevelToLoad, or LevelToLoadInt when the name
 * is empty.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class GUI_Options_TouchController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform guiresetobj;
    public UnityEngine.Transform guiobj;
    public UnityEngine.GameObject Overlay;
    public bool FadeOut;
    public string LevelToLoad;
    public int LevelToLoadInt;
    /// <summary>
    /// Holds this item's own name between press and release, and String.Empty otherwise; each
    /// instance keeps its own value.
    /// </summary>
    public object Focus;
    public bool AudioEnabled;
    /// <summary>
    /// Upper bound for the per-level record keys that Reset deletes.
    /// </summary>
    public float TotalLevels;
    public virtual void Awake()
    {
        this.Overlay = UnityEngine.GameObject.Find("Overlay");
    }
    public virtual void Start()
    {
        // The count is four fewer than the scenes in the build. With 14 scenes it is 10, so Reset
        // clears Level_1 through Level_10.
        this.TotalLevels = (UnityEngine.Application.levelCount - 4);
        this.guiresetobj = UnityEngine.GameObject.Find("ResetGUI").transform;
        this.guiobj = UnityEngine.GameObject.Find("GUI").transform;
    }
    public virtual void OnGUI()
    {
        if (this.FadeOut)
        {
            // Alpha rises by 0.025 on each OnGUI call, so from 0 it needs about 40 calls to reach
            // 1. Because OnGUI can run several times per frame, the fade time depends on how many
            // GUI events arrive.
            if (!(this.Overlay.guiTexture.color.a < 1))
            {
                // A non-empty scene name takes priority over the numeric index.
                if (!(this.LevelToLoad == String.Empty))
                {
                    UnityEngine.Application.LoadLevel(this.LevelToLoad);
                }
                else
                {
                    UnityEngine.Application.LoadLevel(this.LevelToLoadInt);
                }
                // Clearing the flag stops the load from being requested again on later GUI calls.
                this.FadeOut = false;
            }
            else
            {
                UnityEngine.Color overlayColor = this.Overlay.guiTexture.color;
                overlayColor.a = this.Overlay.guiTexture.color.a + 0.025f;
                this.Overlay.guiTexture.color = overlayColor;
            }
        }
        // Every item carrying this script reacts to Escape, and each one sets the same fade to the
        // main menu.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            this.LevelToLoad = "MainMenu";
            this.FadeOut = true;
        }
        // A touch that begins on the item records focus. A later touch that ends on the item with
        // focus still held triggers the action. Moved or stationary touches on the item change
        // nothing.
        if (UnityEngine.Input.touches.Length > 0)
        {
            int touchIndex = 0;
            while (touchIndex < UnityEngine.Input.touchCount)
            {
                if (this.guiText != null)
                {
                    if (this.guiText.HitTest(UnityEngine.Input.GetTouch(touchIndex).position))
                    {
                        if (UnityEngine.Input.GetTouch(touchIndex).phase == UnityEngine.TouchPhase.Began)
                        {
                            this.Focus = this.name;
                        }
                        else
                        {
                            if (object.Equals(this.name, this.Focus) && UnityEngine.Input.GetTouch(touchIndex).phase == UnityEngine.TouchPhase.Ended)
                            {
                                this.OptionsSelect();
                                this.Focus = String.Empty;
                            }
                        }
                    }
                }
                touchIndex += 1;
            }
        }
        // Holding the mouse over the item claims focus, and releasing it over the item acts. A
        // release elsewhere leaves Focus set until a later release over the item.
        if (UnityEngine.Input.GetMouseButton(0) && this.guiText != null)
        {
            if (this.guiText.HitTest(UnityEngine.Input.mousePosition))
            {
                this.Focus = this.name;
            }
        }
        if (UnityEngine.Input.GetMouseButtonUp(0) && this.guiText != null && this.guiText.HitTest(UnityEngine.Input.mousePosition) && object.Equals(this.name, this.Focus))
        {
            this.OptionsSelect();
            this.Focus = String.Empty;
        }
    }
    /// <summary>
    /// Every branch needs the item's GUIText to be enabled. A toggle decides its new state from the
    /// label text. If the label matches neither expected string, nothing is saved, but the click
    /// sound still plays.
    /// </summary>
    public virtual void OptionsSelect()
    {
        if (this.name == "Sound" && this.guiText.enabled)
        {
            if (this.guiText.text == "Sound: Off")
            {
                this.guiText.text = "Sound: On";
                UnityEngine.PlayerPrefs.SetString("Options_SoundEnabled", "True");
                // Pausing the AudioListener mutes all game audio to match the saved setting.
                UnityEngine.AudioListener.pause = false;
            }
            else
            {
                if (this.guiText.text == "Sound: On")
                {
                    this.guiText.text = "Sound: Off";
                    UnityEngine.PlayerPrefs.SetString("Options_SoundEnabled", "False");
                    UnityEngine.AudioListener.pause = true;
                }
            }
            this.PlaySound();
        }
        else
        {
            if (this.name == "Reset" && this.guiText.enabled)
            {
                this.PlaySound();
                // Slides the main panel off to x = -1 and the reset panel in to x = 0 over half a
                // second.
                iTween.MoveTo(this.guiobj.gameObject, iTween.Hash("position", new UnityEngine.Vector3((-1), 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.guiresetobj.gameObject, iTween.Hash("position", new UnityEngine.Vector3(0, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
            }
            else
            {
                if (this.name == "Back" && this.guiText.enabled)
                {
                    this.LevelToLoad = "MainMenu";
                    this.FadeOut = true;
                    this.PlaySound();
                }
                else
                {
                    if (this.name == "Trajectory" && this.guiText.enabled)
                    {
                        if (this.guiText.text == "Trajectory Path: Enabled")
                        {
                            this.guiText.text = "Trajectory Path: Disabled";
                            UnityEngine.PlayerPrefs.SetString("Options_TrajectoryIndicatorEnabled", "False");
                        }
                        else
                        {
                            if (this.guiText.text == "Trajectory Path: Disabled")
                            {
                                this.guiText.text = "Trajectory Path: Enabled";
                                UnityEngine.PlayerPrefs.SetString("Options_TrajectoryIndicatorEnabled", "True");
                            }
                        }
                        this.PlaySound();
                    }
                    else
                    {
                        if (this.name == "Tips" && this.guiText.enabled)
                        {
                            if (this.guiText.text == "Loading Tips: Enabled")
                            {
                                this.guiText.text = "Loading Tips: Disabled";
                                UnityEngine.PlayerPrefs.SetString("Options_TipsEnabled", "False");
                            }
                            else
                            {
                                if (this.guiText.text == "Loading Tips: Disabled")
                                {
                                    this.guiText.text = "Loading Tips: Enabled";
                                    UnityEngine.PlayerPrefs.SetString("Options_TipsEnabled", "True");
                                }
                            }
                            this.PlaySound();
                        }
                        else
                        {
                            if (this.name == "Reset_Back" && this.guiText.enabled)
                            {
                                this.PlaySound();
                                // Reverses the Reset slide. It also restores the confirm label,
                                // which may still read "Reset Finished" from an earlier reset.
                                iTween.MoveTo(this.guiobj.gameObject, iTween.Hash("position", new UnityEngine.Vector3(0, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
                                iTween.MoveTo(this.guiresetobj.gameObject, iTween.Hash("position", new UnityEngine.Vector3(1, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
                                if (UnityEngine.GameObject.Find("Reset_It").guiText.text != "Do it")
                                {
                                    UnityEngine.GameObject.Find("Reset_It").guiText.text = "Do it";
                                }
                            }
                            else
                            {
                                if (this.name == "Reset_It" && this.guiText.enabled)
                                {
                                    this.PlaySound();
                                    // Deletes the saved records first, then relabels and slides
                                    // both panels back over one second.
                                    this.Reset();
                                    this.guiText.text = "Reset Finished";
                                    iTween.MoveTo(this.guiobj.gameObject, new UnityEngine.Vector3(0, 0, 0), 1f);
                                    iTween.MoveTo(this.guiresetobj.gameObject, new UnityEngine.Vector3(1, 0, 0), 1f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the _Time and _Medal keys for each level from 1 to TotalLevels inclusive. If
    /// TotalLevels is zero or less, nothing is deleted.
    /// </summary>
    public virtual void Reset()
    {
        int level = 1;
        while (level <= this.TotalLevels)
        {
            UnityEngine.PlayerPrefs.DeleteKey("Level_" + level + "_Time");
            UnityEngine.PlayerPrefs.DeleteKey("Level_" + level + "_Medal");
            level += 1;
        }
    }
    /// <summary>
    /// Plays the AudioSource on this item, so each item needs one.
    /// </summary>
    public virtual void PlaySound()
    {
        this.audio.Play();
    }
    public virtual void Main()
    {
    }
}
