/*
 * Runs a five-step tutorial that explains the level's HUD texts. Update shows the text for the
 * current step of TutorialCounter. Once a second it toggles that step's HUD element on or off so
 * it blinks. A tap or click that both starts and ends on this text advances the step. Before
 * advancing, every child of the "GUI" object is re-enabled, so no element is left hidden
 * mid-blink. After the fifth tap the "Tutorial2" scene loads.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Tutorial : MonoBehaviour
{
    public int TutorialCounter;

    /// <summary>
    /// Holds the name of the object a press began on. A release only counts if Focus still matches,
    /// so a drag that starts elsewhere does not advance the tutorial.
    /// </summary>
    public object Focus;

    public GameObject GUIs;

    public GameObject GUI_Level;

    public GameObject GUI_MainMenu;

    public GameObject GUI_Messages;

    public GameObject GUI_Timer;

    /// <summary>
    /// Truncated to whole seconds, so the first toggle can come sooner than one second after Awake.
    /// </summary>
    public int StartTime;

    public GameObject CurrentObject;

    public virtual void Awake()
    {
        GUIs = GameObject.Find("GUI");
        GUI_Level = GameObject.Find("GUI_Level");
        GUI_MainMenu = GameObject.Find("GUI_MainMenu");
        GUI_Messages = GameObject.Find("GUI_Messages");
        GUI_Timer = GameObject.Find("GUI_Timer");
        StartTime = (int) Time.time;
    }

    /// <summary>
    /// Offsets the text to the screen centre in pixels.
    /// </summary>
    public virtual void Start() => guiText.pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2);

    public virtual void Update()
    {
        if (TutorialCounter == 0)
            guiText.text = "Welcome PilotLight!\nTap Here to start the tutorial.";
        else if (TutorialCounter == 1)
        {
            guiText.text = "This is your current level.\ntap here to continue.";
            // Toggles the highlighted element at most once a second, then restarts the interval
            // from the current whole second.
            if (!(Time.time < StartTime + 1))
            {
                if (GUI_Level.guiText.enabled)
                    GUI_Level.guiText.enabled = false;
                else
                    GUI_Level.guiText.enabled = true;
                StartTime = (int) Time.time;
            }
        }
        else if (TutorialCounter == 2)
        {
            guiText.text =
                "This is the game timer. the color corresponds\nto your current medal rank (gold, silver, or bronze).\nYou can tap the timer at anytime to\nreset the level.\nTap here to continue.";
            if (!(Time.time < StartTime + 1))
            {
                if (GUI_Timer.guiText.enabled)
                    GUI_Timer.guiText.enabled = false;
                else
                    GUI_Timer.guiText.enabled = true;
                StartTime = (int) Time.time;
            }
        }
        else if (TutorialCounter == 3)
        {
            guiText.text =
                "This is the jar counter.\n burn all the jars, and make it to the \n end goal to advance to the next level.\nTap here to continue.";
            if (!(Time.time < StartTime + 1))
            {
                if (GUI_Messages.guiText.enabled)
                    GUI_Messages.guiText.enabled = false;
                else
                    GUI_Messages.guiText.enabled = true;
                StartTime = (int) Time.time;
            }
        }
        else if (TutorialCounter == 4)
        {
            guiText.text = "Tap the main menu button to return to the main menu.\n tap here to continue.";
            if (!(Time.time < StartTime + 1))
            {
                if (GUI_MainMenu.guiText.enabled)
                    GUI_MainMenu.guiText.enabled = false;
                else
                    GUI_MainMenu.guiText.enabled = true;
                StartTime = (int) Time.time;
            }
        }

        // Touch input. A touch counts only while PlayerControls.Aiming is false and it lands on
        // this text. Began records the focus, and Ended on the text advances the step if the focus
        // matches.
        if (Input.touches.Length > 0)
        {
            var i = 0;
            while (i < Input.touchCount)
            {
                if (guiText.HitTest((Vector3) Input.GetTouch(i).position) && !PlayerControls.Aiming)
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                        Focus = name;
                    else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        // Requires the object to be named "Tutorial" and the press to have started
                        // on it.
                        if (name == "Tutorial" &&
                            RuntimeServices.EqualityOperator(Focus, "Tutorial"))
                        {
                            // Re-enables the GUIText on every child of the "GUI" object, so an
                            // element caught in its hidden blink phase is shown again.
                            var enumerator2 = UnityRuntimeServices.GetEnumerator(GUIs.transform);
                            while (enumerator2.MoveNext())
                            {
                                object item = enumerator2.Current;
                                if (!(item is Transform))
                                    item = RuntimeServices.Coerce(item, typeof(Transform));
                                var child = (Transform) item;
                                child.gameObject.guiText.enabled = true;
                                UnityRuntimeServices.Update(enumerator2, child);
                            }

                            TutorialCounter++;
                            // The fifth advance leaves the last step (4) and loads the follow-on
                            // tutorial scene.
                            if (TutorialCounter == 5)
                                Application.LoadLevel("Tutorial2");
                        }

                        // The focus is cleared on any release over the text, matching or not.
                        Focus = string.Empty;
                    }

                i++;
            }
        }

        // Mouse input follows the same press-then-release rule as touch, for desktop and editor
        // play.
        if (Input.GetMouseButtonDown(0) && guiText.HitTest(Input.mousePosition))
            Focus = name;
        if (Input.GetMouseButtonUp(0) && guiText.HitTest(Input.mousePosition))
        {
            if (name == "Tutorial" &&
                RuntimeServices.EqualityOperator(Focus, "Tutorial"))
            {
                var enumerator = UnityRuntimeServices.GetEnumerator(GUIs.transform);
                while (enumerator.MoveNext())
                {
                    object item = enumerator.Current;
                    if (!(item is Transform))
                        item = RuntimeServices.Coerce(item, typeof(Transform));
                    var child = (Transform) item;
                    child.gameObject.guiText.enabled = true;
                    UnityRuntimeServices.Update(enumerator, child);
                }

                TutorialCounter++;
                if (TutorialCounter == 5)
                    Application.LoadLevel("Tutorial2");
            }

            Focus = string.Empty;
        }
    }

    public virtual void Main()
    {
    }
}
