/*
 * Fetches a version string over HTTP when the component starts and compares it with the built-in
 * one. A non-empty reply that differs shows a tap prompt naming it; any other reply shows the
 * built-in version and activates every child of the root. An empty reply then also hides the child
 * showing "Play" and the one named "Options", and a child named "BetaVersion" switches this text
 * to a finished message. Update opens one of two pages on a tap, only once Start has raised
 * NewVersion.
 */
using Boo.Lang.Runtime;

using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class BetaVersion : MonoBehaviour
{
    private string CurrentVersion;
    private object PulledText;
    /// <summary>
    /// Gates tap handling in Update; only Start sets it.
    /// </summary>
    private bool NewVersion = false;

    public BetaVersion()
    {
        CurrentVersion = "BETA_V0.0.3";
    }

    /// <summary>
    /// As a coroutine, Start is suspended at the yield until the download completes, so the reply
    /// is read only afterwards.
    /// </summary>
    public virtual IEnumerator Start()
    {
        guiText.pixelOffset = new Vector2(10, 10);
        string url = "http://dev.studio.example/pilotlight/currentversion.php";
        WWW www = new WWW(url);
        yield return www;
        PulledText = www.text;
        // A reply of "BETA_V0.0.4" passes both tests and appears in brackets; an empty reply fails
        // the second test, takes the else branch first and is handled again below.
        if (!RuntimeServices.EqualityOperator(CurrentVersion, PulledText)
            && !RuntimeServices.EqualityOperator(PulledText, string.Empty))
        {
            NewVersion = true;
            transform.guiText.text = " Tap Here for the latest beta version (" + RuntimeServices.Coerce(
                PulledText,
                typeof(string)) + ")";
        }
        else
        {
            transform.guiText.text = CurrentVersion;
            IEnumerator rootChildren = UnityRuntimeServices.GetEnumerator(
                transform.root);
            while (rootChildren.MoveNext())
            {
                object item = rootChildren.Current;
                Transform child = (Transform)RuntimeServices.Coerce(
                    item,
                    typeof(Transform));
                child.gameObject.SetActive(true);
                UnityRuntimeServices.Update(rootChildren, child);
            }
        }

        // This pass undoes part of the else branch's activation when the reply is empty.
        if (RuntimeServices.EqualityOperator(PulledText, string.Empty))
        {
            IEnumerator rootChildren = UnityRuntimeServices.GetEnumerator(
                transform.root);
            while (rootChildren.MoveNext())
            {
                object item = rootChildren.Current;
                Transform child = (Transform)RuntimeServices.Coerce(
                    item,
                    typeof(Transform));
                if (child.guiText.text == "Play")
                {
                    child.gameObject.SetActive(false);
                    UnityRuntimeServices.Update(rootChildren, child);
                }

                if (child.name == "Options")
                {
                    child.gameObject.SetActive(false);
                    UnityRuntimeServices.Update(rootChildren, child);
                }

                if (child.name == "BetaVersion")
                {
                    transform.guiText.text = "The Beta is finished, tap here for the release version";
                    NewVersion = true;
                }
            }
        }
    }

    public virtual void Update()
    {
        // Any touch over this text while PlayerControls.Aiming is false acts only in its Ended
        // phase and only on the object named "BetaVersion": an empty reply opens the first
        // address, any other the second.
        if (Input.touches.Length > 0)
            if (NewVersion)
                for (int i = 0; i < Input.touchCount; i++)
                    if (guiText.HitTest(Input.GetTouch(i).position) && !PlayerControls.Aiming)
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            continue;
                        }
                        else
                            if (Input.GetTouch(i).phase == TouchPhase.Ended && name == "BetaVersion")
                                if (RuntimeServices.EqualityOperator(PulledText, string.Empty))
                                    Application.OpenURL(
                                        "http://www.dev.studio.example/pilotlight/storelink.php");
                                else
                                    Application.OpenURL("http://www.dev.studio.example/pilotlight/index.php");
                    }
    }

    public virtual void Main()
    {
    }
}
