/*
 * Fades this object to fully opaque over two seconds at start, using iTween.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeIna : MonoBehaviour
{
	public virtual void Start()
	{
		iTween.FadeTo(gameObject, 1, 2);
	}

	public virtual void Update()
	{
	}
}
