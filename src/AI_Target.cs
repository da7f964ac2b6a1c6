/*
 * Marks a point the bot can aim at and holds per-target shot settings: cup flag, chip permission,
 * and optional overrides of hit power and accuracy. In the editor it draws as a translucent sphere
 * in its zone colour. It turns white while marked selected through MakeSelectedTarget, which
 * AI_LevelData broadcasts with false when its zone stops being active.
 */
using UnityEngine;

[System.Serializable]
public class AI_Target : MonoBehaviour
{
    #region Variables
    private static float m_gizmoSize = .5f;

    /// <summary>
    /// Public flags and values are read by other scripts; this class only keeps them.
    /// </summary>
    public bool IsCup = false;
    public bool CanChip = false;
    public bool OverrideBotHitPower = false;
    public bool OverrideBotAccuracy = false;
    public float HitPower = 1f;
    public float OverrideBotAccuracyValue = 1f;
    public Color GizmoColor = Color.red;

    private bool m_IsSelected = false;
    #endregion Variables

    #region Editor Methods

    private void OnDrawGizmos()
    {
        DrawColliderGizmos(false);
    }

    /// <summary>
    /// Only changes gizmo colour; isSelected defaults to true when called with no argument.
    /// </summary>
    public void MakeSelectedTarget(bool isSelected = true)
    {
        m_IsSelected = isSelected;
    }

    private void DrawColliderGizmos(bool selected = false)
    {
        // Alpha 0.55 for the filled sphere; the wire outline and the inner core, a third the
        // radius, are drawn opaque.
        Color newColor = m_IsSelected ? Color.white : GizmoColor;
        newColor.a = .55f;

        Gizmos.color = newColor;
        Gizmos.DrawSphere(transform.position, m_gizmoSize);

        newColor.a = 1f;
        Gizmos.color = newColor;
        Gizmos.DrawWireSphere(transform.position, m_gizmoSize);

        Gizmos.DrawSphere(transform.position, m_gizmoSize * .33f);
    }

    #endregion Editor Methods
}
