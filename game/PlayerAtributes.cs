/*
 * An empty component with no fields or methods, so attaching it adds no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerAtributes : MonoBehaviour
{
}
