/// <summary>
/// Holds build indices of scenes for SceneManager.LoadScene; LoaderSceneIndex is left at its
/// default of 0.
/// </summary>
public static class SceneInfo
{
    public static int LoaderSceneIndex;

    public static int MainMenuSceneIndex = 1;
    public static int SingleplayerModeSceneIndex = 2;
    public static int MultiplayerModeSceneIndex = 3;
    public static int SingleplayerMapSceneIndex = 4;
	public static int TournamentModeSceneIndex = 5;
}
