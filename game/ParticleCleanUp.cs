/*
 * Removes its particle object three seconds after it starts, and stops its children's particle
 * systems once the player is dead and time is slowed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class ParticleCleanUp : MonoBehaviour 
	{
	
	
	public void Start()
		{
		StartCoroutine(DeleteParticles());
		}
	
	public void Update() 
		{
		if (!GamePlayManager.PlayerAlive && Time.timeScale < 1) 
			{
			foreach (Transform child in transform) {
				((ParticleSystem)child.gameObject.GetComponent(typeof(ParticleSystem))).Stop();
			}
			}
		}
	
	public IEnumerator DeleteParticles() 
		{
		yield return new WaitForSeconds(3);
		DestroyObject(transform.gameObject);
		}
	}
