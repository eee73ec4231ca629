/*
 * Pushes objects tagged Player while they are inside this trigger, in a direction worked out once
 * in Start from the parent's rotation about z. Entering the trigger gives a single impulse of 1.5
 * times that direction, and each stay callback adds half of it.
 */
using System;
using UnityEngine;

[Serializable]
public class WindTrigger : MonoBehaviour
{
    public float WindForce;
    public Vector3 WindDirection;
    public GameObject OriginPoint;
    public float Distance;
    public GameObject Parent;
    public float ZoneRot;
    public float ZoneRotCalc;
    public float ZoneRotX;
    public float ZoneRotY;

    public WindTrigger()
    {
        WindForce = 1.5f;
    }

    public virtual void Start()
    {
        ZoneRot = transform.parent.transform.eulerAngles.z;
        // ZoneRotCalc maps the angle to 1 at 0 degrees and to 0 at 90. For example, 45 gives 0.5,
        // so the first band yields direction (-0.5, 1); 135 gives -0.5, so the third band yields
        // (-0.5, -1).
        ZoneRotCalc = 1 - transform.parent.transform.eulerAngles.z / 90;
        if (ZoneRot >= 1 && ZoneRot < 90)
        {
            print(1);
            ZoneRotX = ZoneRotCalc - 1;
            ZoneRotY = 1;
        }
        else if (ZoneRot >= 90 && ZoneRot < 91)
        {
            ZoneRotX = -1;
            ZoneRotY = 0;
        }
        else if (ZoneRot >= 91 && ZoneRot < 180)
        {
            print(2);
            ZoneRotX = -ZoneRotCalc - 1;
            ZoneRotY = -1;
        }
        else if (ZoneRot >= 180 && ZoneRot < 181)
        {
            ZoneRotX = 0;
            ZoneRotY = -1;
        }
        else if (ZoneRot >= 181 && ZoneRot < 270)
        {
            print(3);
            ZoneRotX = -ZoneRotCalc - 1;
            ZoneRotY = -1;
        }
        else if (ZoneRot >= 270 && ZoneRot < 271)
        {
            ZoneRotX = 1;
            ZoneRotY = 0;
        }
        else if (ZoneRot >= 271 && ZoneRot < 360)
        {
            print(4);
            ZoneRotX = ZoneRotCalc + 3;
            ZoneRotY = 1;
        }
        else if (ZoneRot >= 0 && ZoneRot < 1)
        {
            ZoneRotX = 0;
            ZoneRotY = 1;
        }
        WindDirection = new Vector3(ZoneRotX, ZoneRotY, 0);
    }

    public virtual void OnTriggerStay(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            hit.gameObject.rigidbody.AddForce(WindDirection / 2, ForceMode.Impulse);
        }
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            hit.gameObject.rigidbody.AddForce(WindDirection * 1.5f, ForceMode.Impulse);
        }
    }
}
