/*
 * Extension methods: one rounds a Vector3, and the rest store and read a player's values in Photon
 * custom properties. Each setter sends a one-entry ExitGames Hashtable under its own private key.
 * Each getter looks that key up in the player's customProperties and falls back to 0, an empty
 * string or false when the key is absent. Setter and getter must share the same key constant.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System;

public static class MyExtensions {

    private const string photonPlayerShotsKey = "pShots"; // for setting custom values within photon's "player" object
    private const string photonPlayerlevelKey = "pLevel";     // for setting custom values within photon's "player" object
    private const string photonPlayerServerIdKey = "pId";
    private const string photonPlayerBallInHoleKey = "pBallIn";
    private const string photonPlayerBallSkinIdKey = "pbskId";
    private const string photonPlayerAimPointerIdKey = "paimpId";
    /// <summary>
    /// Rounds each component separately with midpoints going away from zero, so 2.5 at 0 decimals
    /// gives 3 and -2.5 gives -3. Vector3 is a struct, so the caller's vector changes only if it
    /// assigns the result.
    /// </summary>
    public static Vector3 Roundup(this Vector3 v3, int decimals) {
         v3.x = (float)Math.Round(v3.x, decimals, MidpointRounding.AwayFromZero);
         v3.y = (float)Math.Round(v3.y, decimals, MidpointRounding.AwayFromZero);
         v3.z = (float)Math.Round(v3.z, decimals, MidpointRounding.AwayFromZero);
         return v3;
    }

    private const string PLAYFAB_ID_KEY = "playfabId";

    #region PhotonPlayer extensions
    /// <summary>
    /// The table holds only the shots key, so other custom property keys are not part of this
    /// update.
    /// </summary>
    public static void SetShots(this PhotonPlayer player, int newShots) {
        Hashtable h = new Hashtable();
        h[photonPlayerShotsKey] = newShots;
        player.SetCustomProperties(h);
    }

    /// <summary>
    /// The value is unboxed with (int), so anything but an int stored under pShots makes this throw
    /// InvalidCastException.
    /// </summary>
    public static int GetShots(this PhotonPlayer player) {
        object shots;
        if (player.customProperties.TryGetValue(photonPlayerShotsKey, out shots)) {
            return (int)shots;
        }

        return 0;
    }

    // Similar to the SetShots, but now for the "level"
    public static void SetLevel(this PhotonPlayer player, int newLevel) {
        Hashtable h = new Hashtable();
        h[photonPlayerlevelKey] = newLevel;
        player.SetCustomProperties(h);
    }

    // Like the Shots version, but now for level
    public static int GetLevel(this PhotonPlayer player) {
        object level;
        if (player.customProperties.TryGetValue(photonPlayerlevelKey, out level)) {
            return (int)level;
        }

        return 0;
    }

    public static void SetServerId(this PhotonPlayer player, int newId) {
        var h = new Hashtable();
        h[photonPlayerServerIdKey] = newId;
        player.SetCustomProperties(h);
    }


    public static int GetServerId(this PhotonPlayer player) {
        object serverId;
        if (player.customProperties.TryGetValue(photonPlayerServerIdKey, out serverId)) {
            return (int)serverId;
        }
        return 0;
    }

    /// <summary>
    /// Stores a string under playfabId, the only key here whose value is not an int.
    /// </summary>
    public static void SetPlayFabID(this PhotonPlayer player, string playFabID) {
        var h = new Hashtable();
        h[PLAYFAB_ID_KEY] = playFabID;
        player.SetCustomProperties(h);
    }

    /// <summary>
    /// Returns string.Empty when the key is missing; a value that is not a string makes the cast
    /// throw.
    /// </summary>
    public static string GetPlayFabID(this PhotonPlayer player) {
        object playFabID;
        if (player.customProperties.TryGetValue(PLAYFAB_ID_KEY, out playFabID)) {
            return (string)playFabID;
        }
        return string.Empty;
    }

    public static void SetBallSkinId(this PhotonPlayer player, int newId) {
        var h = new Hashtable();
        h[photonPlayerBallSkinIdKey] = newId;
        player.SetCustomProperties(h);
    }

    public static int GetBallSkinId(this PhotonPlayer player) {
        object ballSkinId;
        if (player.customProperties.TryGetValue(photonPlayerBallSkinIdKey, out ballSkinId)) {
            return (int)ballSkinId;
        }
        return 0;
    }

    public static void SetAimPointerId(this PhotonPlayer player, int newId) {
        var h = new Hashtable();
        h[photonPlayerAimPointerIdKey] = newId;
        player.SetCustomProperties(h);
    }

    public static int GetAimPointerId(this PhotonPlayer player) {
        object aimPointerId;
        if (player.customProperties.TryGetValue(photonPlayerAimPointerIdKey, out aimPointerId)) {
            return (int)aimPointerId;
        }
        return 0;
    }

    /// <summary>
    /// The flag is sent as int 1 or 0, not as a bool.
    /// </summary>
    public static void SetBallInHole(this PhotonPlayer player, bool isInHole) {
        var h = new Hashtable();
        h[photonPlayerBallInHoleKey] = isInHole? 1 : 0;
        player.SetCustomProperties(h);
    }

    /// <summary>
    /// Only a stored 1 counts as in the hole; 0, any other int or a missing key gives false.
    /// </summary>
    public static bool GetBallInHole(this PhotonPlayer player) {
        object ballInHole;
        if (player.customProperties.TryGetValue(photonPlayerBallInHoleKey, out ballInHole)) {
            return (int)ballInHole == 1;
        }
        return false;
    }
    #endregion
}
