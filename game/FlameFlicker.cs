/*
 * Drives the attached light's intensity between minIntensity and maxIntensity each frame using
 * Perlin noise, sampled on a per-instance random row that Main seeds.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class FlameFlicker : UnityEngine.MonoBehaviour
{
    public int minIntensity;
    public int maxIntensity;
    private float random;
    public FlameFlicker()
    {
        this.minIntensity = 3;
        this.maxIntensity = 5;
    }
    public virtual void Update()
    {
        // Noise moves along time scaled by 5, so the flicker stays smooth; a noise value of 0.5
        // gives intensity 4 with the default range of 3 to 5.
        this.light.intensity = UnityEngine.Mathf.Lerp(this.minIntensity, this.maxIntensity, UnityEngine.Mathf.PerlinNoise(this.random, UnityEngine.Time.time * 5));
    }
    public virtual void Main()
    {
        this.random = UnityEngine.Random.Range(0f, 65535f);
    }
}
