/*
 * Builds the main menu: it lays out its GUIText children from the screen size, seeds default
 * option settings, and sets up the "Player" object's physics. Awake caches the screen size and the
 * scene objects that Start and Update need. Update waits for the "Overlay" texture to fade to
 * fully transparent, then slides this object to the origin with iTween. iTween calls SlideUpdate
 * on each step of that slide, and SlideUpdate plays the menu sound once.
 */
using UnityEngine;

[System.Serializable]
public class GUI_MainMenu : MonoBehaviour
{
    public int TitleHeight;
    public int CopperHeight;

    public GameObject PlayerClone;

    public GameObject Title;

    public GameObject Overlay;
    public bool SoundPlayed;
    public bool SlideCompleted;

    public GameObject Free;

    public float ScreenWidth;
    public float ScreenHeight;

	/// <summary>
	/// Runs before Start, so the cached screen size and the objects looked up by name are ready
	/// when the layout pass uses them.
	/// </summary>
	public  virtual void  Awake (){
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

		PlayerClone = GameObject.Find("Player");
		Title = GameObject.Find("Title");
		Overlay = GameObject.Find("Overlay");
		Free = GameObject.Find("Free");
	}

    public virtual void Update()
    {

        // An alpha of zero means the overlay has fully faded in. SlideCompleted is set in the same
        // frame, so the half-second slide starts only once even though Update keeps seeing a
        // transparent overlay.
        if (Overlay.guiTexture.color.a <= 0.0f && !SlideCompleted)
        {
            iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "SlideUpdate", "oncomplete", "SlideComplete"));
            SlideCompleted = true;
        }

    }

    public virtual void SlideUpdate()
    {
        // The sound plays when the sliding object passes x = -0.5 on its way to 0. SoundPlayed
        // keeps later tween steps from restarting it.
        if (transform.position.x > -0.5f && !SoundPlayed)
        {
            audio.Play();
            SoundPlayed = true;
        }

    }

    public virtual void Start()
    {
		// Restores normal time, so physics and the iTween slide advance at full speed.
		Time.timeScale = 1.0f;

        // PlayerPrefs.GetString returns an empty string for a missing key, so each of these three
        // options defaults to "True" only when nothing has been saved yet.
        if (PlayerPrefs.GetString("Options_TrajectoryIndicatorEnabled") == string.Empty)
            PlayerPrefs.SetString("Options_TrajectoryIndicatorEnabled", "True");

        if (PlayerPrefs.GetString("Options_CountdownEnabled") == string.Empty)
            PlayerPrefs.SetString("Options_CountdownEnabled", "True");

        if (PlayerPrefs.GetString("Options_TipsEnabled") == string.Empty)
            PlayerPrefs.SetString("Options_TipsEnabled", "True");

        // The player gets a light rigidbody with continuous collision detection. Its Z position
        // and all rotation are frozen, so it moves only in the X-Y plane.
        PlayerClone.AddComponent(typeof(Rigidbody));
        PlayerClone.rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
        PlayerClone.rigidbody.mass = 0.51f;
        PlayerClone.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        PlayerClone.rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);

        print(Free);

        // Each child is matched by name, and its font size and pixel offset are scaled from the
        // screen height so the menu fits any resolution. Children with other names are left as
        // they are.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Title")
            {
                // On a 1920x1080 screen the title's font size is 270, and its offset is (960 + 12,
                // 1080 + 33.75) = (972, 1113.75).
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2 + ScreenWidth / 160, ScreenHeight + ScreenHeight / 32);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 4);
                TitleHeight = (int)(ScreenHeight / 4);
            }
            if (transform.GetChild(i).name == "Free")
	        {
		         transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth/2, ScreenHeight - ScreenHeight/7);
		         transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight/12);
	        }

            if (transform.GetChild(i).name == "ZalleVel")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 96);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 16);
                CopperHeight = (int)(ScreenHeight / 16);
            }
            // The three buttons use a font of ScreenHeight/8 and sit ScreenHeight/8 apart around
            // the middle. At 1080 high that is font 135 at y = 675, 540 and 405.
            if (transform.GetChild(i).name == "PlayGame")
            {
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 8);
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2 + ScreenHeight / 8);
            }
            if (transform.GetChild(i).name == "Options")
            {
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 8);
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2);
            }
            if (transform.GetChild(i).name == "Quit")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2 - ScreenHeight / 8);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 8);
            }
            if (transform.GetChild(i).name == "BuyInfo")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 6);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 18);
            }

        }
    }
}
