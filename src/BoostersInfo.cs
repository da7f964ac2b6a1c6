public static class BoostersInfo
{
    public enum BoosterType { chipBall, restart, speedBoost, stopBall }

    /// <summary>
    /// The booster chosen before a match; in multiplayer only its button is shown.
    /// </summary>
    public static BoosterType LastSelectedBooster;

    /// <summary>
    /// Where the last match picked is played, and whether it is a tournament's; a new match clears them.
    /// </summary>
    public static int LastSceneIndex;
    public static bool LastSelectedGameIsTournament;

    public static void ClearInfo()
    {
        LastSceneIndex = 0;
        LastSelectedGameIsTournament = false;
    }
}
