/*
 * Shows a randomly chosen victory phrase centred near the middle of the screen, and turns the text
 * on once GamePlayManager reports a victory. It is marked ExecuteInEditMode, so Start and Update
 * also run in the editor.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class GUI_VictoryMSG : MonoBehaviour
{
    public UnityScript.Lang.Array WinningMsgs;

    public GUI_VictoryMSG() => WinningMsgs = new UnityScript.Lang.Array(new object[]
        {
            "Awww Yeahhh!",
            "Booya!",
            "Way to go!",
            "For the Horde!",
            "Winnahhhh!",
            "Good Job!",
            "My Hero"
        });

    public virtual void Start()
    {
        // Centres the text and raises it 75 pixels above the middle.
        guiText.pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 75);
        // Random.Range with integers excludes the upper bound, so the index runs 0 to length - 1
        // and any of the seven phrases can be picked.
        guiText.text = (string) RuntimeServices.Coerce(WinningMsgs[
                UnityEngine.Random.Range(0, WinningMsgs.length)],
            typeof(string));
    }

    public virtual void Update()
    {
        // The text is only switched on here; nothing in this class hides it again.
        if (GamePlayManager.Victory)
            guiText.enabled = true;
    }

    public virtual void Main()
    {
    }
}
