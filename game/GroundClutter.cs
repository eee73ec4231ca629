/*
 * Empty component that adds no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundClutter : MonoBehaviour
{
}
