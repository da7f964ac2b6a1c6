// The host's part of the game: the build list, and what each scene holds (its root objects and the few inspector values
// that a job needs). A scene whose scripts are not in the build yet holds nothing.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public const string First = "MainMenu";

        public static void Register()
        {
            EngineHost.AddScene(0, "Loader", () => { });
            EngineHost.AddScene(1, "MainMenu", () => { });
            EngineHost.AddScene(2, "SingleMatchMode", () => { });
            EngineHost.AddScene(3, "MultiplayerMatchMode", () => { });
            EngineHost.AddScene(4, "Map", () => { });
            EngineHost.AddScene(5, "TournamentLobby", () => { });
            EngineHost.AddScene(6, "HoleNOneMode", () => { });
            EngineHost.AddScene(7, "ThreeStarMode", () => { });
            EngineHost.AddScene(8, "BotScene", () => { });
        }
    }
}
