/*
 * Shows the "Ready? / Set. / Go!" countdown before a run and plays a tone as each stage starts. It
 * reads the run time from GUI_Timer's static GameSeconds text, parsed back into a float. The stage
 * is chosen from that time compared with fractions of GUI_Timer.PreCountdownTime. The Go stage
 * unlocks the player through GamePlayManager. Once the clock passes zero, the text fades out and
 * the once-only tone flags are reset for the next countdown.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_RSG : MonoBehaviour
{
    public AudioClip ToneLow;

    public AudioClip ToneHigh;

    public bool ReadyRan;

    public bool SetRan;

    public bool GoRan;

    public Color ReadyColor;

    public Color SetColor;

    public Color GoColor;

    public float GameTime;

    public bool CountdownEnabled;

    public bool FirstCountdownFired;

    public float PreCountdownTime;

    public bool CountdownStarted;

    public GUI_RSG() => GameTime = -3;

    public virtual void Awake()
    {
        // Any stored value other than "True" or "False" leaves CountdownEnabled at its default.
        if (PlayerPrefs.GetString("Options_CountdownEnabled") == "True")
            CountdownEnabled = true;
        else if (PlayerPrefs.GetString("Options_CountdownEnabled") == "False")
            CountdownEnabled = false;
    }

    public virtual void Start()
    {
        GameTime = GUI_Timer.GameTime;
        guiText.text = string.Empty;
    }

    public virtual void OnGUI()
    {
        // Only runs at normal time scale, so the countdown freezes while the game is paused or
        // slowed.
        if (Time.timeScale == 1)
        {
            if (!GamePlayManager.PlayerAlive)
            {
                guiText.enabled = true;
                guiText.color = new Color(255, 0, 0, 1);
                guiText.text = string.Empty;
            }

            if (!GamePlayManager.Victory && GamePlayManager.GameActive)
            {
                // GameSeconds holds one decimal place, so GameTime moves in steps of 0.1.
                if (GUI_Timer.GameSeconds != null)
                    GameTime = float.Parse(GUI_Timer.GameSeconds);
                if (!(GameTime >= 0.1f))
                {
                    PreCountdownTime = GUI_Timer.PreCountdownTime;
                    // With PreCountdownTime 1, "Ready?" shows while GameTime ≤ -0.5, and "Set."
                    // shows for -0.5 < GameTime ≤ -0.25. From -0.2 to -0.1 no branch matches, so
                    // "Set." stays on screen. "Go!" shows from 0 up to 0.1.
                    if (!(GameTime > -PreCountdownTime / 2) && !(GameTime >= -PreCountdownTime / 2 / 2))
                    {
                        // Marks a countdown in progress. The Set and Go stages require it, so they
                        // cannot appear without Ready having run first.
                        CountdownStarted = true;
                        guiText.color = ReadyColor;
                        guiText.text = "Ready?";
                        // The Ran flags make each tone play once per countdown even though OnGUI
                        // runs many times.
                        if (!ReadyRan)
                        {
                            audio.clip = ToneLow;
                            audio.Play();
                            ReadyRan = true;
                        }
                    }
                    else if (!(GameTime > -PreCountdownTime / 2 / 2) && !(GameTime >= 0) && CountdownStarted)
                    {
                        guiText.color = SetColor;
                        guiText.text = "Set.";
                        if (!SetRan)
                        {
                            audio.clip = ToneLow;
                            audio.Play();
                            SetRan = true;
                        }
                    }
                    else if (!(GameTime < 0) && CountdownStarted)
                    {
                        guiText.color = GoColor;
                        guiText.text = "Go!";
                        // Releases the player when the countdown reaches zero.
                        GamePlayManager.PlayerLocked = false;
                        if (!GoRan)
                        {
                            audio.clip = ToneHigh;
                            audio.Play();
                            GoRan = true;
                        }
                    }
                }
            }

            // A death cancels the countdown in progress, so the next one must start again from
            // Ready.
            if (!GamePlayManager.PlayerAlive && CountdownStarted)
                CountdownStarted = false;
            if (!(GameTime <= 0) && GUI_Timer.GameSeconds != null)
            {
                var color = guiText.color;
                // Lowers alpha by 0.05 on each OnGUI call once the clock is positive, fading out
                // the "Go!" text.
                color.a = guiText.color.a - 0.05f;
                guiText.color = color;
            }

            // Re-arms the tones once a countdown has finished, ready for the next one after a
            // reset.
            if (!(GameTime <= 0) && CountdownStarted)
            {
                ReadyRan = false;
                SetRan = false;
                GoRan = false;
            }

            if (!(GameTime <= 0) && !GamePlayManager.PlayerAlive)
                FirstCountdownFired = true;
        }
    }

    public virtual void Main()
    {
    }
}
