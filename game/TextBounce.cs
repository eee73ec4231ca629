/*
 * Records the time at Awake, truncated to whole seconds by the int cast; Update is empty and
 * Velocity is not assigned in this class.
 */
using System;
using UnityEngine;

[Serializable]
public class TextBounce : MonoBehaviour
{
    public int StartTime;
    public float Velocity;

    public virtual void Awake()
    {
        StartTime = (int)Time.time;
    }

    public virtual void Update()
    {
    }
}
