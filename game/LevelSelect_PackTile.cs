/*
 * Makes a level-select pack tile respond to a tap or click that starts and ends on it. If a
 * sibling BuyText is enabled, the overlay fades in by 0.025 per frame and the FullVersion scene
 * loads at alpha 1. Otherwise the page and title fade out and the root slides left. When that move
 * ends, Completed reads the sibling RangeText and has the grandparent LevelSelection_TileGen
 * rebuild tiles for that range.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LevelSelect_PackTile : MonoBehaviour
{
	/// <summary>
	/// Holds the name of the tile where the current press began; a release only counts when it
	/// matches, so a press that starts elsewhere and ends here does nothing.
	/// </summary>
	public object Focus;

	public GameObject TopTitle;

	public GameObject Overlay;

	public bool FadeOut;

	public string LevelToLoad;

	public int LevelToLoadInt;

	public GameObject Page;

	public LevelSelection_TileGen LSTG;

	public string[] Range;

	public string RangeText;

	public virtual void Awake()
	{
		TopTitle = GameObject.Find("GUI/Title");
		Page = GameObject.Find("GUI/Page");
		Overlay = GameObject.Find("Overlay");
	}

	public virtual void Start()
	{
		LSTG = (LevelSelection_TileGen)transform.parent.transform.parent.GetComponent(typeof(LevelSelection_TileGen));
	}

	public virtual void Update()
	{
		if (FadeOut)
		{
			if (Overlay.guiTexture.color.a >= 1)
			{
				// An empty LevelToLoad falls back to the build index in LevelToLoadInt.
				if (LevelToLoad != string.Empty)
				{
					Application.LoadLevel(LevelToLoad);
				}
				else
				{
					Application.LoadLevel(LevelToLoadInt);
				}
				FadeOut = false;
			}
			else
			{
				Color overlayColor = Overlay.guiTexture.color;
				overlayColor.a = Overlay.guiTexture.color.a + 0.025f;
				Overlay.guiTexture.color = overlayColor;
			}
		}
		if (Input.touches.Length > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began && guiTexture.HitTest(Input.GetTouch(0).position))
			{
				Focus = transform.name;
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended && RuntimeServices.EqualityOperator(transform.name, Focus))
			{
				if (guiTexture.HitTest(Input.GetTouch(0).position) && !LevelSelection_TileGen.Sliding)
				{
					// Scans the tile's siblings: RangeText supplies the range later used by
					// Completed, and an enabled BuyText marks the pack as needing the full
					// version.
					foreach (Transform child in transform.parent)
					{
						if (child.name == "RangeText")
						{
							RangeText = child.guiText.text;
						}
						if (child.name == "BuyText")
						{
							audio.Play();
							if (child.guiText.enabled)
							{
								LevelToLoad = "FullVersion";
								FadeOut = true;
							}
							else
							{
								iTween.FadeTo(Page, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
								iTween.FadeTo(TopTitle, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
								// Moves the root to x = -TotalScreens over 0.5 s, after which
								// iTween calls Completed on this object.
								iTween.MoveTo(transform.root.transform.gameObject, iTween.Hash("position", new Vector3(-LevelSelection_TileGen.TotalScreens, 0, 0), "time", 0.5f, "oncomplete", "Completed", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
							}
						}
					}
				}
				// Cleared on every touch end, hit or not, so the next press must begin a new
				// focus.
				Focus = string.Empty;
			}
		}
		// Mouse input repeats the touch logic above.
		if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition))
		{
			Focus = transform.name;
		}
		if (Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition) && !LevelSelection_TileGen.Sliding && RuntimeServices.EqualityOperator(Focus, transform.name))
		{
			foreach (Transform child2 in transform.parent)
			{
				if (child2.name == "RangeText")
				{
					RangeText = child2.guiText.text;
				}
				if (child2.name == "BuyText")
				{
					audio.Play();
					if (child2.guiText.enabled)
					{
						LevelToLoad = "FullVersion";
						FadeOut = true;
					}
					else
					{
						iTween.FadeTo(Page, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
						iTween.FadeTo(TopTitle, iTween.Hash("time", 0.25f, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
						iTween.MoveTo(transform.root.transform.gameObject, iTween.Hash("position", new Vector3(-LevelSelection_TileGen.TotalScreens, 0, 0), "time", 0.5f, "oncomplete", "Completed", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad));
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			Focus = string.Empty;
		}
	}

	public virtual void Completed()
	{
		// Expects text of the form "a-b": "11-20" clears the tiles and then passes 11 and 20 to
		// GenerateLevelTiles.
		Range = RangeText.Split('-');
		LSTG.ClearTiles();
		LSTG.GenerateLevelTiles(UnityBuiltins.parseInt(Range[0]), UnityBuiltins.parseInt(Range[1]));
	}
}
