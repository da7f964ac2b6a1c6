using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// Constants used across various MiniGolf scripts
/// </summary>  
public class MGConst : MonoBehaviour
{
    #region DebugTools

    // Attach a save string to allow storing and retrieving a level title
    public const string ShowLevelFoldoutPref = "ShowLevelFoldout";
    /// <summary>
    /// Callers use the constant names, but settings are stored under the string values. Changing a
    /// string orphans anything already saved under the old one.
    /// </summary>
    public const string ShowLoginToolsFoldoutPref = "ShowLoginFoldoutTools";

    // Levelsetting dev tool
    public const string LevelOverrideNamePref = "LevelOverrideName";
    public const string UseLevelOverridePref = "UseLevelOverride";
    /// <summary>
    /// The stored key is case-sensitive and must stay exactly "UseworkingLevel".
    /// </summary>
    public const string UseWorkingLevelPref = "UseworkingLevel";
    public const string LimitBotAims = "LimitBotAims";
    public const string ForceChipShot = "ForceChipShot";
    public const string NoChipShot = "NoChipShot";

    // Ensures the game do not launch the BotScene
    public const string TestMultiplayer = "TestingMultiplayer";
    public const string UseMultiplayerTestLevels = "UseMultiplayerTestLevels";
    public const string DisableBotMode = "DisableBotMode";

    // Tools for choosing the active bot
    public const string OverrideBotSkill = "UseBotDifficultyOverride";
    /// <summary>
    /// This is stored under "BotDifficultyOverride", not under a name matching the constant.
    /// </summary>
    public const string BotSkill = "BotDifficultyOverride";

    /// <summary>
    /// Test level slots are numbered 0 to 4.
    /// </summary>
    public const string MP_LevelTest0 = "MP_LevelTest0";
    public const string MP_LevelTest1 = "MP_LevelTest1";
    public const string MP_LevelTest2 = "MP_LevelTest2";
    public const string MP_LevelTest3 = "MP_LevelTest3";
    public const string MP_LevelTest4 = "MP_LevelTest4";

    // Set who is going first for MiniGolf Arena for debugging
    public const string PlayerGoesFirst = "PlayerGoesFirst";
    public const string RobotGoesFirst = "RobotGoesFirst";

    // Force a FB Login for debugging purposes, etc.
    public const string ForceFBLoginPref = "ForceFBLogin";
    /// <summary>
    /// This is stored under "FBAuthToken".
    /// </summary>
    public const string FBAccessToken = "FBAuthToken";

    // Completely resets the game save to set up values
    public const string ResetInitPref = "ResetInit";

    // Use Playfab email and password for testing
    public const string UsePlayfabEmailPref = "UsePlayfabEmail";
    public const string PlayfabEmailAdressPref = "PlayfabEmailUserName";
    public const string PlayfabEmailPasswordPref = "PlayfabEmailPassword";

    #endregion DebugTools
}
