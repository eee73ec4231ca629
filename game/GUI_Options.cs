/*
 * Lays out the options screen and its reset-confirmation screen from the screen size and labels
 * each toggle from its saved PlayerPrefs value. Awake finds the "GUI", "ResetGUI", "Player" and
 * "Overlay" objects by name. Start sets up the player's rigidbody and positions the named GUIText
 * children. Update waits for the overlay to become fully transparent, then slides the "GUI" object
 * to the origin once with iTween. SlideUpdate plays the screen's sound once, and SlideComplete
 * sets the slide flag.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Options : MonoBehaviour
{
    public GameObject PlayerClone;
    public Transform guiobj;
    public Transform guiresetobj;

    public int TitleHeight;

    public object TrajectoryStatus;
    public object CountdownStatus;

    /// <summary>
    /// These are ints, so ScreenHeight / 4, / 7 and / 96 below use integer division, while divisors
    /// such as 3.5f switch the result to float.
    /// </summary>
    public int ScreenWidth;
    public int ScreenHeight;

    public GameObject Overlay;
    public bool SoundPlayed;
    public bool SlideCompleted;

    public virtual void Awake()
    {
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

        // Both menu roots are cached here. Only guiobj is tweened in this file.
        guiobj = GameObject.Find("GUI").transform;
        guiresetobj = GameObject.Find("ResetGUI").transform;

        PlayerClone = GameObject.Find("Player");

        Overlay = GameObject.Find("Overlay");
    }

    public virtual void Start()
    {
        // Gives the player the same light rigidbody as the main menu: mass 0.51, continuous
        // collision detection, frozen Z position and rotation.
        PlayerClone.AddComponent(typeof(Rigidbody));
        PlayerClone.rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
        PlayerClone.rigidbody.mass = 0.51f;
        PlayerClone.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        PlayerClone.rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Title")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight);
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 4;
                TitleHeight = ScreenHeight / 4;
            }

            if (transform.GetChild(i).name == "Reset_Title")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight);
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 8;
            }

            // A label is rewritten only when the saved value is exactly "False" or "True". Any
            // other value, including a missing key, leaves the text authored in the scene.
            if (transform.GetChild(i).name == "Trajectory")
            {
                if (PlayerPrefs.GetString("Options_TrajectoryIndicatorEnabled") == "False") transform.GetChild(i).guiText.text = "Trajectory Path: Disabled";
                else if (PlayerPrefs.GetString("Options_TrajectoryIndicatorEnabled") == "True") transform.GetChild(i).guiText.text = "Trajectory Path: Enabled";
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 11;
                // At a height of 1080 the font is 1080/11 = 98 and y = 1080 - 270 - 11 = 799.
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 4 - ScreenHeight / 96);
            }

            if (transform.GetChild(i).name == "Sound")
            {
                if (PlayerPrefs.GetString("Options_SoundEnabled") == "False") transform.GetChild(i).guiText.text = "Sound: Off";
                else if (PlayerPrefs.GetString("Options_SoundEnabled") == "True") transform.GetChild(i).guiText.text = "Sound: On";
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 10;
                // With 1080/7 = 154 in integer math, the Sound row sits at y = 1080 - 270 - 154 =
                // 656.
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 4 - ScreenHeight / 7);
            }

            if (transform.GetChild(i).name == "Tips")
            {
                if (PlayerPrefs.GetString("Options_TipsEnabled") == "False") transform.GetChild(i).guiText.text = "Loading Tips: Disabled";
                else if (PlayerPrefs.GetString("Options_TipsEnabled") == "True") transform.GetChild(i).guiText.text = "Loading Tips: Enabled";
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 10;
                // Dividing by 3.5f gives 308.57 at a height of 1080, so this row lands at y =
                // 501.43.
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 4 - ScreenHeight / 3.5f);
            }

            if (transform.GetChild(i).name == "Reset")
            {
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 10;
                // Reset and Reset_It share one position, at 1080 - 270 - 480 = 330 for a height of
                // 1080, so they fill the same slot on their two screens.
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 4 - ScreenHeight / 2.25f);
            }

            if (transform.GetChild(i).name == "Reset_It")
            {
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 10;
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 4 - ScreenHeight / 2.25f);
            }

            // Both back buttons sit just above the bottom edge, at ScreenHeight/96, which is 11
            // pixels at a height of 1080.
            if (transform.GetChild(i).name == "Back" || transform.GetChild(i).name == "Reset_Back")
            {
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 10;
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 96);
            }

            // Only Save's position is set, so its font size stays as authored.
            if (transform.GetChild(i).name == "Save")
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2 - ScreenHeight / 2.75f);

            if (transform.GetChild(i).name == "Desc" || transform.GetChild(i).name == "Reset_Desc")
            {
                transform.GetChild(i).guiText.fontSize = ScreenHeight / 15;
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2 + ScreenHeight / 6.4f);
                // Both description labels get the same fixed warning text, whatever was authored
                // on them.
                transform.GetChild(i).guiText.text = "This will erase all game\n progress and cannot be un-done!";
            }

        }
    }

    public virtual void Update()
    {
        if (Overlay.guiTexture.color.a <= 0.0f && !SlideCompleted)
        {
            // Moves guiobj to the origin over 0.5 seconds. SlideCompleted is set right after, so
            // the tween is started only once.
            iTween.MoveTo(guiobj.gameObject, iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f), "time", 0.5f, "onupdate", "SlideUpdate", "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "SlideComplete"));
            SlideCompleted = true;
        }
    }

    public virtual void SlideUpdate()
    {
        // Checks this component's own transform against x = -0.5 and plays the sound at most once.
        if (transform.position.x > -0.5f && !SoundPlayed)
        {
            audio.Play();
            SoundPlayed = true;
        }
    }

    public virtual void SlideComplete()
    {
        // Sets the slide flag again, so a completed slide can't be started a second time.
        SlideCompleted = true;
    }
}
