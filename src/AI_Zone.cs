/*
 * Groups the AI targets and shot testers of one area of the level. When a collider tagged "ball"
 * enters its trigger, it sends SwitchZones upward with itself as argument, so an AI_LevelData
 * higher in the hierarchy makes it the active zone. Targets returns every AI_Target below it. In
 * the editor it draws a line from each shot tester to each target. It finds its collider root by
 * the child name "ZoneColliders" if none is assigned.
 */
using UnityEngine;

public class AI_Zone : MonoBehaviour
{
    #region Variables
    public int ZoneID = 0;
    /// <summary>
    /// Parent whose direct children are the zone colliders that CenterOfColliders averages.
    /// </summary>
    public Transform ZoneCollidersRoot;
    #endregion Variables

    #region Unity Callback
    private void Awake()
    {
        HookUpComponents();
    }

    // Use this for initialization
    private void Start()
    {
    }
    #endregion Unity Callback

    #region Public Methods

    private void HookUpComponents()
    {
        // An assigned root is kept; the name lookup only searches direct children and gives null
        // if none matches.
        if (ZoneCollidersRoot == null)
        {
            ZoneCollidersRoot = transform.Find("ZoneColliders");
        }
    }

    /// <summary>
    /// Informs the parent AI_LevelData that this zone has been entered.
    /// </summary>
    /// <param name="ball">The ball.</param>
    private void OnTriggerEnter(Collider ball)
    {
        // Any collider whose tag is not exactly "ball" is ignored.
        if (!ball.tag.Equals("ball"))
        {
            return;
        }

        // SendMessageUpwards tries this object and each ancestor, so the receiver must sit above
        // the zone in the hierarchy.
        gameObject.SendMessageUpwards("SwitchZones", this);
    }

    public AI_Target[] Targets()
    {
        // Includes targets nested at any depth, plus any on this object itself.
        return GetComponentsInChildren<AI_Target>();
    }

    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Averages the world positions of the root's direct children. Example: children at (0,0,0) and
    /// (2,0,4) give (1,0,2).
    /// </summary>
    private Vector3 CenterOfColliders()
    {
        int count = ZoneCollidersRoot.childCount;

        Vector3 center = Vector3.zero;

        // No colliders here? Early out
        if(count == 0)
        {
            // With no children it returns the origin, which also avoids dividing by zero.
            return center;
        }

        for (int i = 0; i < count; i++)
        {
            center += ZoneCollidersRoot.GetChild(i).transform.position;
        }

        return center / count;
    }

    /// <summary>
    /// Draws one line per tester and target pair, so 2 testers and 3 targets make 6 lines, each in
    /// its tester's colour at 60% alpha.
    /// </summary>
    private void DrawShotLines()
    {
        AI_Target[] targets = GetComponentsInChildren<AI_Target>();
        AI_ShotTester[] shotTesters = GetComponentsInChildren<AI_ShotTester>();
        Color newColor = Color.white;

        for (int i = 0; i < shotTesters.Length; i++)
        {
            newColor = shotTesters[i].GizmoColor;
            newColor.a = .6f;
            Gizmos.color = newColor;

            foreach (AI_Target target in targets)
            {
                Gizmos.DrawLine(shotTesters[i].transform.position, target.transform.position);
            }
        }
    }
    #endregion Private Methods

    #region Editor Methods

    private void OnDrawGizmos()
    {
        // Just in case this isn't on the original prefab, we can add it now
        HookUpComponents();

        DrawShotLines();
    }
    #endregion Editor Methods
}
