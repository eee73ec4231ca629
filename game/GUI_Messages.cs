/*
 * Drives a GUIText that shows either the death message or the collectible counter. The text is
 * chosen in OnGUI from static flags on GamePlayManager.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Messages : MonoBehaviour
{
    public object nextUsage;

    public bool MessageFirstRun;

    public bool ColourSet;

    [NonSerialized]
    public static bool Reset;

    public bool FirstDeath;

    [NonSerialized]
    public static object DeathMessage;

    public virtual void OnGUI()
    {
        // Once the player is unlocked again, the death message is dropped and the counter shows
        // instead.
        if (!GamePlayManager.PlayerLocked)
            GamePlayManager.ShowDeathMsg = false;
        if (GamePlayManager.GameActive)
            if (GamePlayManager.ShowDeathMsg)
                ShowDeathMsg();
            else if (GamePlayManager.Victory)
                guiText.enabled = false;
            else
            {
                // While collectibles remain, the counter is shown in red as "current / total";
                // when all are collected it is hidden. RuntimeServices.op_Addition joins the
                // numbers and the separator into one string.
                if (GamePlayManager.CurrentCollectibles != GamePlayManager.TotalCollectibles)
                {
                    guiText.enabled = true;
                    guiText.text = RuntimeServices.op_Addition(
                        RuntimeServices.op_Addition(GamePlayManager.CurrentCollectibles, " / ")
                        , GamePlayManager.TotalCollectibles);
                    guiText.color = Color.red;
                }
                else if (GamePlayManager.CurrentCollectibles == GamePlayManager.TotalCollectibles)
                    guiText.enabled = false;
                // The text is refreshed in every non-victory case, including while the counter is
                // hidden.
                guiText.text = RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(GamePlayManager.CurrentCollectibles, " / "),
                    GamePlayManager.TotalCollectibles);
            }
    }

    public virtual void ShowDeathMsg()
    {
        guiText.color = Color.white;
        // The later assignment replaces this, so the message the player sees is "Try Again!" in
        // white.
        guiText.text = (string) RuntimeServices.Coerce(DeathMessage, typeof(string));
        guiText.color = Color.white;
        guiText.text = "Try Again!";
    }

    public virtual void Main()
    {
    }
}
