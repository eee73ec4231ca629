/*
 * Plays this object's audio whenever something tagged Player collides with it.
 */
using System;
using UnityEngine;

[Serializable]
public class GlassTap : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			audio.Play();
		}
	}
}
