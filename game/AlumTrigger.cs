using System;
using UnityEngine;

/// <summary>
/// Sits on the first child of an aluminium (white) block: staying on it heats it, and at its melting
/// point the block, its parent, melts away. GamePlayManager brings the block back, cold, on respawn.
/// </summary>
[Serializable]
public class AlumTrigger : MonoBehaviour
{
	public float MeltLevel;
	public float MeltingPoint = 2f;
	[NonSerialized]
	public static bool Reset;

	public virtual void Update()
	{
		// Set when the player dies; the blocks stay cold until the respawned player is released.
		if (Reset && !GamePlayManager.PlayerLocked)
		{
			Reset = false;
		}
	}

	public virtual void OnTriggerStay(Collider hit)
	{
		// Heats by the seconds of contact, one physics step at a time.
		if (hit.gameObject.tag == "Player" && !GamePlayManager.PlayerLocked && !Reset)
		{
			MeltLevel += Time.fixedDeltaTime;
			if (MeltLevel >= MeltingPoint)
			{
				transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
