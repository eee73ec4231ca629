/*
 * Moves the camera after the player with SmoothDamp, keeping it 3 units above the player. It can
 * also shake for a short time whenever the static ShakeCamera flag is set from elsewhere. The
 * target is static and looked up by the name "Player", which GUI_PlayerSpawn gives its clone.
 * While shaking, the first frame records a start time. For ShakeTime seconds, both the camera and
 * the target positions are jittered before damping, and then the flag is cleared. A victory
 * cancels any shake.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FollowCamera : MonoBehaviour
{
    [NonSerialized]
    public static Transform target;

    /// <summary>
    /// Running SmoothDamp velocity for each axis, carried from frame to frame by ref. Resetting it
    /// would make the camera jerk.
    /// </summary>
    private Vector2 velocity = new Vector2();

    public Transform SpawnPoint;

    [NonSerialized]
    public static bool ShakeCamera;

    private float ShakeTime;

    private float ShakeIntensity;

    public float ShakeTimer;

    public bool TimeSet;

    public float PosX;

    public float PosY;

    [NonSerialized]
    public static float smoothTime = 0.05f;

    public FollowCamera()
    {
        ShakeTime = 0.3f;
        ShakeIntensity = 0.125f;
    }

    public virtual void Awake()
    {
        // Clears the static target so a reloaded scene does not keep a Transform from the previous
        // one.
        target = null;
        if (GameObject.Find("Spawn") != null)
            SpawnPoint = GameObject.Find("Spawn").transform;
    }

    public virtual void Start()
    {
        var position = transform.position;
        position.z = 6.5f;
        transform.position = position;
    }

    public virtual void Update()
    {
        // Searched every frame until found, because the player is instantiated in
        // GUI_PlayerSpawn.Start, which may run after this.
        if (target == null)
            target = GameObject.Find("Player").transform;
        if (!ShakeCamera)
        {
            // Damps more slowly (0.15) while the player is locked, for example during the
            // countdown, and faster (0.1) once play starts.
            if (GamePlayManager.PlayerLocked)
                FollowCamera.smoothTime = 0.15f;
            else if (!GamePlayManager.PlayerLocked)
                FollowCamera.smoothTime = 0.1f;
            var position = transform.position;
            position.x = Mathf.SmoothDamp(transform.position.x, target.position.x, ref velocity.x, smoothTime);
            transform.position = position;
            position = transform.position;
            // The +3 keeps the player below the camera's centre.
            position.y = Mathf.SmoothDamp(transform.position.y, target.position.y + 3, ref velocity.y, smoothTime);
            transform.position = position;
        }
        else if (ShakeCamera && !GamePlayManager.Victory)
        {
            if (!TimeSet)
            {
                ShakeTimer = Time.time;
                TimeSet = true;
            }

            // Shakes for ShakeTime (0.3 s) after the recorded start. Each frame, both ends of the
            // damp get a random offset within ±ShakeIntensity (0.125).
            if (!(Time.time > ShakeTimer + ShakeTime))
            {
                var position = transform.position;
                position.x = Mathf.SmoothDamp(transform.position.x + UnityEngine.Random.Range(-ShakeIntensity,
                            ShakeIntensity), target.position.x + UnityEngine.Random.Range(-ShakeIntensity,
                            ShakeIntensity), ref velocity.x, smoothTime);
                transform.position = position;
                position = transform.position;
                position.y = Mathf.SmoothDamp(transform.position.y + UnityEngine.Random.Range(-ShakeIntensity,
                            ShakeIntensity), target.position.y + 3 + UnityEngine.Random.Range(-ShakeIntensity,
                            ShakeIntensity), ref velocity.y, smoothTime);
                transform.position = position;
            }
            else
            {
                ShakeCamera = false;
                TimeSet = false;
            }
        }

        // With Victory set, neither branch above runs, so the shake is cleared here and normal
        // following resumes on the next frame.
        if (ShakeCamera && GamePlayManager.Victory)
        {
            ShakeCamera = false;
            TimeSet = false;
        }
    }

    public virtual void Main()
    {
    }
}
