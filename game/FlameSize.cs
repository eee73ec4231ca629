/*
 * Stretches a flame object's scale along with the horizontal speed of the rigidbody on its root
 * object. Awake caches that rigidbody and the starting x and y scale, truncated to whole numbers.
 * Each frame, Update rebuilds x from the cached x and z from the cached y, each offset by a tenth
 * of the velocity. The x offset is signed so the flame lengthens whichever way the body moves.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FlameSize : MonoBehaviour
{
    public Rigidbody FlameRB;

    public int DefaultX;

    public int DefaultY;

    public virtual void Awake()
    {
        // Uses the root object's rigidbody, so the flame follows the whole object's motion and not
        // just its own.
        FlameRB = transform.root.rigidbody;
        DefaultX = (int) transform.localScale.x;
        DefaultY = (int) transform.localScale.y;
    }

    public virtual void Update()
    {
        print(DefaultX);
        // Moving right: with DefaultX 2 and velocity.x 5, x scale becomes 2 + 5/10 = 2.5. At
        // velocity.x exactly 0 neither branch runs and the scale stays as it was.
        if (!(FlameRB.velocity.x <= 0))
        {
            // Each axis is only rewritten while its current scale is at least 1.
            if (!(transform.localScale.x < 1))
            {
                var scale = transform.localScale;
                scale.x = DefaultX + (FlameRB.velocity.x / 10);
                transform.localScale = scale;
            }

            if (!(transform.localScale.z < 1))
            {
                var scale = transform.localScale;
                scale.z = DefaultY - (FlameRB.velocity.y / 10);
                transform.localScale = scale;
            }
        }
        else if (!(FlameRB.velocity.x >= 0))
        {
            if (!(transform.localScale.x < 1))
            {
                var scale = transform.localScale;
                // velocity.x is negative here, so subtracting it lengthens the flame just as in
                // the rightward case.
                scale.x = DefaultX - (FlameRB.velocity.x / 10);
                transform.localScale = scale;
            }

            if (!(transform.localScale.z < 1))
            {
                var scale = transform.localScale;
                scale.z = DefaultY + (FlameRB.velocity.y / 10);
                transform.localScale = scale;
            }
        }
    }

    public virtual void Main()
    {
    }
}
