/*
 * While the left mouse button is held, draws a two-point LineRenderer from the object named Cube
 * to the mouse point projected 6 units in front of the main camera, and logs both ends each frame.
 * Releasing the button clears Down, so the next press takes the start point again.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Line : MonoBehaviour
{
	public Vector3 StartTouch;

	public Vector3 CurrentTouch;

	public GameObject s;

	public GameObject LineClone;

	public object NewLine;

	public float AimAngle;

	public float AimDistance;

	public bool Down;

	public LineRenderer lineRender;

	public virtual void Start()
	{
		LineRenderer lineRenderer = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
	}

	public virtual void Update()
	{
		Vector3 endPoint = default(Vector3);
		if (Input.GetMouseButton(0))
		{
			if (!Down)
			{
				StartTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Overwrites the screen-to-world value from the line above, so the line always
				// starts at Cube.
				StartTouch = GameObject.Find("Cube").transform.position;
				Down = true;
			}
			if (Down)
			{
				Vector3 mousePosition = Input.mousePosition;
				mousePosition.z = 6;
				endPoint = Camera.main.ScreenToWorldPoint(mousePosition);
			}
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(StartTouch, " : "), endPoint));
			LineRenderer lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
			lineRenderer.SetPosition(0, StartTouch);
			lineRenderer.SetPosition(1, endPoint);
		}
		if (Input.GetMouseButtonUp(0))
		{
			Down = false;
		}
	}
}
