/*
 * Sizes and places the in-game text labels from the screen size captured in Awake, so the layout
 * scales with resolution.
 */
using System;
using UnityEngine;

[Serializable()]
public class IngameGUI : MonoBehaviour
{
    public GameObject GUI_Level;
    public GameObject GUI_MainMenu;
    public GameObject GUI_Messages;
    public GameObject GUI_RSG;
    public GameObject GUI_Timer;
    public GameObject GUI_Tips;
    public int ScreenWidth;
    public int ScreenHeight;
    public void Awake()
    {
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
        GUI_Level = GameObject.Find("GUI_Level");
        GUI_MainMenu = GameObject.Find("GUI_MainMenu");
        GUI_Messages = GameObject.Find("GUI_Messages");
        GUI_RSG = GameObject.Find("GUI_RSG");
        GUI_Timer = GameObject.Find("GUI_Timer");
    }

    public void Start()
    {
        // Integer division applies where both operands are int. With a 960-pixel-high screen,
        // fontSize is 64 and the y offset is 960 - 10 = 950, near the top edge.
        GUI_Level.guiText.pixelOffset = new Vector2(ScreenWidth / 114.28f, ScreenHeight - ScreenHeight / 96);
        GUI_Level.guiText.fontSize = ScreenHeight / 15;
        GUI_MainMenu.guiText.pixelOffset = new Vector2(ScreenWidth - 5, ScreenHeight / 96);
        GUI_MainMenu.guiText.fontSize = ScreenHeight / 15;
        GUI_Messages.guiText.pixelOffset = new Vector2(ScreenWidth / 2, 0);
        GUI_Messages.guiText.fontSize = ScreenHeight / 12;
        // GUI_RSG text is a quarter of the screen height and sits three quarters up; at 960 pixels
        // that gives size 240 and y 720.
        GUI_RSG.guiText.fontSize = ScreenHeight / 4;
        GUI_RSG.guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 2 + ScreenHeight / 4);
        GUI_Timer.guiText.fontSize = ScreenHeight / 10;
        GUI_Timer.guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight);
    }
}
