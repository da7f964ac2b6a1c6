using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The logged-in player's data: name, statistics and the hole-in-one tally.
/// </summary>
public class PlayerData
{
    public string name;

    public Dictionary<string, int> statistics = new Dictionary<string, int>();

    public void UpdateUserData(UserAccountInfo info)
    {
        name = info.TitleInfo.DisplayName;
    }

    public void UpdateUserData(string id, string username)
    {
        name = username;
    }

    /// <summary>Counts a hole in one in the tally the profile shows (PlayerPrefs "HoleInOne").</summary>
    public void UpdateHoleInOne()
    {
        PlayerPrefs.SetInt("HoleInOne", PlayerPrefs.GetInt("HoleInOne") + 1);
    }
}
