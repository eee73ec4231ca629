/*
 * Makes a GUIText on this object pulse by stepping its alpha up or down on a fixed timer.
 * FadingOut picks the direction and is flipped at the bounds, and IntervalTimer holds the time of
 * the last step.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class TextPulse : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Starts at 0, so the first step comes once Time.time reaches 0.05.
    /// </summary>
    public float IntervalTimer;
    private float Interval;
    public bool FadingOut;
    public TextPulse()
    {
        this.Interval = 0.05f;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        // Alpha steps by 0.1 every 0.05 s.
        if (!(UnityEngine.Time.time < IntervalTimer + Interval)) {
            if (FadingOut) {
                // Color is a struct, so it is copied, edited and assigned back.
                UnityEngine.Color fadedColor = this.transform.guiText.color;
                fadedColor.a = this.transform.guiText.color.a - 0.1f;
                this.transform.guiText.color = fadedColor;
            }
            else
            {
                if (!FadingOut) {
                    UnityEngine.Color raisedColor = this.transform.guiText.color;
                    raisedColor.a = this.transform.guiText.color.a + 0.1f;
                    this.transform.guiText.color = raisedColor;
                }
            }
            // At or below 0.4 alpha starts rising, and at or above 1 it starts falling. That is
            // about six steps, roughly 0.3 s, each way.
            if (!(this.transform.guiText.color.a > 0.4f)) {
                this.FadingOut = false;
            }
            else {
                if (!(this.transform.guiText.color.a < 1.0f)) {
                    this.FadingOut = true;
                }
            }
            // The next step is timed from this frame, so a slow frame delays later steps and they
            // never catch up.
            this.IntervalTimer = UnityEngine.Time.time;
        }
    }
    public virtual void Main()
    {
    }
}
