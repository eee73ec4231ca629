/*
 * Runs a scripted tutorial as a step machine keyed on the static float TC. Awake resets TC and
 * finds the GUI objects, Start sizes the texts and touch markers from the cached screen size, and
 * Update runs once per frame. Update first runs the branch for the current TC, then checks
 * victory, then the timed advances, then the velocity and collectible conditions. Most whole steps
 * act once and park on a half value. Half values wait for the clock, the player's speed or the
 * collectible count before the next whole step.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Left unset here; Update looks it up by name on any frame where it is still null.
    /// </summary>
    public GameObject Player;
    public Texture2D TouchText;
    public GameObject TouchA;
    public GameObject TouchB;
    public GameObject TutorialText;
    public Vector3 TouchAPos;
    public GameObject GUI_RSG;
    public GameObject GUI_Messages;
    public GameObject GUI_Timer;
    public GameObject TutorialLeft;
    public GameObject TutorialRight;
    public GameObject PointArrow;
    /// <summary>
    /// One timestamp shared by every timed step, so each timed step overwrites it when it parks.
    /// </summary>
    public int Timer;
    public ParticleSystem PS;
    public object Focus;
    /// <summary>
    /// Public and static, so any class can read or set the current step. Half values mark steps
    /// that are waiting to advance.
    /// </summary>
    [NonSerialized]
    public static float TC = 1;
    /// <summary>
    /// Cached once in Awake; all layout in Start and Update uses these values rather than reading
    /// Screen again.
    /// </summary>
    public float ScreenWidth;
    public float ScreenHeight;
    public GameObject GlassExplosion;

    public virtual void Awake()
    {
        // Static state survives scene loads, so a replayed tutorial must start back at step 1.
        TC = 1;
        GUI_RSG = GameObject.Find("GUI_RSG");
        GUI_Messages = GameObject.Find("GUI_Messages");
        GUI_Timer = GameObject.Find("GUI_Timer");
        TouchA = GameObject.Find("TouchA");
        TouchB = GameObject.Find("TouchB");
        TutorialLeft = GameObject.Find("TutorialLeft");
        TutorialRight = GameObject.Find("TutorialRight");
        PointArrow = GameObject.Find("PointArrow");
        TutorialText = GameObject.Find("TutorialText");
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
    }

    public virtual void Start()
    {
        // Unlocks player input as soon as the tutorial scene starts.
        GamePlayManager.PlayerLocked = false;
        // Step 10 hides this text again, so it stays hidden through the tutorial.
        GUI_RSG.guiText.enabled = false;
        // Sizes scale with screen height. At 480 px tall the tutorial text is 25 px and the side
        // texts are 96 px.
        TutorialText.guiText.fontSize = (int)(ScreenHeight / 19);
        // Centred horizontally and 50 px from the bottom on a 480 px tall screen.
        TutorialText.guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 9.6f);
        TutorialLeft.guiText.fontSize = (int)(ScreenHeight / 5);
        // 10 px in from the left edge on an 800 px wide screen, at mid height. TutorialRight
        // mirrors it from the right edge.
        TutorialLeft.guiText.pixelOffset = new Vector2(ScreenWidth / 80, ScreenHeight / 2);
        TutorialRight.guiText.fontSize = (int)(ScreenHeight / 5);
        TutorialRight.guiText.pixelOffset = new Vector2(ScreenWidth - ScreenWidth / 80, ScreenHeight / 2);
        // Rect is a struct, so the inset is copied, edited and written back. A and B both end up
        // as squares ScreenWidth/16 wide, 50 px on an 800 px screen.
        Rect inset = TouchA.guiTexture.pixelInset;
        inset.width = ScreenWidth / 16;
        TouchA.guiTexture.pixelInset = inset;
        inset = TouchA.guiTexture.pixelInset;
        inset.height = ScreenWidth / 16;
        TouchA.guiTexture.pixelInset = inset;
        inset = TouchB.guiTexture.pixelInset;
        inset.width = ScreenWidth / 16;
        TouchB.guiTexture.pixelInset = inset;
        inset = TouchB.guiTexture.pixelInset;
        inset.height = ScreenWidth / 16;
        TouchB.guiTexture.pixelInset = inset;
    }

    public virtual void Update()
    {
        if (Player == null)
        {
            Player = GameObject.Find("Player");
        }
        if (Camera.main != null)
        {
            // Player position in screen pixels; A is drawn centred on it.
            TouchAPos = Camera.main.WorldToScreenPoint(Player.transform.position);
        }
        // Values 2, 3, 3.5 and 3.75 repeat their branch every frame; this class never moves TC on
        // from them.
        if (TC == 1)
        {
            TutorialText.guiText.text = "Welcome To PilotLight!";
            // Whole-second timestamp; steps parked on a half value advance once Time.time reaches
            // Timer + 6.
            Timer = (int)Time.time;
            TC = 1.5f;
        }
        else if (TC == 2)
        {
            TutorialText.guiText.text = "Lets get moving! \n Place your finger on A, drag to B, and\nrelease.";
            TouchA.guiTexture.enabled = true;
            TouchB.guiTexture.enabled = true;
            // The rect is rebuilt from TouchAPos every frame while TC stays at 2, so A keeps
            // following the player on screen.
            TouchA.guiTexture.pixelInset = new Rect(TouchAPos.x - TouchA.guiTexture.pixelInset.width / 2, TouchAPos.y - TouchA.guiTexture.pixelInset.height / 2, TouchA.guiTexture.pixelInset.width, TouchA.guiTexture.pixelInset.height);
            // B sits up and to the right of A; at 800 x 480 that is about 35 px right and 150 px
            // up.
            TouchB.guiTexture.pixelInset = new Rect(TouchAPos.x - TouchB.guiTexture.pixelInset.width / 2 + ScreenWidth / 22.85f, TouchAPos.y - TouchB.guiTexture.pixelInset.height / 2 + ScreenHeight / 3.2f, TouchB.guiTexture.pixelInset.width, TouchB.guiTexture.pixelInset.height);
        }
        else if (TC == 3)
        {
            TutorialText.guiText.text = "Try a bigger jump.\n place your finger on A, drag to B, and\nrelease.";
            // Also repeats every frame while at 3, which keeps both markers hidden.
            TouchA.guiTexture.enabled = false;
            TouchB.guiTexture.enabled = false;
        }
        else if (TC == 3.5f)
        {
            TouchA.guiTexture.enabled = true;
            TouchB.guiTexture.enabled = true;
            TouchA.guiTexture.pixelInset = new Rect(TouchAPos.x - TouchA.guiTexture.pixelInset.width / 2, TouchAPos.y - TouchA.guiTexture.pixelInset.height / 2, TouchA.guiTexture.pixelInset.width, TouchA.guiTexture.pixelInset.height);
            // At 800 x 480, B is 20 px left of A and 250 px up.
            TouchB.guiTexture.pixelInset = new Rect(TouchAPos.x - TouchB.guiTexture.pixelInset.width / 2 - ScreenWidth / 40, TouchAPos.y - TouchB.guiTexture.pixelInset.height / 2 + ScreenHeight / 1.92f, TouchB.guiTexture.pixelInset.width, TouchB.guiTexture.pixelInset.height);
        }
        else if (TC == 3.75f)
        {
            // Hides the markers again after the 3.5 layout.
            TouchA.guiTexture.enabled = false;
            TouchB.guiTexture.enabled = false;
        }
        else if (TC == 4)
        {
            TutorialText.guiText.text = "The further away you drag your\nfinger, the further you'll fly.";
            Timer = (int)Time.time;
            TC = 4.5f;
        }
        else if (TC == 5)
        {
            TutorialLeft.guiText.enabled = true;
            TutorialText.guiText.text = "Let's go find some fuel to burn.\nPlace your finger on the\nflame, drag to B, and release.";
            // The effect is spawned at the block's position before the block itself is destroyed.
            Instantiate(GlassExplosion, GameObject.Find("LeftBlock").transform.position, Quaternion.identity);
            Destroy(GameObject.Find("LeftBlock"));
            // Only B is shown here; the player's own flame stands in for A.
            TouchB.guiTexture.enabled = true;
            // At 800 x 480, B is placed 250 px left of the player and 100 px up.
            TouchB.guiTexture.pixelInset = new Rect(TouchAPos.x - TouchB.guiTexture.pixelInset.width / 2 - ScreenWidth / 3.2f, TouchAPos.y - TouchB.guiTexture.pixelInset.height / 2 + ScreenHeight / 4.8f, TouchB.guiTexture.pixelInset.width, TouchB.guiTexture.pixelInset.height);
            // Parked on 5.5 until the velocity check near the end of Update moves it on.
            TC = 5.5f;
        }
        else if (TC == 6)
        {
            // Turns on the fuel counter's own GUI_Messages component.
            GUI_Messages.GetComponent<GUI_Messages>().enabled = true;
            TutorialText.guiText.text = "This is your Fuel Counter.\nburn all the fuel to complete the level.";
            Timer = (int)Time.time;
            TC = 6.5f;
            // Hides the B marker that step 5 placed.
            TouchB.guiTexture.enabled = false;
        }
        else if (TC == 7)
        {
        }
        else if (TC == 8)
        {
            Instantiate(GlassExplosion, GameObject.Find("FuelBlock2").transform.position, Quaternion.identity);
            Destroy(GameObject.Find("FuelBlock2"));
            // The arrow text is cleared again in step 9.
            PointArrow.GetComponent<TextMesh>().text = "<-";
            TutorialText.guiText.text = "There's some fuel, go burn it!";
            // Parked on 8.5 until CurrentCollectibles reaches 1.
            TC = 8.5f;
        }
        else if (TC == 9)
        {
            PointArrow.GetComponent<TextMesh>().text = "";
            TutorialText.guiText.text = "Only 1 more fuel left to burn.\nHead to the right.";
            TutorialRight.guiText.enabled = true;
            Instantiate(GlassExplosion, GameObject.Find("RightBlock").transform.position, Quaternion.identity);
            Destroy(GameObject.Find("RightBlock"));
            Timer = (int)Time.time;
            TC = 9.5f;
        }
        else if (TC == 10)
        {
            GUI_Timer.GetComponent<GUI_Timer>().enabled = true;
            // Anchors the text to the top of the screen, next to the timer. Step 11 moves it back
            // to the bottom.
            TutorialText.guiText.anchor = TextAnchor.UpperCenter;
            GamePlayManager.ResetTime = Time.time - 3;
            // At 480 px tall this is 480 - 48 - 10 = 422 px up, just below the top.
            TutorialText.guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight - ScreenHeight / 10 - ScreenHeight / 48);
            GUI_RSG.guiText.enabled = false;
            TutorialText.guiText.text = "This is the game timer.\nThe faster you burn all\nthe fuel, the better your medal rank.";
            Timer = (int)Time.time;
            TC = 10.5f;
        }
        else if (TC == 11)
        {
            // Restores a bottom anchor. At 480 px tall the offset is 48 + 5 = 53 px up.
            TutorialText.guiText.anchor = TextAnchor.LowerCenter;
            TutorialText.guiText.pixelOffset = new Vector2(ScreenWidth / 2, ScreenHeight / 10 + ScreenHeight / 96);
            TutorialText.guiText.text = "There's the last fuel.\nBurn it and move on to the next level.";
            Instantiate(GlassExplosion, GameObject.Find("EndBlock").transform.position, Quaternion.identity);
            Destroy(GameObject.Find("EndBlock"));
            // 11.5 has no timed or counted exit, so only the victory check below ends it.
            TC = 11.5f;
        }
        else if (TC == 12)
        {
            // Repeats every frame at 12, so the text stays hidden.
            TutorialText.guiText.enabled = false;
        }
        // Checked after the step branch, so victory overrides any step and the text hides on the
        // next frame.
        if (GamePlayManager.Victory)
        {
            // Overrides any step, including the half values that are waiting. As a result, none of
            // the checks below match after victory.
            TC = 12;
        }
        // Timer holds truncated seconds, so the wait is 5 to 6 seconds: set at 12.8 s, Timer is 12
        // and the step moves on at 18 s.
        if (Time.time >= Timer + 6)
        {
            // Only the clock-driven half values are listed here. 5.5, 8.5 and 11.5 wait on other
            // conditions.
            if (TC == 1.5f)
            {
                TC = 2;
            }
            else if (TC == 4.5f)
            {
                TC = 5;
            }
            else if (TC == 6.5f)
            {
                // 6.5 goes straight to 8; nothing here ever sets 7.
                TC = 8;
            }
            else if (TC == 9.5f)
            {
                TC = 10;
            }
            else if (TC == 10.5f)
            {
                TC = 11;
            }
        }
        // Step 5.5 ends only once the player's x velocity exceeds 2.
        if (!GamePlayManager.Victory && TC == 5.5f)
        {
            // A positive x velocity above 2 means the player is moving right.
            if (Player.rigidbody.velocity.x > 2)
            {
                // On the next frame, step 6 runs its one-time setup and parks on 6.5.
                TC = 6;
            }
        }
        // 8.5 ends when CurrentCollectibles is exactly 1.
        if (GamePlayManager.CurrentCollectibles == 1)
        {
            // Only acts while parked on 8.5; a count of 1 at any other step leaves TC alone.
            if (TC == 8.5f)
            {
                TC = 9;
            }
        }
    }
}
