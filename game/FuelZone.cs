/*
 * A fuel pickup: touching it while alive adds one collectible, hides it, shakes the camera and
 * spawns an explosion. While the player is locked, it reappears at its starting position.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable()]
public class FuelZone : MonoBehaviour
{
	public Vector3 StartPos;

	public GameObject ExplosionObj;
	public object Explosion;
	public GameObject MainCamera;

	public bool Reset = false;
	public bool Snap = false;


	public void Awake()
	{
		StartPos = transform.position;
		MainCamera = GameObject.Find("Main Camera");
	}

	public void OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Player" && GamePlayManager.PlayerAlive)
		{
			GamePlayManager.CurrentCollectibles += 1;
			transform.gameObject.SetActive(false);
			FollowCamera.ShakeCamera = true;
			Explosion = (GameObject)Instantiate(ExplosionObj, transform.position, Quaternion.identity);
		}
	}

	public void LateUpdate()
	{
		// Reset makes the restore happen once per locked period. Clearing it after unlock lets the
		// next lock restore again.
		if (!GamePlayManager.PlayerLocked && Reset)
			Reset = false;
		if (GamePlayManager.PlayerLocked && !Reset)
		{
			transform.gameObject.SetActive(true);
			transform.position = StartPos;
			Reset = true;
		}
	}
}
