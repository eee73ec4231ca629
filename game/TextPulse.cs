using System;
using UnityScript.Lang;

[Serializable]
public class TextPulse : UnityEngine.MonoBehaviour
{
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
        if (((bool)(!(UnityEngine.Time.time < (Convert.ToSingle(IntervalTimer + Interval)))))) {
            if (((bool)(FadingOut))) {
                float fadedAlpha = (this.transform.guiText.color.a - 0.1f);
                UnityEngine.Color currentColor = this.transform.guiText.color;
                UnityEngine.Color fadedColor = currentColor;
                fadedColor.a = System.Convert.ToSingle(fadedAlpha);
                this.transform.guiText.color = fadedColor;
            }
            else
            {
                if (!FadingOut) {
                    float raisedAlpha = (this.transform.guiText.color.a + 0.1f);
                    UnityEngine.Color baseColor = this.transform.guiText.color;
                    UnityEngine.Color raisedColor = baseColor;
                    raisedColor.a = System.Convert.ToSingle(raisedAlpha);
                    this.transform.guiText.color = raisedColor;
                }
            }
            // At or below 0.4 alpha starts rising, and at or above 1 it starts falling. That is
            // about six steps, roughly 0.3 s, each way.
            if (!(this.transform.guiText.color.a > 0.4f)) {
                this.FadingOut = (Convert.ToBoolean((Convert.ToBoolean(false))));
            }
            else {
                if ((!(this.transform.guiText.color.a < 1.0f))) {
                    this.FadingOut = (Convert.ToBoolean((Convert.ToBoolean(true))));
                }
            }
            this.IntervalTimer = (Convert.ToSingle((Convert.ToSingle(UnityEngine.Time.time))));
        }
    }
    public virtual void Main()
    {
    }
}
