/*
 * Shows the elapsed run time and colours it by medal rank. The value is also published as the
 * static GameTime and its one-decimal string GameSeconds, which GUI_RSG reads to drive the
 * countdown. The time counts from GamePlayManager.ResetTime and starts PreCountdownTime (1 s)
 * below zero, so the countdown runs through the negative values. Nothing updates while the
 * "Overlay" texture is visible or time is scaled.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Timer : MonoBehaviour
{
    [NonSerialized]
    public static float GameTime;

    [NonSerialized]
    public static string GameSeconds;

    private object GameSecondsNoMinus;

    public Color GoldColor;

    public Color SilverColor;

    public Color BronzeColor;

    public int GoldGoalTime;

    public int SilverGoalTime;

    public bool FirstCountdownFired;

    public bool CountdownEnabled;

    [NonSerialized]
    public static float PreCountdownTime;

    public GameObject Overlay;

    public virtual void Awake()
    {
        Overlay = GameObject.Find("Overlay");
        if (PlayerPrefs.GetString("Options_CountdownEnabled") == "True")
            CountdownEnabled = true;
        else if (PlayerPrefs.GetString("Options_CountdownEnabled") == "False")
            CountdownEnabled = false;
    }

    public virtual void Start()
    {
        guiText.enabled = false;
        // Goal times are stored per level under keys built from the scene name, and are truncated
        // to whole seconds.
        GoldGoalTime = (int) PlayerPrefs.GetFloat(Application.loadedLevelName + "_GoldGoalTime");
        SilverGoalTime = (int) PlayerPrefs.GetFloat(Application.loadedLevelName + "_SilverGoalTime");
    }

    public virtual void OnGUI()
    {
        // Victory clears the text even while the overlay is showing.
        if (GamePlayManager.Victory)
            guiText.text = string.Empty;
        if (!(Overlay.guiTexture.color.a > 0) && Time.timeScale == 1)
        {
            if (!GamePlayManager.Victory && GamePlayManager.GameActive)
            {
                guiText.text = string.Empty;
                PreCountdownTime = 1;
                // One second after a reset, GameTime is 0; half a second after a reset, it is -0.5
                // and GameSeconds is "-0.5".
                GameTime = Time.time - GamePlayManager.ResetTime - PreCountdownTime;
                GameSeconds = GameTime.ToString("F1");
                if (!GamePlayManager.PlayerLocked)
                {
                    if (!GamePlayManager.PlayerLocked)
                    {
                        guiText.enabled = true;
                        guiText.text = GameSeconds;
                    }
                    else
                    {
                        guiText.text = string.Empty;
                        guiText.enabled = false;
                    }

                    // Negative time keeps the player locked and the timer hidden during the
                    // countdown. After zero, a living player is unlocked.
                    if (!(GameTime >= 0))
                    {
                        GamePlayManager.PlayerLocked = true;
                        guiText.enabled = false;
                    }
                    else if (!(GameTime <= 0) && GamePlayManager.PlayerAlive)
                        GamePlayManager.PlayerLocked = false;
                    // Gold is shown below GoldGoalTime, silver below SilverGoalTime, otherwise
                    // bronze. With goals 10 and 20, a time of 15.2 shows silver.
                    if (!(GameTime >= GoldGoalTime))
                        guiText.color = GoldColor;
                    else if (!(GameTime >= SilverGoalTime))
                        guiText.color = SilverColor;
                    else
                        guiText.color = BronzeColor;
                }
            }

            if (GamePlayManager.Victory && guiText.enabled)
                guiText.enabled = false;
        }
    }

    public virtual void Main()
    {
    }
}
