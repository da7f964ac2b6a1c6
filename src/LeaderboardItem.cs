/*
 * Shows one leaderboard row: SetValues writes a PlayFab entry's rank, name and statistic value
 * into three serialized texts, and Reset blanks all three.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a ladder leaderboard: rank, name and value.
/// </summary>
public class LeaderboardItem : MonoBehaviour
{
    [SerializeField]
    private Text _position;

    [SerializeField]
    private Text _name;

    [SerializeField]
    private Text _value;

    public void SetValues(PlayerLeaderboardEntry entry)
    {
        // Adds one to the entry's position, so position 0 shows as rank 1.
        _position.text = (entry.Position + 1).ToString();
        _name.text = entry.DisplayName;
        _value.text = entry.StatValue.ToString();
    }

    public void Reset()
    {
        _position.text = _name.text = _value.text = string.Empty;
    }
}
