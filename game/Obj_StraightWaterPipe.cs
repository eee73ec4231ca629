/*
 * Sprays water on a fixed timer and kills the player on particle contact. While the player is
 * locked, the spray, sound and timer are reset.
 */
using UnityEngine;

[System.Serializable]
public class Obj_StraightWaterPipe : MonoBehaviour
{
	public float Interval;
	private float Timer;
	private ParticleSystem PS;

	public GameObject WaterSplash;

	public bool PSisPlaying;
	
	public virtual void Awake (){
		PS = gameObject.GetComponent<ParticleSystem>();
	}

	public virtual void Start (){
		PS.Play();
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	    if (GamePlayManager.PlayerLocked)
	    {
			PS.Clear();
			PS.Stop();
			audio.Stop();
			// Resetting the timer here makes the first toggle after unlock happen a full Interval
			// later.
			Timer = Time.time;
			PSisPlaying = false;
		}

		else if (!GamePlayManager.PlayerLocked)
	    {		
			// Every Interval seconds the spray turns on or off. The sound fades up or down over
			// one second instead of stopping.
			if(Time.time >= Timer + Interval)
			{
				if(!PSisPlaying)
				{
				    PS.Play();
				    audio.Play();
				    iTween.AudioTo(gameObject, 1, 1, 1);
					PSisPlaying = true;
				}
				else if(PSisPlaying)
				{
					PS.Stop();
					iTween.AudioTo(gameObject, 0, 1, 1);
					PSisPlaying = false;
				}
				Timer = Time.time;
			}
		}
		
	}

	/// <summary>
	/// Kills the player, spawns a splash at the contact point and clears the particles in flight.
	/// </summary>
	public virtual void OnParticleCollision (GameObject hit){
		if (hit.transform.name == "Player"){
            GamePlayManager.PlayerAlive = false;
            Instantiate(WaterSplash, new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z), new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
			PS.Clear();
		}	
	}
}
