/*
 * Keeps track of which AI_Zone under this object is active for the bot, and colours the gizmos of
 * each zone's colliders, targets and shot testers in the editor. Awake forces the first child zone
 * to be active. Later, zone trigger messages switch zones only while ZoneSwitchingActive is true.
 * When a switch happens, the zone being left is told to clear its target highlight. GetZoneTargets
 * reads from whichever zone is active at the time.
 */
using UnityEngine;

public class AI_LevelData : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// The active zone; Awake overwrites it whenever at least one AI_Zone exists among the
    /// children.
    /// </summary>
    [SerializeField]
    private AI_Zone m_ActiveZone;

    /// <summary>
    /// Colour i goes to the i-th child zone; zones past the end of the array keep the last colour
    /// used.
    /// </summary>
    public Color[] ZoneGizmoColors;

    /// <summary>
    /// While false, only forced calls to SwitchZones change the active zone.
    /// </summary>
    private bool m_ZoneSwitchingActive = false;

    #endregion Variables

    public AI_Zone ActiveZone
    {
        get { return m_ActiveZone; }
        set { m_ActiveZone = value; }
    }

    public bool ZoneSwitchingActive
    {
        get { return m_ZoneSwitchingActive; }
        set { m_ZoneSwitchingActive = value; }
    }

    #region Unity Callback

    private void Awake()
    {
        // Done in Awake so Start's null check sees the zone chosen here.
        SetInitialZone();
    }

    void OnEnable () {
        UpdateZoneColors();
    }

    // Use this for initialization
    void Start () {
		
        if(m_ActiveZone == null)
        {
            Debug.LogError("No Active Zone!!!");
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    #endregion Unity Callback

    #region Public Methods

    private void SetInitialZone()
    {
        // GetComponentsInChildren also checks this object, so element 0 is the first zone found in
        // hierarchy order.
        AI_Zone[] zones = gameObject.GetComponentsInChildren<AI_Zone>();

        if (zones.Length > 0)
        {
            SwitchZones(zones[0], true);
        }
    }

    /// <summary>
    /// One-argument overload for message calls such as AI_Zone's SendMessageUpwards, which pass the
    /// zone as a plain object; the switch is never forced.
    /// </summary>
    private void SwitchZones(object zone)
    {
        SwitchZones((AI_Zone)zone, false);
    }

    public void SwitchZones(AI_Zone zone, bool ForceSwitch = false)
    {
        // A forced switch ignores the ZoneSwitchingActive flag; an unforced one is dropped while
        // the flag is off.
        if(!ZoneSwitchingActive && !ForceSwitch)
        {
            return;
        }

        if (m_ActiveZone != null)
        {
            // Inform Old AimZone targets that they aren't being targetted ATM
            m_ActiveZone.BroadcastMessage("MakeSelectedTarget", false);
        }

        // The new zone's targets are not marked as selected here.
        m_ActiveZone = zone;
    }

    /// <summary>
    /// Throws if no zone is active.
    /// </summary>
    public AI_Target[] GetZoneTargets()
    {
        return m_ActiveZone.Targets();
    }

    #endregion Public Methods

    #region Editor Methods

    private void OnDrawGizmos()
    {
        UpdateZoneColors();
    }

    private void UpdateZoneColors()
    {
        // Only recolor when running in the editor
        if (!Application.isEditor)
        {
            return;
        }

        AI_Zone[] zones = gameObject.GetComponentsInChildren<AI_Zone>();

        // Stays blue when ZoneGizmoColors is empty. Example: with two colours and four zones,
        // zones 2 and 3 both get colour 1.
        Color currentGizmoColor = Color.blue;

        for (int i = 0; i < zones.Length; i++)
        {
            if(i < ZoneGizmoColors.Length)
            {
                currentGizmoColor = ZoneGizmoColors[i];
            }

            AI_ZoneCollider[] colliders = zones[i].GetComponentsInChildren<AI_ZoneCollider>();

            foreach (AI_ZoneCollider col in colliders)
            {
                col.GizmoColor = currentGizmoColor;
            }

            AI_Target[] targets = zones[i].GetComponentsInChildren<AI_Target>();

            foreach (AI_Target target in targets)
            {
                target.GizmoColor = currentGizmoColor;
            }

            AI_ShotTester[] testers = zones[i].GetComponentsInChildren<AI_ShotTester>();

            foreach (AI_ShotTester tester in testers)
            {
                tester.GizmoColor = currentGizmoColor;
            }

        }


    }

    #endregion Editor Methods
}
