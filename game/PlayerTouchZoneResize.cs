/*
 * Every frame forces this object's local scale back to 4, 4, 0.1, overriding any other scale
 * change.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerTouchZoneResize : MonoBehaviour
{
    public virtual void Update()
    {
        transform.localScale = new Vector3(4, 4, 0.1f);
    }
}
