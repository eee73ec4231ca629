/*
 * Component with empty start and update callbacks, adding no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class FuelExplosionRandomize : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
