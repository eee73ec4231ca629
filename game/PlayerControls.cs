/*
 * Launches the player by a drag gesture made with either touch or mouse. The gesture must start on
 * a collider named Player or PlayerTouchZone. The start point is the player's own screen position,
 * and on release the drag length and angle set the rigidbody's velocity. The static Aiming flag
 * marks a gesture in progress. When the trajectory option is on, the main camera's LineRenderer
 * draws a line from the player to the pointer while aiming. Victory stops new touch gestures, and
 * PlayerLocked blocks the launch but not the aiming.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class PlayerControls : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector2 StartTouch;
    public UnityEngine.Vector2 EndTouch;
    public UnityEngine.Texture2D Touchtexture;
    [NonSerialized]
    public static bool Aiming;
    public float AimAngle;
    public float AimDistance;
    public float ScreenWidth;
    public float ScreenHeight;
    public int Force;
    public int rt;
    public UnityEngine.Vector3 LineStart;
    public UnityEngine.Vector3 LineEnd;
    public float LineLength;
    public UnityEngine.LineRenderer lineRender;
    public bool Down;
    public UnityEngine.LineRenderer lineRenderer;
    public bool DrawLine;
    public bool TrajectoryIndicatorEnabled;
    public object InputType;
    public bool PCPlatform;
    public PlayerControls()
    {
        this.rt = 999;
        this.LineLength = 100;
    }
    public virtual void Awake()
    {
        // If the key has never been saved, it reads as empty, neither branch runs, and the field
        // keeps its serialized value.
        if (UnityEngine.PlayerPrefs.GetString("Options_TrajectoryIndicatorEnabled") == "True")
        {
            this.TrajectoryIndicatorEnabled = true;
        }
        else
        {
            if (UnityEngine.PlayerPrefs.GetString("Options_TrajectoryIndicatorEnabled") == "False")
            {
                this.TrajectoryIndicatorEnabled = false;
            }
        }
    }
    public virtual void Start()
    {
        this.ScreenWidth = UnityEngine.Screen.width;
        this.ScreenHeight = UnityEngine.Screen.height;
        // With multi-touch off, the touch path only needs to look at touch 0.
        UnityEngine.Input.multiTouchEnabled = false;
    }
    public virtual void Update()
    {
        // The lookup is retried each frame until the main camera exists and has a LineRenderer.
        if (UnityEngine.Camera.main!= null & this.lineRenderer== null)
        {
            this.lineRenderer = (UnityEngine.LineRenderer)UnityEngine.Camera.main.GetComponent("LineRenderer");
        }
        if (UnityEngine.Input.touches.Length > 0 && !GamePlayManager.Victory)
        {
            if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
            {
                UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.GetTouch(0).position);
                UnityEngine.RaycastHit info = default(UnityEngine.RaycastHit);
                if (UnityEngine.Physics.Raycast(ray, out info) && ((info.transform.name == "Player") || (info.transform.name == "PlayerTouchZone")))
                {
                    // The drag is measured from the player's screen position, not from where the
                    // finger landed. Depth is dropped when the result is stored in a Vector2.
                    this.StartTouch = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
                    PlayerControls.Aiming = true;
                    if (this.TrajectoryIndicatorEnabled)
                    {
                        this.LineStart = this.transform.position;
                    }
                }
            }
            else
            {
                if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Moved && PlayerControls.Aiming)
                {
                    if (this.TrajectoryIndicatorEnabled)
                    {
                        // While the finger is over the player's own screen point, the line is
                        // hidden and its points are zeroed. Otherwise the finger position is
                        // projected 6.5 units in front of the camera to give the line end.
                        if (UnityEngine.Vector2.Distance(this.StartTouch, UnityEngine.Input.GetTouch(0).position)!= 0)
                        {
                            this.LineEnd = new UnityEngine.Vector3(UnityEngine.Input.GetTouch(0).position.x, UnityEngine.Input.GetTouch(0).position.y, 6.5f);
                            this.LineEnd = UnityEngine.Camera.main.ScreenToWorldPoint(this.LineEnd);
                            this.DrawLine = true;
                            this.lineRenderer.enabled = true;
                        }
                        else
                        {
                            this.lineRenderer.enabled = false;
                            this.lineRenderer.SetPosition(0, UnityEngine.Vector3.zero);
                            this.lineRenderer.SetPosition(1, UnityEngine.Vector3.zero);
                            this.DrawLine = false;
                        }
                    }
                }
                else
                {
                    if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Ended && PlayerControls.Aiming)
                    {
                        this.EndTouch = UnityEngine.Input.GetTouch(0).position;
                        // The angle is in radians from Atan2(dy, dx).
                        this.AimAngle = UnityEngine.Mathf.Atan2(this.EndTouch.y - this.StartTouch.y, this.EndTouch.x - this.StartTouch.x);
                        this.AimDistance = UnityEngine.Vector2.Distance(this.StartTouch, this.EndTouch);
                        PlayerControls.Aiming = false;
                        if (GamePlayManager.PlayerLocked == false)
                        {
                            // Dividing by width/800 and height/480 scales the drag so that screens
                            // of different sizes give the same launch. On an 800x480 screen, a
                            // drag from (400,240) to (310,240) has distance 90 and angle pi, so x
                            // = -90/15 * -1 = 6 and y = 0. At 1600x960 the same drag gives x = 3.
                            // Only the x component is negated.
                            this.rigidbody.velocity = new UnityEngine.Vector3(((-this.AimDistance) / 15 * UnityEngine.Mathf.Cos(this.AimAngle)) / (this.ScreenWidth / 800), (this.AimDistance / 15 * UnityEngine.Mathf.Sin(this.AimAngle)) / (this.ScreenHeight / 480), 0);
                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.rigidbody.velocity, 0))
                            {
                                // Each launch sound gets a random pitch between 0.75 and 1.25.
                                this.audio.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
                                this.audio.Play();
                            }
                        }
                        if (this.TrajectoryIndicatorEnabled)
                        {
                            this.lineRenderer.enabled = false;
                            this.lineRenderer.SetPosition(0, UnityEngine.Vector3.zero);
                            this.lineRenderer.SetPosition(1, UnityEngine.Vector3.zero);
                            this.DrawLine = false;
                        }
                        // Clearing the aim state, including Down, lets the next gesture start
                        // fresh and capture a new line start.
                        this.EndTouch = new UnityEngine.Vector2(0, 0);
                        this.StartTouch = new UnityEngine.Vector2(0, 0);
                        this.AimDistance = 0;
                        this.AimAngle = 0;
                        this.Down = false;
                    }
                }
            }
        }
        // Runs on every frame the button is held, and Victory does not stop it. While the pointer
        // stays over the player, StartTouch is refreshed and Aiming is set again each frame. Down
        // marks the first such frame only when the trajectory option is on.
        if (UnityEngine.Input.GetMouseButton(0))
        {
            // If there is no main camera, the default ray is cast instead.
            UnityEngine.Ray ray = default(UnityEngine.Ray);
            if (UnityEngine.Camera.main!= null)
            {
                ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            }
            UnityEngine.RaycastHit info = default(UnityEngine.RaycastHit);
            if (UnityEngine.Physics.Raycast(ray, out info) && ((info.transform.name == "Player") || (info.transform.name == "PlayerTouchZone")))
            {
                if (this.TrajectoryIndicatorEnabled == true && this.Down == false)
                {
                    this.LineStart = this.transform.position;
                    this.Down = true;
                }
                this.StartTouch = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
                PlayerControls.Aiming = true;
            }
            if (this.Down && this.TrajectoryIndicatorEnabled)
            {
                if (UnityEngine.Vector2.Distance(this.StartTouch, UnityEngine.Input.mousePosition)!= 0)
                {
                    this.LineEnd = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 6.5f);
                    this.LineEnd = UnityEngine.Camera.main.ScreenToWorldPoint(this.LineEnd);
                    this.DrawLine = true;
                    this.lineRenderer.enabled = true;
                }
                else
                {
                    this.lineRenderer.enabled = false;
                    this.lineRenderer.SetPosition(0, UnityEngine.Vector3.zero);
                    this.lineRenderer.SetPosition(1, UnityEngine.Vector3.zero);
                    this.DrawLine = false;
                }
            }
        }
        // Release applies the same velocity formula and reset steps as the touch path.
        if (UnityEngine.Input.GetMouseButtonUp(0) && PlayerControls.Aiming)
        {
            this.EndTouch = UnityEngine.Input.mousePosition;
            this.AimAngle = UnityEngine.Mathf.Atan2(this.EndTouch.y - this.StartTouch.y, this.EndTouch.x - this.StartTouch.x);
            this.AimDistance = UnityEngine.Vector2.Distance(this.StartTouch, this.EndTouch);
            PlayerControls.Aiming = false;
            if (GamePlayManager.PlayerLocked == false)
            {
                this.rigidbody.velocity = new UnityEngine.Vector3(((-this.AimDistance) / 15 * UnityEngine.Mathf.Cos(this.AimAngle)) / (this.ScreenWidth / 800), (this.AimDistance / 15 * UnityEngine.Mathf.Sin(this.AimAngle)) / (this.ScreenHeight / 480), 0);
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.rigidbody.velocity, 0))
                {
                    this.audio.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
                    this.audio.Play();
                }
            }
            if (this.TrajectoryIndicatorEnabled)
            {
                this.lineRenderer.enabled = false;
                this.lineRenderer.SetPosition(0, UnityEngine.Vector3.zero);
                this.lineRenderer.SetPosition(1, UnityEngine.Vector3.zero);
                this.DrawLine = false;
            }
            this.EndTouch = new UnityEngine.Vector2(0, 0);
            this.StartTouch = new UnityEngine.Vector2(0, 0);
            this.AimDistance = 0;
            this.AimAngle = 0;
            this.Down = false;
        }
        // The line is hidden whenever there is no active aim or the level is won. The DrawLine
        // block below still writes positions, but only to the hidden renderer.
        if (this.TrajectoryIndicatorEnabled)
        {
            if (GamePlayManager.Victory== true || PlayerControls.Aiming== false)
            {
                this.lineRenderer.enabled = false;
                this.lineRenderer.SetPosition(0, UnityEngine.Vector3.zero);
                this.lineRenderer.SetPosition(1, UnityEngine.Vector3.zero);
            }
            if (this.DrawLine)
            {
                // The start point follows the player every frame, and both points are flattened to
                // z = 0.
                this.LineStart = this.transform.position;
                this.lineRenderer.SetPosition(0, new UnityEngine.Vector3(this.LineStart.x, this.LineStart.y, 0));
                this.lineRenderer.SetPosition(1, new UnityEngine.Vector3(this.LineEnd.x, this.LineEnd.y, 0));
            }
        }
    }
    public virtual void Main()
    {
    }
}
