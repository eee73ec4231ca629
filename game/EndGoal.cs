/*
 * Sets GamePlayManager.Victory when the player enters this trigger and the current collectible
 * count equals the total.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable()]
public class EndGoal : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && GamePlayManager.CurrentCollectibles == GamePlayManager.TotalCollectibles)
			GamePlayManager.Victory = true;
	}

	[NonSerialized()] public static bool Victory = false;
}
