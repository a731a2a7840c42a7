/*
 * Draws each listed brake zone as a translucent red box in the Scene view, sized by its
 * BoxCollider.
 */
using System.Collections.Generic;
using UnityEngine;

public class SAICBrakeZonesContainer : MonoBehaviour
{

    public List<Transform> brakeZones = new List<Transform>();

    private void OnDrawGizmos() 
    {
		for (int i = 0; i < brakeZones.Count; i++) 
        {
            // With this matrix, Vector3.zero is the zone's own origin, so the cube follows its
            // position, rotation and scale.
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
			Gizmos.color = new Color (1.0f, 0.0f, 0.0f, 0.25f);
			Vector3 size = brakeZones [i].GetComponent<BoxCollider> ().size;
			Gizmos.DrawCube (Vector3.zero, size);
		}
	}
}
