using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every getter returns a fixed value and every setter does nothing, so nothing passed to these
/// methods is stored.
/// </summary>
public class EPrefs
{

    #region Bools

    public static bool GetBool(string key)
    {
        var val = false;

        return val;
    }

    public static void SetBool(string key, bool val)
    {
    }

    #endregion Bools

    #region Ints

    public static int GetInt(string key)
    {
        // -1 is returned for every key.
        var val = -1;

        return val;
    }

    public static void SetInt(string key, int val)
    {

    }

    #endregion Ints

    #region Floats

    public static float GetFloat(string key)
    {
        var val = -1f;

        return val;
    }

    public static void SetFlot(string key, float val)
    {
    }

    #endregion Floats

    #region Strings

    public static string GetString(string key)
    {
        var val = string.Empty;

        return val;
    }

    public static void SetFlot(string key, string val)
    {
    }

    #endregion Strings
}
