/*
 * Runs a level's opening fade. A full-screen overlay fades out. When a tips text object exists, a
 * per-level tip first fades in and stays on screen while the shared static TipsToDisplay flag is
 * set. Awake looks up the objects and the tips option, Start sizes the overlay and picks the tip,
 * and Update steps each alpha by 0.025 per frame. Once the overlay and the tip text are both
 * clear, it hides the timer text and stamps GamePlayManager.ResetTime with the current time.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FadeIn : MonoBehaviour
{
	public GameObject GUI_Timers;

	public GameObject Overlay;

	public GameObject GUI_Tips;

	public bool TipsEnabled;

	public bool FadeFinished;

	public bool TextFadeIn;

	public bool OverlayFadedOut;

	[NonSerialized]
	public static bool TipsToDisplay;

	public object LevelName;

	public bool SoundPlayed;

	public virtual void Awake()
	{
		GUI_Timers = GameObject.Find("GUI_Timer");
		Overlay = GameObject.Find("Overlay");
		GUI_Tips = GameObject.Find("GUI_Tips");
		LevelName = Application.loadedLevelName;
		// The option is stored as the text "True" or "False"; any other value, including a missing
		// key, leaves TipsEnabled at its serialized value.
		if (PlayerPrefs.GetString("Options_TipsEnabled") == "True")
		{
			TipsEnabled = true;
		}
		else if (PlayerPrefs.GetString("Options_TipsEnabled") == "False")
		{
			TipsEnabled = false;
		}
	}

	public virtual void Start()
	{
		Overlay.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		if (GUI_Tips != null && TipsEnabled)
		{
			GUI_Tips.guiText.pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2);
			// Integer division: a 1080-pixel-high screen gives a font size of 67.
			GUI_Tips.guiText.fontSize = Screen.height / 16;
			// Only the listed levels set a tip; other levels leave the text and the flag as they
			// were.
			if (RuntimeServices.EqualityOperator(LevelName, "Level_2"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nyou can tap the game timer at\nany time to restart the level.\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_3"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\ntap your flame while in mid air\nto stop.\n\nyou should control your flame\n while in mid air for precision jumps.\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_4"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\n in the options menu You can:\n\ntoggle the trajectory path on/off\ntoggle sound on/off\ndisable these tips\nreset level times and progress.\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_5"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nwater and flames do not mix...\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_6"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nyou can aim your shot\nbefore the countdown timer\nreaches go.\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_10"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nif you like pilotlight, why not\n rate it on google play?\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_9"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nair jets can propel you\nin the right, or wrong direction...\n\ntap here to continue.";
			}
			else if (RuntimeServices.EqualityOperator(LevelName, "Level_15"))
			{
				TipsToDisplay = true;
				GUI_Tips.guiText.text = "tip:\n\nif you stay on an aluminium (white) block\n it will heat up and melt.\n\ntap here to continue.";
			}
		}
		if (GUI_Tips != null && !TipsEnabled)
		{
			TipsToDisplay = false;
		}
	}

	public virtual void Update()
	{
		if (GUI_Tips == null)
		{
			// Alpha is lowered while it is still at or above 0, so the last step can take it just
			// below zero; starting from 1, this takes about 40 frames.
			if (Overlay.guiTexture.color.a >= 0 && !FadeFinished)
			{
				Color overlayColor = Overlay.guiTexture.color;
				overlayColor.a = Overlay.guiTexture.color.a - 0.025f;
				Overlay.guiTexture.color = overlayColor;
			}
			if (Overlay.guiTexture.color.a <= 0 && !FadeFinished)
			{
				FadeFinished = true;
			}
		}
		else
		{
			if (GUI_Tips.guiText.color.a <= 1 && !TextFadeIn)
			{
				Color tipsColor = GUI_Tips.guiText.color;
				tipsColor.a = GUI_Tips.guiText.color.a + 0.025f;
				GUI_Tips.guiText.color = tipsColor;
			}
			if (GUI_Tips.guiText.color.a >= 1 && !TextFadeIn)
			{
				TextFadeIn = true;
			}
			if (TextFadeIn && TipsToDisplay)
			{
				if (GUI_Tips.guiText.color.a == 1 && !SoundPlayed)
				{
					SoundPlayed = true;
				}
			}
			// These steps are skipped while a tip is held. With tips off, the +0.025 above and the
			// -0.025 below cancel each frame, so a tip text starting at alpha 0 stays at 0.
			if (Overlay.guiTexture.color.a >= 0 && !FadeFinished && !TipsToDisplay)
			{
				Color overlayColor = Overlay.guiTexture.color;
				overlayColor.a = Overlay.guiTexture.color.a - 0.025f;
				Overlay.guiTexture.color = overlayColor;
			}
			if (GUI_Tips.guiText.color.a >= 0 && !FadeFinished && !TipsToDisplay)
			{
				Color tipsColor = GUI_Tips.guiText.color;
				tipsColor.a = GUI_Tips.guiText.color.a - 0.025f;
				GUI_Tips.guiText.color = tipsColor;
			}
			// Runs once, since FadeFinished blocks a repeat; only here is the level timer hidden
			// and its reset time taken.
			if (Overlay.guiTexture.color.a <= 0)
			{
				if (GUI_Tips.guiText.color.a <= 0 && !TipsToDisplay && !FadeFinished)
				{
					FadeFinished = true;
					GUI_Timers.guiText.text = string.Empty;
					GUI_Timers.guiText.enabled = false;
					GamePlayManager.ResetTime = Time.time;
				}
			}
		}
	}
}
