/*
 * Each OnGUI call resets this text's pixel offset to half the screen width horizontally and 10
 * pixels vertically.
 */
using System;
using UnityEngine;

[Serializable]
public class StatusMessage : MonoBehaviour
{
    public virtual void OnGUI()
    {
        guiText.pixelOffset = new Vector2(Screen.width / 2, 10);
    }
}
