/*
 * A component whose Start and Update bodies are empty, so it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerSize : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
