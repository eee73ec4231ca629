/*
 * Rotates a water jet's parent, either continuously or back and forth between two angles, and
 * kills the player on particle contact. Locking the player stops the water and restores the
 * starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class Obj_WaterRotate : MonoBehaviour
{
	public bool Rotates;
	public float MinAngle;
	public float MaxAngle;
	public float RotationRate;
	private bool OneWay;
	
	public bool ContRotation;
	public float ContRate;
	
	private Quaternion StartRotation;
	
	private ParticleSystem PS;
	public GameObject WaterSplash;


	public virtual void Awake (){
		PS = gameObject.GetComponent<ParticleSystem>();
	}

	public virtual void Start (){
		// The starting rotation is stored so it can be restored on lock and on a hit.
		StartRotation = transform.parent.transform.rotation;
		PS.Stop();
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	    if (GamePlayManager.PlayerLocked)
	    {
			PS.Clear();
			PS.Stop();
			audio.Stop();
			if(Rotates)
				OneWay = false;
			transform.parent.transform.rotation = StartRotation;
		}

		else if (!GamePlayManager.PlayerLocked)
	    {
	    	PS.Play();
	    	
	    	if(!audio.isPlaying)
	    	{
	    		audio.Play();
	    		iTween.AudioTo(gameObject, 1, 1, 1);
	    	}
	    	
			if(ContRotation)
			{
				Vector3 contAngles = transform.parent.transform.eulerAngles;
				// Adds ContRate degrees each frame, so the speed depends on the frame rate.
				contAngles.z = transform.parent.transform.eulerAngles.z + ContRate;
				transform.parent.transform.eulerAngles = contAngles;
			}
			
			
			if(Rotates)
			{
				// OneWay false means rising. With MinAngle 10, MaxAngle 50 and RotationRate 2, z
				// climbs from 10 to 50, flips, falls back to 10 and flips again. eulerAngles.z
				// reads back in the 0 to 360 range, so both limits are compared there.
				if (transform.parent.transform.eulerAngles.z >= MaxAngle && !OneWay)
					OneWay = true;
			
				else if (transform.parent.transform.eulerAngles.z <= MinAngle && OneWay)
					OneWay = false;
		
						
				if (transform.parent.transform.eulerAngles.z < MaxAngle && !OneWay)
				{
					Vector3 upAngles = transform.parent.transform.eulerAngles;
					upAngles.z = transform.parent.transform.eulerAngles.z + RotationRate;
					transform.parent.transform.eulerAngles = upAngles;
				}
		
				if (transform.parent.transform.eulerAngles.z > MinAngle && OneWay)
				{
					Vector3 downAngles = transform.parent.transform.eulerAngles;
					downAngles.z = transform.parent.transform.eulerAngles.z - RotationRate;
					transform.parent.transform.eulerAngles = downAngles;
				}
			}
		}	
	}

	public virtual void OnParticleCollision (GameObject hit){
		if (hit.transform.name == "Player"){
            GamePlayManager.PlayerAlive = false;
            Instantiate(WaterSplash, new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z), new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
			PS.Clear();
			// A hit also puts the jet back at its start angle and its rising direction.
			transform.parent.transform.rotation = StartRotation;
			OneWay = false;
		}	
	}
}
