/*
 * Stores XP, star and energy reward settings as a Unity asset created from the editor's Create
 * menu.
 */
using UnityEngine;



[CreateAssetMenu (fileName = "RewardData", menuName = "ScriptableObjects/Rewards", order = 1)]
public class RewardSystem : ScriptableObject {

    /// <summary>
    /// Starts at zero until a value is set on the asset in the Inspector.
    /// </summary>
    public int _levelAmount = 0;
    public int _xpPerStar;
    public int[] _requiredXPPerLevel;
    public int[] _starRewards;
    public int[] _energyRewards;


}
