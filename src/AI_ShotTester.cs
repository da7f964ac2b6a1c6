/*
 * Draws a gizmo marker where a shot tester stands: a solid white sphere and, slightly larger, a
 * wire sphere in the zone colour that AI_LevelData assigns.
 */
using UnityEngine;

public class AI_ShotTester : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Static, so all testers share the same radius.
    /// </summary>
    private static float m_gizmoSize = .15f;
    public Color GizmoColor = Color.red;
    #endregion Variables

    #region Editor Code

    private void OnDrawGizmos()
    {
        Color newColor = Color.white;
        newColor.a = 1f;
        Gizmos.color = newColor;

        Gizmos.DrawSphere(transform.position, m_gizmoSize);

        newColor = GizmoColor;
        newColor.a = .6f;
        Gizmos.color = newColor;

        // The 1.02 factor keeps the coloured wire just outside the solid white sphere, so it stays
        // visible.
        Gizmos.DrawWireSphere(transform.position, m_gizmoSize * 1.02f);
    }

    #endregion Editor Code


    private void DrawColliderGizmos(bool selected = false)
    {
    }
}
