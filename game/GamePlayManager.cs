/*
 * Runs one level's cycle of spawning, death and victory through static flags that other scripts
 * share. Start resets those flags, spawns a player if none named "Player" exists, counts the
 * collectibles and sets GameActive. Each FixedUpdate respawns the player when PlayerAlive is false
 * and sets Victory once the collected count reaches the total. On victory it slows time to a stop
 * and freezes the player; after a death it raises time back to normal speed. SpawnCharacter builds
 * a fresh player with a Rigidbody and reactivates every collectible and destructible.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePlayManager : MonoBehaviour
{
	public GameObject Player;
	[NonSerialized]
	public static bool PlayerLocked;
	public GameObject VictoryAnchor;
	[NonSerialized]
	public static bool PlayerAlive;
	[NonSerialized]
	public static bool ShowDeathMsg;
	[NonSerialized]
	public static bool ShowVictoryMsg;
	public GameObject SpawnPoint;
	public GameObject PlayerClone;
	[NonSerialized]
	public static float TotalCollectibles;
	[NonSerialized]
	public static float CurrentCollectibles;
	[NonSerialized]
	public static bool Victory;
	[NonSerialized]
	public static bool ShowVictoryScreen;
	[NonSerialized]
	public static float ResetTime;
	public GameObject StartCamera;
	public Vector2 StartCameraVelocity;
	public GameObject MainCamera;
	public GameObject Collectibles;
	public GameObject Destructibles;
	public GameObject EndGoal;
	[NonSerialized]
	public static bool GameActive;
	public int StartTime;
	[NonSerialized]
	public static float GoldTime = 10f;
	[NonSerialized]
	public static float SilverTime = 15f;
	public AlumTrigger AlumTriggerScript;
	public bool ResetEnvironment;
	public bool TimeScaleReset;
	
	public virtual void Awake()
	{
		// These lookups run before Start counts collectibles and spawns the player. A missing
		// Collectibles or Destructibles object stays null, and Start and SpawnCharacter skip it.
		VictoryAnchor = GameObject.Find("EndGoal/VictoryAnchor");
		StartCamera = GameObject.Find("StartCamera");
		SpawnPoint = GameObject.Find("Spawn");
		MainCamera = GameObject.Find("Main Camera");
		Collectibles = GameObject.Find("Collectibles");
		EndGoal = GameObject.Find("EndGoal/default");
		Destructibles = GameObject.Find("Environment/Destructibles");
	}
	
	public virtual void Start()
	{
		Time.timeScale = 1f;
		GameActive = false;
		StartTime = ((int)Time.time);
		PlayerAlive = false;
		ShowDeathMsg = false;
		ShowVictoryMsg = false;
		Victory = false;
		ShowVictoryScreen = false;
		if (GameObject.Find("Player")==null)
		{
			SpawnCharacter();
		}
		if (Collectibles!=null)
		{
			// Only direct children are counted. If Collectibles is null, the static total keeps
			// whatever value it already held.
			TotalCollectibles = Collectibles.transform.childCount;
		}
		GameActive = true;
	}
	
	public virtual void FixedUpdate()
	{
		if (GameActive)
		{
			if (!PlayerAlive)
			{
				if (PlayerClone!=null)
				{
					// Destroy takes effect later in the frame, so the old clone is moved out of
					// the level first.
					PlayerClone.transform.position = new Vector3(0f, -999f, 0f);
					GameObject.Destroy(PlayerClone);
				}
				TimeScaleReset = true;
				SpawnCharacter();
				ShowDeathMsg = true;
				AlumTrigger.Reset = true;
			}
			if (Victory)
			{
				TimeScaleReset = false;
				// Time slows by 0.075 each step. Starting from 1, after about twelve steps it is
				// at roughly 0.1 or below and is snapped to 0.
				if (!(Time.timeScale>0.1f) && Time.timeScale!=0)
				{
					Time.timeScale = 0f;
					FollowCamera.ShakeCamera = false;
				}
				else
					if (!(Time.timeScale<=0))
					{
						Time.timeScale -= 0.075f;
					}
				ShowVictoryScreen = true;
				GameObject.Destroy(PlayerClone.rigidbody);
				GameObject.Destroy(PlayerClone.collider);
				PlayerLocked = true;
			}
			else
				if (!Victory)
				{
					GameActive = true;
					ShowVictoryScreen = false;
				}
		}
		// A level with no collectibles has both counts at 0, so Victory is set on the first fixed
		// step.
		if (CurrentCollectibles==TotalCollectibles)
		{
			Victory = true;
		}
		if (TimeScaleReset)
		{
			// After an ordinary death time is usually already 1, so the first pass clamps it,
			// records ResetTime and clears the flag.
			if (!(Time.timeScale>=1))
			{
				Time.timeScale += 0.075f;
			}
			else
				if (!(Time.timeScale<1))
				{
					Time.timeScale = 1f;
					ResetTime = Time.time;
					TimeScaleReset = false;
				}
		}
	}
	
	public virtual void SpawnCharacter()
	{
		PlayerLocked = true;
		ShowVictoryMsg = false;
		PlayerClone = ((GameObject)(UnityEngine.Object.Instantiate(Player, SpawnPoint.transform.position, Quaternion.identity)));
		PlayerClone.name = "Player";
		// The Rigidbody is added and configured at runtime rather than taken from the prefab.
		PlayerClone.AddComponent(typeof(Rigidbody));
		PlayerClone.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		PlayerClone.rigidbody.mass = 0.51f;
		PlayerClone.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		PlayerClone.rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
		PlayerClone.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		PlayerAlive = true;
		if (Collectibles!=null)
		{
			foreach (Transform child in Collectibles.transform)
			{
				child.gameObject.SetActive(true);
				child.gameObject.rigidbody.velocity = Vector3.zero;
			}
			// Clearing the count makes each respawn restart the collection from zero.
			CurrentCollectibles = 0;
		}
		if (Destructibles!=null)
		{
			foreach (Transform child2 in Destructibles.transform)
			{
				child2.transform.gameObject.SetActive(true);
				// The first child of every destructible must carry an AlumTrigger, whose MeltLevel
				// is reset here.
				AlumTrigger alumTrigger = (AlumTrigger)child2.transform.GetChild(0).GetComponent("AlumTrigger");
				alumTrigger.MeltLevel = 0;
			}
		}
	}
}
