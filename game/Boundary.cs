/*
 * Serializable pair of 2D corner points, min and max, both starting at zero.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class Boundary
{
    public UnityEngine.Vector2 min = UnityEngine.Vector2.zero;
    public UnityEngine.Vector2 max = UnityEngine.Vector2.zero;
}
