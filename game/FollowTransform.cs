/*
 * Each frame copies a target transform's position, and optionally its forward direction, onto this
 * object. Start caches this object's own transform before Update first uses it.
 */
using System;

[Serializable]
public class FollowTransform : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform targetTransform;
    public bool faceForward;
    private UnityEngine.Transform thisTransform;
    public virtual void Start()
    {
        this.thisTransform = this.transform;
    }
    public virtual void Update()
    {
        this.thisTransform.position = this.targetTransform.position;
        if (faceForward)
        {
            this.thisTransform.forward = this.targetTransform.forward;
        }
    }
    public virtual void Main()
    {
    }
}
