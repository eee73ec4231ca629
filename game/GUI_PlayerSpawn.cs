/*
 * Creates the player at the scene's "Spawn" object. Awake finds the spawn point and Start creates
 * the clone, so the lookup is finished before it is used.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_PlayerSpawn : MonoBehaviour
{
    public GameObject Player;

    public GameObject PlayerClone;

    public GameObject SpawnPoint;

    public virtual void Awake() => SpawnPoint = GameObject.Find("Spawn");

    public virtual void Start()
    {
        PlayerClone = (GameObject) UnityEngine.Object.Instantiate(Player, SpawnPoint.transform.position,
                Quaternion.Euler(0, 0, 90));
        PlayerClone.name = "Player";
    }

    public virtual void Main()
    {
    }
}
