public static class BoostersInfo
{
    public enum BoosterType { chipBall, restart, speedBoost, stopBall }

    /// <summary>
    /// The booster chosen before a match; in multiplayer only its button is shown.
    /// </summary>
    public static BoosterType LastSelectedBooster;
}
