using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

/// <summary>
/// Handle Playfab interactions
/// </summary>
public class PlayfabServerManager : MonoBehaviour
{
    // get a static reference to the instance of this script
    public static PlayfabServerManager Instance;

    /// <summary>
    /// Each Awake overwrites Instance, so if several copies exist, the last one awakened is the one
    /// other scripts reach.
    /// </summary>
    void Awake()
    {
        // assign ourselves to the static variable
        Instance = this;
    }

    public void GrantItem(string itemType) {
    }

    private static void LogFailure(PlayFabError result)
    {
        Debug.Log(result.ErrorMessage);
    }

    /// <summary>
    /// The reference is fixed, but the contents are static, so every instance shares them and they
    /// outlive scene loads.
    /// </summary>
    public static readonly Dictionary<string, string> userStatistics = new Dictionary<string, string>();

}
