/*
 * A component with empty Start and Update methods, so it has no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchController : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
