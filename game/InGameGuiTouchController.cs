/*
 * Drives the in-game text buttons. Each button carries its own copy and compares its object name
 * with the looked-up buttons to pick an action. A press on the element stores its name in Focus,
 * and a release over it fires the action only if Focus still matches, for both touch and mouse.
 * Actions change GamePlayManager, FadeIn and GUI_Messages statics, or queue a level load that
 * Update performs after fading Overlay to opaque.
 */
using System;
using UnityEngine;

[Serializable()]
public class InGameGuiTouchController : MonoBehaviour
{
    public GameObject GUI_Timer;
    public GameObject GUI_Victory_Menu;
    public GameObject GUI_Victory_NextLevel;
    public GameObject GUI_Victory_Retry;
    public GameObject GUI_MainMenu;
    public GameObject Overlay;
    public GameObject GUI_Tips;

    public object Focus;
    public bool FadeOut = false;
    public string LevelToLoad;
    public int LevelToLoadInt;

    /// <summary>
    /// Stays true for every frame of a fade, until the load call is made.
    /// </summary>
    [NonSerialized()] public static bool LoadingLevel = false;

    public void Start()
    {
        // Input.GetTouch(0) is the only touch read below.
        Input.multiTouchEnabled = false;
        // Every instance finds all buttons by name, so it can compare its own name with theirs in
        // Update.
        GUI_Timer = GameObject.Find("GUI_Timer");
        GUI_Victory_Menu = GameObject.Find("GUI_V_Menu");
        GUI_Victory_NextLevel = GameObject.Find("GUI_V_NextLevel");
        GUI_Victory_Retry = GameObject.Find("GUI_V_Retry");
        GUI_MainMenu = GameObject.Find("GUI_MainMenu");
        GUI_Tips = GameObject.Find("GUI_Tips");
        Overlay = GameObject.Find("Overlay");
    }

    public void Update()
    {
        if (FadeOut)
        {
            LoadingLevel = true;

            // Alpha rises by 0.025 per frame, so a fade from 0 reaches 1 after about 40 frames,
            // and the level loads on the following frame.
            if (Overlay.guiTexture.color.a >= 1)
            {
                // A non-empty name wins; otherwise the index set by the next-level button is used.
                if (LevelToLoad != String.Empty) Application.LoadLevel(LevelToLoad);
                else Application.LoadLevel(LevelToLoadInt);

                LoadingLevel = false;
                FadeOut = false;
            }
            else
            {
                var alpha = Overlay.guiTexture.color.a + 0.025f;
                var color = Overlay.guiTexture.color;
                color.a = alpha;
                Overlay.guiTexture.color = color;
            }
        }

        // Touch Screen
			// If more then 0 touches
        if (Input.touches.Length > 0)
			// If we're touching within the bounds of this element
			if(guiText.HitTest(Input.GetTouch(0).position))
            // Determine touch stage
				if(Input.GetTouch(0).phase == TouchPhase.Began)
                // Set focus to this element
                Focus = name;
			else if(Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				// Buttons
            if (name == GUI_Timer.name && guiText.enabled && object.Equals(Focus, GUI_Timer.name) && GamePlayManager.GameActive)
            {
                // Timer button while a game runs: it kills the player and asks GUI_Messages to
                // reset.
                audio.Play();
                GamePlayManager.PlayerAlive = false;
                GUI_Messages.Reset = true;
            }
            else if (name == GUI_Victory_NextLevel.name && guiText.enabled && object.Equals(Focus, GUI_Victory_NextLevel.name))
            {
                audio.Play();
                // On the last scene in the build there is no next index, so a named scene is
                // loaded instead. With 10 scenes and scene 9 loaded, levelCount is not above 15,
                // giving FullVersion.
                if (Application.loadedLevel == Application.levelCount - 1)
                {
                    if (Application.levelCount > 15) LevelToLoad = "EndGame";
                    else LevelToLoad = "FullVersion";
                    FadeOut = true;
                }
                else
                {
                    // Otherwise scene 3 leads to index 4, which is loaded once the fade completes.
                    LevelToLoadInt = Application.loadedLevel + 1;
                    FadeOut = true;
                }
            }
            else if (name == GUI_Victory_Retry.name && guiText.enabled && object.Equals(Focus, GUI_Victory_Retry.name))
            {
                audio.Play();
                // The first level is reloaded through a fade. Other levels restart in place: time
                // slows to a tenth, the player's rigidbody is removed, and the player is marked
                // dead with victory cleared.
                if (Application.loadedLevelName == "Level_1")
                {
                    LevelToLoad = "Level_1";
                    FadeOut = true;
                    GamePlayManager.GameActive = false;
                }
                else
                {
                    Time.timeScale = 0.1f;
                    DestroyObject(GameObject.Find("Player").rigidbody);
                    GamePlayManager.PlayerAlive = false;
                    GamePlayManager.Victory = false;
                    GUI_Messages.Reset = true;
                }
            }
            else if (name == GUI_MainMenu.name && guiText.enabled && object.Equals(Focus, GUI_MainMenu.name) && Overlay.guiTexture.color.a < 1)
            {
                // The menu button is ignored once Overlay is opaque, so it cannot start a second
                // load after a fade has finished.
                audio.Play();
                GamePlayManager.GameActive = false;
                LevelToLoad = "MainMenu";
                FadeOut = true;
            }
            else if (name == GUI_Tips.name && guiText.enabled && object.Equals(Focus, GUI_Tips.name) && FadeIn.TipsToDisplay)
                if (GUI_Tips.guiText.color.a == 1)
                {
                    // Tips close only when fully shown, with text alpha exactly 1.
                    audio.Play();
                    if (FadeIn.TipsToDisplay == true) FadeIn.TipsToDisplay = false;
                }

            // Focus is cleared on every ended touch over this element, so the next action needs a
            // fresh press.
            Focus = string.Empty;
			} // Touch Screen End
        // Mouse input follows the touch logic: the press sets Focus, and the release below checks
        // it.
        if (Input.GetMouseButtonDown(0) && guiText.HitTest(Input.mousePosition))
        {
            Focus = name;
        }
        if (Input.GetMouseButtonUp(0) && guiText.HitTest(Input.mousePosition))
        {
            // Buttons
            if (name == GUI_Timer.name && guiText.enabled && object.Equals(Focus, GUI_Timer.name) && GamePlayManager.GameActive)
            {
                audio.Play();
                GamePlayManager.PlayerAlive = false;
                GUI_Messages.Reset = true;
            }
            else if (name == GUI_Victory_NextLevel.name && guiText.enabled && object.Equals(Focus, GUI_Victory_NextLevel.name))
            {
                audio.Play();
                // The same last-scene rule applies: 16 scenes with scene 15 loaded gives EndGame.
                if (Application.loadedLevel == Application.levelCount - 1)
                {
                    if (Application.levelCount > 15) LevelToLoad = "EndGame";
                    else LevelToLoad = "FullVersion";
                    FadeOut = true;
                }
                else
                {
                    LevelToLoadInt = Application.loadedLevel + 1;
                    FadeOut = true;
                }
            }
            else if (name == GUI_Victory_Retry.name && guiText.enabled && object.Equals(Focus, GUI_Victory_Retry.name))
            {
                audio.Play();
                if (Application.loadedLevelName == "Level_1")
                {
                    LevelToLoad = "Level_1";
                    FadeOut = true;
                    GamePlayManager.GameActive = false;
                }
                else
                {
                    // A timeScale below 1 with the player dead is also the condition
                    // ParticleCleanUp uses to stop its particle systems.
                    Time.timeScale = 0.1f;
                    DestroyObject(GameObject.Find("Player").rigidbody);
                    GamePlayManager.PlayerAlive = false;
                    GamePlayManager.Victory = false;
                    GUI_Messages.Reset = true;
                }
            }
            else if (name == GUI_MainMenu.name && guiText.enabled && object.Equals(Focus, GUI_MainMenu.name) && Overlay.guiTexture.color.a < 1)
            {
                audio.Play();
                GamePlayManager.GameActive = false;
                LevelToLoad = "MainMenu";
                FadeOut = true;
            }
            else if (name == GUI_Tips.name && guiText.enabled && object.Equals(Focus, GUI_Tips.name) && FadeIn.TipsToDisplay)
                if (GUI_Tips.guiText.color.a == 1)
                {
                    audio.Play();
                    FadeIn.TipsToDisplay = false;
                }

            // Cleared after any release over the element, whether or not an action fired.
            Focus = string.Empty;
        }
    }
}
