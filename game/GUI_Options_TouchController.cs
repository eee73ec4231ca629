using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// One instance sits on each option label. OptionsSelect picks the behaviour from the GameObject's
/// name, and each instance keeps its own Focus.
/// </summary>
[Serializable]
public class GUI_Options_TouchController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform guiresetobj;
    public UnityEngine.Transform guiobj;
    public UnityEngine.GameObject Overlay;
    public bool FadeOut;
    public string LevelToLoad;
    public int LevelToLoadInt;
    public object Focus;
    public bool AudioEnabled;
    public float TotalLevels;
    public virtual void Awake()
    {
        this.Overlay = UnityEngine.GameObject.Find((Convert.ToString("Overlay")));
    }
    public virtual void Start()
    {
        // Reset clears levels 1 to TotalLevels, so level scenes must be numbered from 1 and number
        // four fewer than the build's scenes. For example, 24 scenes in the build gives 20, so
        // Level_1 to Level_20 are cleared.
        this.TotalLevels = (UnityEngine.Application.levelCount - 4);
        // Both objects must exist in the scene. GameObject.Find returns null otherwise, and
        // reading .transform then throws.
        this.guiresetobj = ((UnityEngine.Transform)(UnityEngine.GameObject.Find((Convert.ToString("ResetGUI"))).transform));
        this.guiobj = ((UnityEngine.Transform)(UnityEngine.GameObject.Find((Convert.ToString("GUI"))).transform));
    }
    public virtual void OnGUI()
    {
        // Alpha rises 0.025 per OnGUI call, so a fade from 0 takes at least 40 calls. OnGUI runs
        // once per GUI event, which can be several times per frame.
        if (this.FadeOut)
        {
            // The load is issued only once alpha reaches 1. FadeOut is then cleared so the load is
            // not requested again.
            if (!(this.Overlay.guiTexture.color.a < 1))
            {
                // A non-empty scene name takes precedence. Otherwise the scene is loaded by build
                // index.
                if (!(this.LevelToLoad == String.Empty))
                {
                    UnityEngine.Application.LoadLevel(this.LevelToLoad);
                }
                else
                {
                    UnityEngine.Application.LoadLevel(this.LevelToLoadInt);
                }
                this.FadeOut = false;
            }
            else
            {
                float alpha = (this.Overlay.guiTexture.color.a + 0.025f);
                UnityEngine.Color color = this.Overlay.guiTexture.color;
                UnityEngine.Color newColor = color;
                newColor.a = System.Convert.ToSingle(alpha);
                this.Overlay.guiTexture.color = newColor;
            }
        }
        // Escape starts the same fade as Back, but without the click sound.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            this.LevelToLoad = Convert.ToString("MainMenu");
            this.FadeOut = true;
        }
        // A tap counts only if the touch begins and ends on this label. Focus records the name of
        // the label where the touch began.
        if ((((System.Array)(UnityEngine.Input.touches)).Length > 0))
        {
            {
                int touchIndex = 0;
                while ((touchIndex < UnityEngine.Input.touchCount))
                {
                    if (this.guiText != null)
                    {
                        if (this.guiText.HitTest(((UnityEngine.Vector3)(UnityEngine.Input.GetTouch(touchIndex).position))))
                        {
                            if (UnityEngine.Input.GetTouch(touchIndex).phase == UnityEngine.TouchPhase.Began)
                            {
                                this.Focus = this.name;
                            }
                            else
                            {
                                if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, this.Focus)) & UnityEngine.Input.GetTouch(touchIndex).phase == UnityEngine.TouchPhase.Ended))
                                {
                                    this.OptionsSelect();
                                    // Focus is cleared so a later Ended phase without a new Began
                                    // cannot select again.
                                    this.Focus = Convert.ToString(String.Empty);
                                }
                            }
                        }
                    }
                    touchIndex += 1;
                }
            }
        }
        // Holding the button over the label arms it. Releasing over the same label selects it.
        if ((UnityEngine.Input.GetMouseButton(0) && this.guiText != null))
        {
            if (this.guiText.HitTest(UnityEngine.Input.mousePosition))
            {
                this.Focus = this.name;
            }
        }
        if (UnityEngine.Input.GetMouseButtonUp(0) && this.guiText != null && this.guiText.HitTest(UnityEngine.Input.mousePosition) && ((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, this.Focus)))
        {
            this.OptionsSelect();
            this.Focus = Convert.ToString(String.Empty);
        }
    }
    /// <summary>
    /// Every branch also requires guiText.enabled, so hidden labels do nothing. Toggles flip on the
    /// exact current text: any other text only plays the click. The "True"/"False" strings are read
    /// back by PlayerControls.
    /// </summary>
    public virtual void OptionsSelect()
    {
        if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Sound"))) & this.guiText.enabled))
        {
            if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Sound: Off")))))
            {
                this.guiText.text = Convert.ToString("Sound: On");
                UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_SoundEnabled"), Convert.ToString("True"));
                // AudioListener.pause pauses or resumes all audio at once.
                UnityEngine.AudioListener.pause = (Convert.ToBoolean(false));
            }
            else
            {
                if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Sound: On")))))
                {
                    this.guiText.text = Convert.ToString("Sound: Off");
                    UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_SoundEnabled"), Convert.ToString("False"));
                    UnityEngine.AudioListener.pause = (Convert.ToBoolean(true));
                }
            }
            this.PlaySound();
        }
        else
        {
            if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Reset"))) & this.guiText.enabled))
            {
                this.PlaySound();
                // GUIText positions are in viewport units, so x = -1 slides the main panel one
                // screen width left while the reset panel moves into view.
                iTween.MoveTo(this.guiobj.gameObject, iTween.Hash(Convert.ToString("position"), new UnityEngine.Vector3((-1), 0, 0), Convert.ToString("time"), 0.5f, Convert.ToString("easetype"), iTween.EaseType.easeOutQuad));
                iTween.MoveTo(this.guiresetobj.gameObject, iTween.Hash(Convert.ToString("position"), new UnityEngine.Vector3(0, 0, 0), Convert.ToString("time"), 0.5f, Convert.ToString("easetype"), iTween.EaseType.easeOutQuad));
            }
            else
            {
                if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Back"))) & this.guiText.enabled))
                {
                    this.LevelToLoad = Convert.ToString("MainMenu");
                    this.FadeOut = true;
                    this.PlaySound();
                }
                else
                {
                    if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Trajectory"))) & this.guiText.enabled))
                    {
                        if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Trajectory Path: Enabled")))))
                        {
                            this.guiText.text = Convert.ToString("Trajectory Path: Disabled");
                            UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_TrajectoryIndicatorEnabled"), Convert.ToString("False"));
                        }
                        else
                        {
                            if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Trajectory Path: Disabled")))))
                            {
                                this.guiText.text = Convert.ToString("Trajectory Path: Enabled");
                                UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_TrajectoryIndicatorEnabled"), Convert.ToString("True"));
                            }
                        }
                        this.PlaySound();
                    }
                    else
                    {
                        if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Tips"))) & this.guiText.enabled))
                        {
                            if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Loading Tips: Enabled")))))
                            {
                                this.guiText.text = Convert.ToString("Loading Tips: Disabled");
                                UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_TipsEnabled"), Convert.ToString("False"));
                            }
                            else
                            {
                                if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.guiText.text, Convert.ToString("Loading Tips: Disabled")))))
                                {
                                    this.guiText.text = Convert.ToString("Loading Tips: Enabled");
                                    UnityEngine.PlayerPrefs.SetString(Convert.ToString("Options_TipsEnabled"), Convert.ToString("True"));
                                }
                            }
                            this.PlaySound();
                        }
                        else
                        {
                            if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Reset_Back"))) & this.guiText.enabled))
                            {
                                this.PlaySound();
                                iTween.MoveTo(this.guiobj.gameObject, iTween.Hash(Convert.ToString("position"), new UnityEngine.Vector3(0, 0, 0), Convert.ToString("time"), 0.5f, Convert.ToString("easetype"), iTween.EaseType.easeOutQuad));
                                iTween.MoveTo(this.guiresetobj.gameObject, iTween.Hash(Convert.ToString("position"), new UnityEngine.Vector3(1, 0, 0), Convert.ToString("time"), 0.5f, Convert.ToString("easetype"), iTween.EaseType.easeOutQuad));
                                // The confirm label goes back to "Do it" after an earlier reset
                                // changed it to "Reset Finished".
                                if (UnityEngine.GameObject.Find((Convert.ToString("Reset_It"))).guiText.text != Convert.ToString("Do it"))
                                {
                                    UnityEngine.GameObject.Find((Convert.ToString("Reset_It"))).guiText.text = Convert.ToString("Do it");
                                }
                            }
                            else
                            {
                                if ((((bool)UnityScript.Lang.UnityRuntimeServices.Equals(this.name, Convert.ToString("Reset_It"))) & this.guiText.enabled))
                                {
                                    this.PlaySound();
                                    this.Reset();
                                    this.guiText.text = Convert.ToString("Reset Finished");
                                    // These moves use iTween's default easing over 1 second,
                                    // unlike the 0.5 s eased moves above.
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
    /// Removes Level_N_Time and Level_N_Medal for N = 1..TotalLevels, so 20 levels means 40 keys.
    /// The Options_ settings are kept.
    /// </summary>
    public virtual void Reset()
    {
        {
            int level = 1;
            while ((level <= this.TotalLevels))
            {
                UnityEngine.PlayerPrefs.DeleteKey((Convert.ToString(Convert.ToString("Level_") + level + Convert.ToString("_Time"))));
                UnityEngine.PlayerPrefs.DeleteKey((Convert.ToString(Convert.ToString("Level_") + level + Convert.ToString("_Medal"))));
                level += 1;
            }
        }
    }
    /// <summary>
    /// Needs an AudioSource on this object.
    /// </summary>
    public virtual void PlaySound()
    {
        this.audio.Play();
    }
    public virtual void Main()
    {
    }
}
