// Stand-in for the GameAnalytics SDK: the game (GameStart) only imports the namespace and calls nothing, so there is nothing to record.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics { }
}
