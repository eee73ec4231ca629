/*
 * At Awake, writes the scene's gold and silver goal times to PlayerPrefs, under keys prefixed by
 * the loaded level's name.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class LevelDetails : MonoBehaviour
{
	public float GoldGoalTime;

	public float SilverGoalTime;

	public virtual void Awake()
	{
		PlayerPrefs.SetFloat(Application.loadedLevelName + "_GoldGoalTime", GoldGoalTime);
		PlayerPrefs.SetFloat(Application.loadedLevelName + "_SilverGoalTime", SilverGoalTime);
	}
}
