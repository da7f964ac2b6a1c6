/*
 * Static preference helpers with Get and Set methods for bools, ints, floats and strings. As
 * shown, the getters ignore the key and return fixed values: false, -1, -1f and string.Empty. The
 * setters store nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EPrefs
{

    #region Bools

    public static bool GetBool(string key)
    {
        return false;
    }

    public static void SetBool(string key, bool val)
    {
    }

    #endregion Bools

    #region Ints

    public static int GetInt(string key)
    {
        // -1 is returned for every key, so callers cannot tell a stored -1 apart from any other
        // key.
        return -1;
    }

    public static void SetInt(string key, int val)
    {

    }

    #endregion Ints

    #region Floats

    public static float GetFloat(string key)
    {
        return -1f;
    }

    public static void SetFlot(string key, float val)
    {
    }

    #endregion Floats

    #region Strings

    public static string GetString(string key)
    {
        return string.Empty;
    }

    public static void SetFlot(string key, string val)
    {
    }

    #endregion Strings
}
