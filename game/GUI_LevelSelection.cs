/*
 * Lays out the level-selection screen's text labels to fit the current resolution, and plays this
 * object's sound once the fade overlay has cleared. Awake caches the screen size and finds the
 * overlay by name. Start uses the cached size to place and size each named child, and slides the
 * title, back and page labels to the origin with iTween. Update checks the overlay's alpha every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_LevelSelection : MonoBehaviour
{
    public float ScreenHeight;
    public float ScreenWidth;
    public float Timer;
    public GameObject Overlay;
    public GameObject Back;
    public bool SoundPlayed;

    public virtual void Awake()
    {
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
        Overlay = GameObject.Find("Overlay");
        Back = GameObject.Find("Back");
    }

    public virtual void Start()
    {
        Timer = Time.time;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Title")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight);
                // Font sizes scale with screen height. At 960 pixels high the title gets 147 (960
                // / 6.5 = 147.69, truncated by the int cast), Back and the arrows get 100, and
                // Page gets 64.
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 6.5f);
                iTween.MoveTo(transform.GetChild(i).gameObject, new Vector3(0, 0, 0), 1);
            }
            if (transform.GetChild(i).name == "Back")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, 0);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 9.6f);
                iTween.MoveTo(transform.GetChild(i).gameObject, new Vector3(0, 0, 0), 1);
            }
            if (transform.GetChild(i).name == "Page")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 10.666667f);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 15);
                iTween.MoveTo(transform.GetChild(i).gameObject, new Vector3(0, 0, 0), 1);
            }
            if (transform.GetChild(i).name == "LeftArrow")
            {
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth / 53.34f, 0);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 9.6f);
            }
            if (transform.GetChild(i).name == "RightArrow")
            {
                // Both arrows sit the same distance in from opposite edges, ScreenWidth / 53.34,
                // which is about 18 pixels on a 960-wide screen.
                transform.GetChild(i).guiText.pixelOffset = new Vector2(ScreenWidth - ScreenWidth / 53.34f, 0);
                transform.GetChild(i).guiText.fontSize = (int)(ScreenHeight / 9.6f);
            }
        }
    }

    public virtual void Update()
    {
        // Alpha must reach exactly 0, and SoundPlayed then latches so the sound plays only once
        // for this instance.
        if (Overlay.guiTexture.color.a == 0 && SoundPlayed == false)
        {
            PlayAudio();
            SoundPlayed = true;
        }
    }

    public virtual void PlayAudio()
    {
        audio.Play();
    }
}
