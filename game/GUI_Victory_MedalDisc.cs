/*
 * Centres this GUIText horizontally, 30 pixels below mid-screen, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable] 
public class GUI_Victory_MedalDisc : MonoBehaviour {
	
	public void Start () {
		guiText.pixelOffset = new Vector2((Screen.width/2), (Screen.height/2 - (30)));
	}
}
