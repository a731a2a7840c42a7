/*
 * Marks an object with a target speed value, 50 by default.
 */
using UnityEngine;

public class SAICBrakeZone : MonoBehaviour {

    public float targetSpeed = 50f;
}
