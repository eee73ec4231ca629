/*
 * Moves a platform along the iTween path named after this object, starting when GamePlayManager
 * releases the player. While the player is locked outside a victory, the platform snaps back to
 * its start and the tween stops. A Player or Fuel object touching it is carried along at the x
 * offset recorded at first contact, with z set to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Obj_MovingPlatform : MonoBehaviour
{
	public bool Loop;

	public float MoveSpeed;

	private float FuelOffset;

	private float Offset;

	public bool CanRun;

	public bool Running;

	public Vector3 StartPosition;

	public virtual void Start()
	{
		StartPosition = transform.position;
	}

	public virtual void LateUpdate()
	{
		// During a victory, the lock leaves both the platform's position and CanRun unchanged.
		if (GamePlayManager.PlayerLocked && !GamePlayManager.Victory)
		{
			transform.position = StartPosition;
			CanRun = false;
		}
		else if (!GamePlayManager.PlayerLocked)
		{
			CanRun = true;
		}
		// Running keeps the tween from being restarted every frame; clearing it during a lock lets
		// the path start again from the start position.
		if (CanRun && !Running)
		{
			if (Loop)
			{
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(transform.name), "time", MoveSpeed, "easetype", iTween.EaseType.easeInOutSine, "looptype", "pingpong"));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(transform.name), "time", MoveSpeed, "easetype", iTween.EaseType.easeInOutSine));
			}
			Running = true;
		}
		else if (!CanRun)
		{
			iTween.Stop(gameObject);
			Running = false;
		}
	}

	public virtual void OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			// The offset is platform x minus player x, so a player landing 0.5 left of the
			// platform's x is held at platform x - 0.5 in OnCollisionStay.
			Offset = transform.position.x - hit.transform.position.x;
			audio.Play();
		}
		if (hit.gameObject.name == "Fuel")
		{
			FuelOffset = transform.position.x - hit.transform.position.x;
		}
	}

	public virtual void OnCollisionStay(Collision hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			hit.transform.position = new Vector3(transform.position.x - Offset, hit.transform.position.y, 0);
		}
		if (hit.gameObject.name == "Fuel")
		{
			hit.transform.position = new Vector3(transform.position.x - FuelOffset, hit.transform.position.y, 0);
		}
	}
}
