/*
 * Lays out horizontally paged grids of GUI squares, first for level packs and then for levels, and
 * lets one touch drag between the pages. Awake derives every size from the screen width and finds
 * GUI objects by path; Start then builds the pack grid. GeneratePacks and GenerateLevelTiles share
 * one layout of ten squares per page, five across and two down: each clones a prefab under this
 * object, names it, finds its child GUI elements through that name and places them, and the last
 * square sets TotalScreens, the page text, this object's touch area and a slide-in tween. OnGUI
 * moves this object one unit of x per screen width dragged and on release tweens it to a whole
 * page, whose callbacks keep the page text and Sliding current.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Globalization;

using Boo.Lang.Runtime;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class LevelSelection_TileGen : MonoBehaviour
{
    public GameObject PackClone;
    public GameObject Pack;
    /// <summary>
    /// Row (1 or 2) and column (1 to 5) trackers for GeneratePacks; a value past its range is
    /// rolled over at the top of the next loop pass, not where it is incremented.
    /// </summary>
    public int PackRow = 1;
    public int PackCounter = 1;
    public int PackX = 0;
    public int PackY = 0;
    public Vector2 RangePosition;
    public GameObject PackTitleGO;
    public GameObject PackRangeGO;
    [NonSerialized]
    [HideInInspector]
    public static int TotalLevels = 0;
    public GameObject TileClone;
    public GameObject Tile;
    /// <summary>
    /// Same roles as PackRow and PackCounter, for GenerateLevelTiles.
    /// </summary>
    public int TileRow = 1;
    public int TileCounter = 1;
    public float TileX = 0.0F;
    public float TileY = 0.0F;
    /// <summary>
    /// Page index of the square being placed; each page adds a full Screen.width to its x, so
    /// squares on page 1 start one screen right of page 0.
    /// </summary>
    public float ScreenOffset = 0.0F;
    public Vector2 TilePosition;
    public Color GoldColor;
    public Color SilverColor;
    public Color BronzeColor;
    public float LevelPages = 1;
    public object TimeTextDimension;
    public object LevelTextDimension;
    /// <summary>
    /// Scratch gap left of the current column: TilePaddingX per column so far less half of one,
    /// e.g. 10 px for column 1 and 90 px for column 5 at a width of 800.
    /// </summary>
    public float TilePadding = 0.0F;
    public float ScreenWidth = 0.0F;
    public float ScreenHeight = 0.0F;
    public float TotalPadding = 0.0F;
    public float TilePaddingX = 0.0F;
    public float TilePaddingY = 0.0F;
    public GameObject WhiteBackgroundGO;
    /// <summary>
    /// Side of one square in pixels, set in Awake to 0.175 of the screen width.
    /// </summary>
    public float WhiteBackgroundSize = 0.0F;
    public GameObject BlackBackgroundGO;
    public float BlackBackgroundSize = 0.0F;
    public float BlackBackgroundInset = 0.0F;
    public GameObject LevelTextGO;
    public GameObject TimeTextGO;
    public GameObject BuyGO;
    public GameObject PageText;
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public GameObject Overlay;
    /// <summary>
    /// Saved best time for this level and for the level before it; PlayerPrefs.GetFloat yields 0
    /// for a missing key, and the lock rules read 0 as no time yet.
    /// </summary>
    public float PPTime = 0.0F;
    public float PPPreviousTime = 0.0F;
    public object PPMedal;
    public bool MouseDown = false;
    public bool MouseMoved = false;
    public float StartPos = 0.0F;
    public float MStartPos = 0.0F;
    /// <summary>
    /// Pixel positions of touch 0; LastPos is reset after each handled Moved event so every step
    /// applies only the distance since the previous one.
    /// </summary>
    public Vector2 CurrentPos;
    public Vector2 LastPos;
    public float ScreenPosition = 1.0F;
    [NonSerialized]
    [HideInInspector]
    public static object Focus;
    public float MoveDistance = 0.0F;
    public float RawDistance = 0.0F;
    public float LastDistance = 0.0F;
    public float OffsetDivision = 0.0F;
    public float CurrentScreen = 0.0F;
    [NonSerialized]
    [HideInInspector]
    public static int TotalScreens = 0;
    public Vector2 SlideVelocity;
    [NonSerialized]
    [HideInInspector]
    public static bool Dragging = false;
    [NonSerialized]
    [HideInInspector]
    public static bool Sliding = false;
    public float SlideStartPos = 0.0F;
    public bool SlideCompleted = false;
    public int LevelRange_Start = 0;
    public int LevelRange_End = 0;
    public int LevelRange_StartInt = 0;
    public int LevelRange_EndInt = 0;
    public GameObject TopTitle;
    /// <summary>
    /// Flat title/range pairs: pack i reads entries 2(i-1) and 2(i-1)+1, so these four entries make
    /// two packs, "Free" with "1-10" and "Full #1" with "11-30".
    /// </summary>
    public UnityScript.Lang.Array LevelPacks = new UnityScript.Lang.Array(new object[] { "Free", "1-10", "Full #1", "11-30" });
    [NonSerialized]
    [HideInInspector]
    public static bool PackStatus = false;
    public int Count = 0;

    /// <summary>
    /// Sizes for a width of 800: TotalPadding 100, square 140, column gap 20, row padding 10, inner
    /// square 125 and inset 62.5.
    /// </summary>
    public virtual void Awake()
    {
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
        // Four gaps of W/40 between the five columns and two edge margins of W/80 use W/8 of the
        // width; the five squares share the rest.
        TotalPadding = ((ScreenWidth / 40) * 4) + ((ScreenWidth / 80) * 2);
        WhiteBackgroundSize = (ScreenWidth - TotalPadding) / 5;
        TilePaddingX = ScreenWidth / 40;
        TilePaddingY = ScreenWidth / 80;
        // The inner square is W/53.33 smaller, and both generators offset it by W/106.67, half of
        // that, so the white border is even, about 7.5 px on each side at width 800.
        BlackBackgroundSize = WhiteBackgroundSize - (ScreenWidth / 53.333332F);
        BlackBackgroundInset = BlackBackgroundSize / 2;
        // Looked up once by path; SlideUpdate and both generators write to PageText and TopTitle,
        // and OnGUI reads Overlay's colour on every call.
        PageText = GameObject.Find("GUI/Page");
        LeftArrow = GameObject.Find("GUI/LeftArrow");
        RightArrow = GameObject.Find("GUI/RightArrow");
        Overlay = GameObject.Find("Overlay");
        TopTitle = GameObject.Find("GUI/Title");
    }

    /// <summary>
    /// Awake runs before Start, so the sizes and the objects GeneratePacks writes to are ready.
    /// </summary>
    public virtual void Start()
    {
        GeneratePacks();
    }

    public virtual void OnGUI()
    {
        // Once the overlay has faded to alpha 0, eases this object to the first page over 0.33 s
        // per page (about 1 s for three), and SlideCompleted keeps this from starting again.
        if (!(Overlay.guiTexture.color.a > 0) && !SlideCompleted)
        {
            iTween.MoveTo(
                this.gameObject,
                iTween.Hash(
                    "position",
                    new Vector3(0, 0, 0),
                    "time",
                    (0.33F * TotalScreens),
                    "easetype",
                    iTween.EaseType.easeOutQuad));
            SlideCompleted = true;
        }

        // Only the first touch is read, and only while it lies inside this object's GUI texture,
        // whose extent the generators widen to cover every page.
        if (Input.touches.Length > 0)
            if (guiTexture.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Rounding means a begin during a tween records the nearest page, e.g. x -0.8
                    // becomes -1.
                    StartPos = Mathf.Round(transform.position.x);
                    Focus = transform.name;
                    LastPos = Input.GetTouch(0).position;
                }
                else
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        // Pixels become page units: at width 800 an 80 px drag shifts x by 0.1.
                        // OnGUI can run several times per frame; the later calls see CurrentPos
                        // equal to LastPos and move nothing.
                        CurrentPos = Input.GetTouch(0).position;
                        MoveDistance = CurrentPos.x - LastPos.x;
                        // The rightward and leftward branches apply the same signed shift; only a
                        // touch with no horizontal change takes the last branch.
                        if (!(CurrentPos.x <= LastPos.x))
                        {
                            Sliding = true;
                            Vector3 rightPosition = transform.position;
                            rightPosition.x = transform.position.x + (MoveDistance / ScreenWidth);
                            transform.position = rightPosition;
                            LastPos = Input.GetTouch(0).position;
                        }
                        else
                            if (!(CurrentPos.x >= LastPos.x))
                            {
                                Sliding = true;
                                Vector3 leftPosition = transform.position;
                                leftPosition.x = transform.position.x + (MoveDistance / ScreenWidth);
                                transform.position = leftPosition;
                                LastPos = Input.GetTouch(0).position;
                            }
                            else
                            {
                                MoveDistance = 0;
                                LastPos = Input.GetTouch(0).position;
                            }
                    }
                    else
                        if (Input.GetTouch(0).phase == TouchPhase.Ended)
                        {
                            // A release settles only if the touch began on "LevelScroller" and
                            // Sliding is set; each outcome is a 0.5 s tween to a whole page.
                            if (RuntimeServices.EqualityOperator(Focus, "LevelScroller") && Sliding)
                            {
                                print(0);
                                // Past the first page (x above 0): back to x = 0.
                                if (!(transform.position.x <= 0))
                                {
                                    print(1);
                                    iTween.MoveTo(
                                        transform.gameObject,
                                        iTween.Hash(
                                            "position",
                                            new Vector3(0, 0, 0),
                                            "time",
                                            0.5F,
                                            "easetype",
                                            iTween.EaseType.easeOutQuad,
                                            "onstart",
                                            "SlideStart",
                                            "onupdate",
                                            "SlideUpdate",
                                            "oncomplete",
                                            "SlideComplete"));
                                }
                                else
                                    if (!(transform.position.x >= (-TotalScreens + 1)))
                                    {
                                        // Past the last page: with three pages, anything left of
                                        // -2 eases to -2.
                                        print(2);
                                        iTween.MoveTo(
                                            transform.gameObject,
                                            iTween.Hash(
                                                "position",
                                                new Vector3(Mathf.Round(-TotalScreens + 1), 0, 0),
                                                "time",
                                                0.5F,
                                                "easetype",
                                                iTween.EaseType.easeOutQuad,
                                                "onstart",
                                                "SlideStart",
                                                "onupdate",
                                                "SlideUpdate",
                                                "oncomplete",
                                                "SlideComplete"));
                                    }
                                    else
                                    {
                                        // StartPos minus x is how far left the drag went in pages;
                                        // for StartPos 0 and x -0.3 it is 0.3, between 0.1 and 1,
                                        // so the next page at -1 is chosen.
                                        if (!(StartPos - transform.position.x <= 0.1F)
                                            && !(StartPos - transform.position.x >= 1))
                                        {
                                            print(3);
                                            iTween.MoveTo(
                                                transform.gameObject,
                                                iTween.Hash(
                                                    "position",
                                                    new Vector3(Mathf.Round(StartPos - 1), 0, 0),
                                                    "time",
                                                    0.5F,
                                                    "easetype",
                                                    iTween.EaseType.easeOutQuad,
                                                    "onstart",
                                                    "SlideStart",
                                                    "onupdate",
                                                    "SlideUpdate",
                                                    "oncomplete",
                                                    "SlideComplete"));
                                        }
                                        else
                                            if (!(StartPos - transform.position.x >= -0.1F)
                                                && !(StartPos - transform.position.x <= -1))
                                            {
                                                // The mirror case: for StartPos -1 and x -0.6 the
                                                // difference is -0.4, so the previous page at 0 is
                                                // chosen.
                                                print(4);
                                                iTween.MoveTo(
                                                    transform.gameObject,
                                                    iTween.Hash(
                                                        "position",
                                                        new Vector3(Mathf.Round(StartPos + 1), 0, 0),
                                                        "time",
                                                        0.5F,
                                                        "easetype",
                                                        iTween.EaseType.easeOutQuad,
                                                        "onstart",
                                                        "SlideStart",
                                                        "onupdate",
                                                        "SlideUpdate",
                                                        "oncomplete",
                                                        "SlideComplete"));
                                            }
                                            else
                                            {
                                                // A drag under 0.1 screens, or of one screen or
                                                // more, eases back to the page it started on.
                                                print(5);
                                                iTween.MoveTo(
                                                    transform.gameObject,
                                                    iTween.Hash(
                                                        "position",
                                                        new Vector3(Mathf.Round(StartPos), 0, 0),
                                                        "time",
                                                        0.5F,
                                                        "easetype",
                                                        iTween.EaseType.easeOutQuad,
                                                        "onstart",
                                                        "SlideStart",
                                                        "onupdate",
                                                        "SlideUpdate",
                                                        "oncomplete",
                                                        "SlideComplete"));
                                            }
                                    }
                            }

                            // Emptying Focus means a later release only snaps after a new Began on
                            // this object.
                            MoveDistance = 0;
                            Focus = String.Empty;
                        }
            }
    }

    public virtual void SlideStart()
    {
        SlideStartPos = transform.position.x;
    }

    /// <summary>
    /// Page text is round(1 - x): x 0 shows 1, x -1 shows 2, and x -0.4 rounds to 1.
    /// </summary>
    public virtual void SlideUpdate()
    {
        PageText.guiText.text = Mathf.Round((transform.position.x - 1) * -1) + " / " + TotalScreens;
        // During an overshoot the rounding can leave the range, e.g. x 0.7 gives 0, so 0 is shown
        // as 1 and TotalScreens + 1 as TotalScreens.
        if (PageText.guiText.text == "0 / " + TotalScreens)
            PageText.guiText.text = "1 / " + TotalScreens;
        else
            if (PageText.guiText.text == (TotalScreens + 1) + " / " + TotalScreens)
                PageText.guiText.text = TotalScreens + " / " + TotalScreens;
    }

    /// <summary>
    /// iTween oncomplete callback; clearing Sliding here means a new drag step is needed before the
    /// next release snaps again.
    /// </summary>
    public virtual void SlideComplete()
    {
        Sliding = false;
    }

    /// <summary>
    /// Builds one square per level from LevelRange_Start to LevelRange_End inclusive; the bounds
    /// arrive as objects, are unboxed to int and shadow the fields of the same name. If the start
    /// is above the end no square is made, and the page count, page text and touch area keep their
    /// old values.
    /// </summary>
    public virtual void GenerateLevelTiles(object LevelRange_Start, object LevelRange_End)
    {
        TopTitle.guiText.text = "select a level";
        PackStatus = false;
        TileRow = 1;
        TileCounter = 1;
        ScreenOffset = 0;
        LevelRange_StartInt = RuntimeServices.UnboxInt32(LevelRange_Start);
        LevelRange_EndInt = RuntimeServices.UnboxInt32(LevelRange_End);
        // Counters roll over before placing: the 6th level of the range starts row 2 and the 11th
        // starts row 1 of page 1, so each page holds ten.
        for (int i = LevelRange_StartInt; i <= LevelRange_EndInt; i++)
        {
            if (TileCounter >= 6)
            {
                TileRow += 1;
                TileCounter = 1;
            }

            if (TileRow >= 3)
            {
                ScreenOffset += 1;
                TileRow = 1;
            }

            // Both branches compute the same x. At width 800, column 1 starts at 10 and column 5
            // at 650, ending at 790, a 10 px margin on each side.
            if (TileCounter == 1)
            {
                TilePadding = (TilePaddingX * TileCounter) - (TilePaddingX / 2);
                TileX = ((TileCounter - 1) * WhiteBackgroundSize) + TilePadding + (Screen.width * ScreenOffset);
            }
            else
            {
                TilePadding = (TilePaddingX * TileCounter) - (TilePaddingX / 2);
                TileX = ((TileCounter - 1) * WhiteBackgroundSize) + TilePadding + (Screen.width * ScreenOffset);
            }

            // Screen.height / 2 is integer division. GUI insets count up from the bottom, so at
            // width 800 row 1 starts 10 px above the middle and row 2's top edge is 10 px below
            // it.
            if (TileRow == 1)
                TileY = (Screen.height / 2) + ((TileRow - 1) * WhiteBackgroundSize) + TilePaddingY;
            else
                TileY = (Screen.height / 2) - ((TileRow - 1) * WhiteBackgroundSize) - TilePaddingY;
            TileClone = (GameObject)(UnityEngine.Object.Instantiate(
                Tile,
                transform.position,
                Quaternion.identity));
            // The name must be set before the Find calls below, which locate this clone's parts
            // through the path "Level_i/...".
            TileClone.name = "Level_" + i;
            TileClone.transform.parent = transform;
            WhiteBackgroundGO = GameObject.Find(
                "Level_" + i + "/WhiteBackground");
            WhiteBackgroundGO.guiTexture.pixelInset = new Rect(
                TileX,
                TileY,
                WhiteBackgroundSize,
                WhiteBackgroundSize);
            BlackBackgroundGO = GameObject.Find(
                "Level_" + i + "/BlackBackground");
            BlackBackgroundGO.guiTexture.pixelInset = new Rect(
                TileX + (ScreenWidth / 106.67F),
                TileY + (ScreenWidth / 106.67F),
                BlackBackgroundSize,
                BlackBackgroundSize);
            TimeTextGO = GameObject.Find("Level_" + i + "/Time");
            // At width 800 the font is 62 and both texts sit 70 px in from the square's left edge,
            // half its 140 px side.
            TimeTextGO.guiText.fontSize = (int)(ScreenWidth / 12.9F);
            TimeTextGO.guiText.pixelOffset = new Vector2(
                TileX + (ScreenWidth / 11.428F),
                TileY + (ScreenWidth / 11.428F));
            LevelTextGO = GameObject.Find(
                "Level_" + i + "/LevelText");
            LevelTextGO.guiText.text = "Level " + i;
            LevelTextGO.guiText.fontSize = (int)(ScreenWidth / 33.34F);
            LevelTextGO.guiText.pixelOffset = new Vector2(TileX + (ScreenWidth / 11.428F), TileY + (ScreenWidth / 32));
            PPTime = PlayerPrefs.GetFloat("Level_" + i + "_Time");
            PPPreviousTime = PlayerPrefs.GetFloat(
                "Level_" + (i - 1) + "_Time");
            PPMedal = PlayerPrefs.GetString("Level_" + i + "_Medal");
            // Lock rules: when neither this level nor the previous one has a time, a level other
            // than 1 shows a red X; a positive time is shown; no time after a previous level with
            // a time shows a white slash. The two overrides below then unlock the range's first
            // level and level 1.
            if (PPPreviousTime == 0 && PPTime == 0)
            {
                if (i != 1)
                {
                    TimeTextGO.guiText.text = "X";
                    LevelTextGO.guiText.color = Color.red;
                    TimeTextGO.guiText.color = Color.red;
                }
            }
            else
                if (!(PPTime <= 0))
                {
                    // A whole time such as 12 prints without a decimal separator and gets ".0"
                    // added, while 12.5 is shown as is; both ToString and the check use the
                    // current culture's separator.
                    if (!PPTime.ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                    {
                        TimeTextGO.guiText.text = PPTime.ToString() + ".0";
                    }
                    else
                    {
                        TimeTextGO.guiText.text = PPTime.ToString();
                    }
                }
                else
                {
                    LevelTextGO.guiText.color = Color.white;
                    TimeTextGO.guiText.color = Color.white;
                    TimeTextGO.guiText.text = "/";
                }

            if (i == LevelRange_StartInt && PPTime == 0)
            {
                TimeTextGO.guiText.text = "/";
                LevelTextGO.guiText.color = Color.white;
                TimeTextGO.guiText.color = Color.white;
            }

            if (i <= 1 && PPTime == 0)
            {
                TimeTextGO.guiText.text = "/";
                LevelTextGO.guiText.color = Color.white;
                TimeTextGO.guiText.color = Color.white;
            }

            // A saved medal of "Gold", "Silver" or "Bronze" recolours the time text last, so it
            // overrides the colours above.
            if (RuntimeServices.EqualityOperator(PPMedal, "Gold"))
                TimeTextGO.guiText.color = GoldColor;
            else
                if (RuntimeServices.EqualityOperator(PPMedal, "Silver"))
                    TimeTextGO.guiText.color = SilverColor;
                else
                    if (RuntimeServices.EqualityOperator(PPMedal, "Bronze"))
                        TimeTextGO.guiText.color = BronzeColor;
            if (RuntimeServices.EqualityOperator(i, LevelRange_End))
            {
                // The last level of the range finishes the layout: e.g. 25 levels end on page 2
                // (ScreenOffset 2), giving TotalScreens 3 and CurrentScreen -3.
                TotalScreens = (int)(ScreenOffset + 1);
                CurrentScreen = -TotalScreens;
                PageText.guiText.text = "1 / " + TotalScreens;
                iTween.FadeTo(
                    PageText,
                    iTween.Hash("time", 1, "alpha", 1, "easetype", iTween.EaseType.easeOutQuad));
                // Widens this object's touch area to every page and leaves H/6.4 free at top and
                // bottom: at height 480 it starts at 75 and is 330 tall.
                transform.guiTexture.pixelInset = new Rect(
                    0,
                    ScreenHeight / 6.4F,
                    ScreenWidth * TotalScreens,
                    ScreenHeight - (ScreenHeight / 3.2F));
                // Jumping to x = -TotalScreens and easing to 0 over 1 s slides the grid in to its
                // first page.
                Vector3 startPosition = this.transform.position;
                startPosition.x = -TotalScreens;
                transform.position = startPosition;
                iTween.MoveTo(
                    transform.gameObject,
                    iTween.Hash(
                        "position",
                        new Vector3(0, 0, 0),
                        "time",
                        1,
                        "easetype",
                        iTween.EaseType.easeOutQuad));
                iTween.FadeTo(
                    TopTitle,
                    iTween.Hash("time", 1, "alpha", 1, "easetype", iTween.EaseType.easeOutQuad));
            }

            TileCounter += 1;
        }

        OffsetDivision = Screen.width / 10;
    }

    /// <summary>
    /// Destroys every child of this transform, pack and level squares alike; Unity removes
    /// destroyed objects at the end of the frame, so they can still be found by name until then.
    /// </summary>
    public virtual void ClearTiles()
    {
        IEnumerator children = UnityRuntimeServices.GetEnumerator(
            transform);
        while (children.MoveNext())
        {
            object item = children.Current;
            Transform child = (Transform)RuntimeServices.Coerce(item, typeof(Transform));
            UnityEngine.Object.Destroy(child.gameObject);
            UnityRuntimeServices.Update(children, child);
        }
    }

    /// <summary>
    /// Builds the pack grid with the same page layout as the level grid, one square per title/range
    /// pair in LevelPacks.
    /// </summary>
    public virtual void GeneratePacks()
    {
        PackStatus = true;
        PackRow = 1;
        TopTitle.guiText.text = "select a pack";
        PackCounter = 1;
        ScreenOffset = 0;
        // Integer division: an odd entry count drops its final, unpaired title.
        Count = LevelPacks.length / 2;
        for (int i = 1; i <= Count; i++)
        {
            if (PackCounter >= 6)
            {
                PackRow += 1;
                PackCounter = 1;
            }

            if (PackRow >= 3)
            {
                ScreenOffset += 1;
                PackRow = 1;
            }

            // Column 1's padding of TilePaddingX / 2 equals the general formula at column 1, so
            // both branches match; the int cast then drops any fraction, e.g. 10.5 becomes 10.
            if (PackCounter == 1)
            {
                TilePadding = TilePaddingX / 2;
                PackX = (int)(((PackCounter - 1) * WhiteBackgroundSize) + TilePadding
                        + (Screen.width * ScreenOffset));
            }
            else
            {
                TilePadding = (TilePaddingX * PackCounter) - (TilePaddingX / 2);
                PackX = (int)(((PackCounter - 1) * WhiteBackgroundSize) + TilePadding
                        + (Screen.width * ScreenOffset));
            }

            if (PackRow == 1)
                PackY = (int)((Screen.height / 2) + ((PackRow - 1) * WhiteBackgroundSize) + TilePaddingY);
            else
                PackY = (int)((Screen.height / 2) - ((PackRow - 1) * WhiteBackgroundSize) - TilePaddingY);
            PackClone = (GameObject)(UnityEngine.Object.Instantiate(
                Pack,
                transform.position,
                Quaternion.identity));
            PackClone.name = "Pack_" + i;
            PackClone.transform.parent = transform;
            WhiteBackgroundGO = GameObject.Find(
                "Pack_" + i + "/WhiteBackground");
            WhiteBackgroundGO.guiTexture.pixelInset = new Rect(
                PackX,
                PackY,
                WhiteBackgroundSize,
                WhiteBackgroundSize);
            BlackBackgroundGO = GameObject.Find(
                "Pack_" + i + "/BlackBackground");
            BlackBackgroundGO.guiTexture.pixelInset = new Rect(
                PackX + (ScreenWidth / 106.67F),
                PackY + (ScreenWidth / 106.67F),
                BlackBackgroundSize,
                BlackBackgroundSize);
            PackTitleGO = GameObject.Find("Pack_" + i + "/TitleText");
            // Pack i's title is entry 2(i-1), so pack 2 reads "Full #1", followed by three line
            // breaks and "levels".
            PackTitleGO.guiText.text = RuntimeServices.Coerce(
                LevelPacks[(i - 1) * 2],
                typeof(string)) + "\n\n\nlevels";
            PackTitleGO.guiText.fontSize = (int)(ScreenWidth / 33.34F);
            PackTitleGO.guiText.pixelOffset = new Vector2(PackX + (ScreenWidth / 11.428F), PackY + (ScreenWidth / 9.5F));
            PackRangeGO = GameObject.Find("Pack_" + i + "/RangeText");
            PackRangeGO.guiText.color = GoldColor;
            PackRangeGO.guiText.text = (string)RuntimeServices.Coerce(
                LevelPacks[((i - 1) * 2) + 1],
                typeof(string));
            PackRangeGO.guiText.fontSize = (int)(ScreenWidth / 20);
            PackRangeGO.guiText.pixelOffset = new Vector2(PackX + (ScreenWidth / 11.428F), PackY + (ScreenWidth / 32));
            BuyGO = GameObject.Find("Pack_" + i + "/BuyText");
            BuyGO.guiText.fontSize = (int)(ScreenWidth / 35);
            BuyGO.guiText.pixelOffset = new Vector2(
                PackX + (WhiteBackgroundSize / 2),
                PackY + (WhiteBackgroundSize / 1.8F));
            // When the build holds 15 or fewer scenes, every pack after the first has its title
            // and range faded to alpha 0.1 and its buy text enabled.
            if (Application.levelCount <= 15 && i > 1)
            {
                Color rangeColor = PackRangeGO.guiText.color;
                rangeColor.a = 0.1F;
                PackRangeGO.guiText.color = rangeColor;
                Color titleColor = PackTitleGO.guiText.color;
                titleColor.a = 0.1F;
                PackTitleGO.guiText.color = titleColor;
                BuyGO.guiText.enabled = true;
            }

            // Same finishing step as the level grid, with quicker fades and a 0.5 s slide-in from
            // x = CurrentScreen, that is -TotalScreens.
            if (i == Count)
            {
                TotalScreens = (int)(ScreenOffset + 1);
                CurrentScreen = -TotalScreens;
                PageText.guiText.text = "1 / " + TotalScreens;
                iTween.FadeTo(
                    PageText,
                    iTween.Hash("time", 0.25F, "alpha", 1, "easetype", iTween.EaseType.easeOutQuad));
                transform.guiTexture.pixelInset = new Rect(
                    0,
                    ScreenHeight / 6.4F,
                    ScreenWidth * TotalScreens,
                    ScreenHeight - (ScreenHeight / 3.2F));
                Vector3 startPosition = this.transform.position;
                startPosition.x = CurrentScreen;
                transform.position = startPosition;
                iTween.MoveTo(
                    transform.gameObject,
                    iTween.Hash(
                        "position",
                        new Vector3(0, 0, 0),
                        "time",
                        0.5F,
                        "easetype",
                        iTween.EaseType.easeOutQuad));
                iTween.FadeTo(
                    TopTitle,
                    iTween.Hash("time", 0.25F, "alpha", 1, "easetype", iTween.EaseType.easeOutQuad));
            }

            PackCounter += 1;
        }

        // This runs after the loop and keeps the hit area over every page.
        transform.guiTexture.pixelInset = new Rect(
            0,
            ScreenHeight / 6.4F,
            ScreenWidth * TotalScreens,
            ScreenHeight - (ScreenHeight / 3.2F));
        OffsetDivision = Screen.width / 10;
    }

    public virtual void Main()
    {
    }
}
