/*
 * On Start, shows the loaded scene's name in this object's GUIText with underscores turned into
 * spaces, so "Level_1" appears as "Level 1".
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_LevelText : MonoBehaviour
{
    public string LevelName;

    public string StringReplace;

    public virtual void Start()
    {
        LevelName = Application.loadedLevelName;
        StringReplace = LevelName.Replace("_", " ");
        transform.guiText.text = StringReplace;
    }

    public virtual void OnGUI()
    {
    }

    public virtual void Main()
    {
    }
}
