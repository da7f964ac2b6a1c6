/*
 * At Awake, optionally forces the last multiplayer type and the level's par from inspector values,
 * each only when its flag is ticked.
 */
using UnityEngine;



public class SettingsOverride : MonoBehaviour {

    public bool MultiplayerTypeOverride = false;
    public MatchInfo.MultiplayerType MultiplayerType;
    public bool ParOverride = false;
    public int Par = 4;



    void Awake() {
        if (MultiplayerTypeOverride) {
            MatchInfo.LastMultiplayerType = MultiplayerType;
        }
        if (ParOverride) {
            Level.Instance.par = Par;
        }
    }

    void Start() {

    }



}
