/*
 * Handles taps and clicks on one main-menu GUIText. Each press picks a target by the object's
 * name, and a fade-out then loads a scene, opens a URL or quits.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu_TouchController : MonoBehaviour
{
    public GameObject Overlay;
    public bool FadeOut;
    public string LevelToLoad;
    public string UrlToLoad;

    public virtual void Awake()
    {
        Overlay = GameObject.Find("Overlay");
    }

    public virtual void Update()
    {
        if (FadeOut)
        {
            // Once the overlay is opaque, the stored action runs once and FadeOut is cleared.
            // Until then the alpha rises by 0.025 a frame, so a fade from 0 takes about 40 frames.
            if (Overlay.guiTexture.color.a >= 1.0f)
            {
                // A level takes precedence over a URL. When neither is set, the application quits.
                if (LevelToLoad != string.Empty)
                    Application.LoadLevel(LevelToLoad);
                else if (UrlToLoad != string.Empty)
                    Application.OpenURL(UrlToLoad);
                else
                    Application.Quit();

                FadeOut = false;
            }
            else
            {
                Color overlayColor = Overlay.guiTexture.color;
                overlayColor.a = Overlay.guiTexture.color.a + 0.025f;
                Overlay.guiTexture.color = overlayColor;
            }
        }
        if (Input.touches.Length > 0)
        {
            int i = 0;
            while (i < Input.touchCount)
            {
                // A touch counts only on the frame it begins over this text, so holding or
                // dragging a finger doesn't trigger it again.
                if (guiText.HitTest(Input.GetTouch(i).position))
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                        MainMenuTouch();
                i++;
            }
        }
    	
	    // Escape quits at once, with no fade.
	    if(Input.GetKeyDown(KeyCode.Escape))
		    Application.Quit();

        // Mouse input fires on release over the text.
        if (Input.GetMouseButtonUp(0) && guiText.HitTest(Input.mousePosition))
            MainMenuTouch();
    }

    public virtual void MainMenuTouch()
    {
        if (!audio.isPlaying)
            audio.Play();

        // The action is chosen by this GameObject's name. "BuyInfo" opens its page at once,
        // without a fade.
        if (name == "PlayGame")
        {
            LevelToLoad = "LevelSelect";
            FadeOut = true;
        }

        else if (name == "Options")
        {
            LevelToLoad = "Options";
            FadeOut = true;
        }

        else if (name == "Quit")
            FadeOut = true;

        else if (name == "BuyInfo")
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }
}
