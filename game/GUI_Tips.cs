/*
 * Shows a level tip and then fades it out. Awake stores the loaded scene name, and Start uses it
 * to choose the text and records the start time in Timer. OnGUI then compares the current time
 * with Timer and watches the victory flag to lower the text's alpha.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Tips : MonoBehaviour
{
    public object LevelName;

    public float Timer;

    public virtual void Awake() => LevelName = Application.loadedLevelName;

    public virtual void Start()
    {
        // The tip fades after 7 seconds, or earlier when the victory screen shows.
        Timer = Time.time;
        // Only the listed scene names get a tip, and other levels keep the text set in the scene.
        if (RuntimeServices.EqualityOperator(LevelName, "Level_2"))
            guiText.text = "TIP: You can tap the game timer to restart\nthe level.";
        else if (RuntimeServices.EqualityOperator(LevelName, "Level_3"))
            guiText.text = "TIP: YOu can (and should) re-direct the flame\nwhile in flight.";
        else if (RuntimeServices.EqualityOperator(LevelName, "Level_4"))
            guiText.text = "TIP: You can turn off the 'Trajectory Trail'\nin the options menu.";
        else if (RuntimeServices.EqualityOperator(LevelName, "Level_5"))
            guiText.text = "TIP: Water + Flame = not good...";
        else if (RuntimeServices.EqualityOperator(LevelName, "Level_6"))
            guiText.text = "TIP: You can adjust the 'Countdown Timer'\nspeed in the options menu.";
        else if (RuntimeServices.EqualityOperator(LevelName, "Level_15"))
            guiText.text = "TIP: If you stay on aluminium (white) blocks\nthey will heat up and melt.";
    }

    public virtual void OnGUI()
    {
        // The two fades are independent, so when victory comes after the 7 seconds the alpha drops
        // by 0.1 per call.
        if (GamePlayManager.ShowVictoryScreen)
            if (guiText.color.a != 0)
            {
                var color = guiText.color;
                // A fully opaque tip takes about 20 OnGUI calls to vanish at 0.05 per call, and
                // OnGUI may run more than once a frame.
                color.a = guiText.color.a - 0.05f;
                guiText.color = color;
            }

        if (!(Time.time < Timer + 7))
            if (guiText.color.a != 0)
            {
                var color = guiText.color;
                color.a = guiText.color.a - 0.05f;
                guiText.color = color;
            }
    }

    public virtual void Main()
    {
    }
}
