/*
 * Controls a particle sprayer according to GamePlayManager.PlayerLocked. While the player is
 * locked, timed sprayers are cleared and stopped. Once unlocked, an untimed sprayer plays
 * continuously, and a timed one toggles between playing and stopped every Interval seconds. Timed
 * is converted to a bool at runtime.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SprayerBehavior : UnityEngine.MonoBehaviour
{
    public object Timed;
    public float Interval;
    private float Timer;
    private UnityEngine.ParticleSystem PS;
    public UnityEngine.GameObject WaterSplash;
    public virtual void Awake()
    {
        this.PS = (UnityEngine.ParticleSystem)this.gameObject.GetComponent("ParticleSystem");
    }
    public virtual void Start()
    {
        this.PS.Play();
    }
    public virtual void Update()
    {
        if (GamePlayManager.PlayerLocked)
        {
            if (RuntimeServices.ToBool(this.Timed))
            {
                // Clear removes particles already emitted, so the spray vanishes at once instead
                // of fading out.
                this.PS.Clear();
                this.PS.Stop();
            }
        }
        else
        {
            if (GamePlayManager.PlayerLocked == false)
            {
                // Any stopped untimed system restarts immediately once unlocked; timed ones restart
                // at their next interval.
                if (this.PS.isPlaying == false && !RuntimeServices.ToBool(this.Timed))
                {
                    this.PS.Play();
                }
                // Timer starts at 0, so the first toggle happens once time reaches Interval. Each
                // toggle then restarts the wait from the current time.
                if (RuntimeServices.ToBool(this.Timed) && !(UnityEngine.Time.time < this.Timer + this.Interval))
                {
                    if (this.PS.isStopped && GamePlayManager.PlayerLocked== false)
                    {
                        this.PS.Play();
                    }
                    else
                    {
                        if (this.PS.isPlaying== true)
                        {
                            this.PS.Stop();
                        }
                    }
                    this.Timer = UnityEngine.Time.time;
                }
            }
        }
    }
    public virtual void Main()
    {
    }
}
