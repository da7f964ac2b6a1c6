/*
 * Draws a unit box in the scene view, placed, rotated and scaled by the object's transform: a
 * see-through cube in GizmoColor plus three slightly different opaque wire outlines.
 */
using UnityEngine;

public class AI_ZoneCollider : MonoBehaviour {


    public Color GizmoColor = Color.red;
    private void OnDrawGizmos()
    {
        Color dc = GizmoColor;
        dc.a = 0.3f;
        Gizmos.color = dc;
        Gizmos.matrix = gameObject.transform.localToWorldMatrix;
        Gizmos.DrawCube (Vector3.zero, Vector3.one);  

        dc.a = 1.0f;
        Gizmos.color = dc;
        Gizmos.DrawWireCube (Vector3.zero, Vector3.one);      
        Gizmos.DrawWireCube (Vector3.zero, Vector3.one*0.997f);      
        Gizmos.DrawWireCube (Vector3.zero, Vector3.one*1.002f);      
    }
}
