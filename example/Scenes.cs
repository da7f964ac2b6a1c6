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
            Resources.Register("River1_1", PlaceholderLevel("River1_1", 4, "River1_2", 2));
            EngineHost.AddScene(0, "Loader", () => { });
            EngineHost.AddScene(1, "MainMenu", () => { });
            EngineHost.AddScene(2, "SingleMatchMode", SingleMatchMode);
            EngineHost.AddScene(3, "MultiplayerMatchMode", () => { });
            EngineHost.AddScene(4, "Map", () => { });
            EngineHost.AddScene(5, "TournamentLobby", () => { });
            EngineHost.AddScene(6, "HoleNOneMode", () => { });
            EngineHost.AddScene(7, "ThreeStarMode", () => { });
            EngineHost.AddScene(8, "BotScene", () => { });
        }

        // A hole: GameStart loads the level prefab that PlayerPrefs "LevelPlaying" names; the ball, the aim and the cameras
        // stay in the scene.
        static void SingleMatchMode()
        {
            Physics.FloorHeight = 0f;
            new GameObject("GameController", typeof(GameStart), typeof(MatchManager), typeof(BallsManager));
            var ball = new GameObject("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(BallBehaviour)) { tag = "ball" };
            ball.GetComponent<Rigidbody>().drag = 1.5f;
            ball.GetComponent<SphereCollider>().radius = 0.1f;
            new GameObject("Aim", typeof(CameraManager), typeof(CameraRotationInput));
            new GameObject("Main Camera", typeof(Camera), typeof(CameraHolder)) { tag = "MainCamera" };
            new GameObject("SkyCam", typeof(Camera), typeof(birdsEyeCamera));
            var window = new GameObject("PopUpWindow", typeof(PopUpWindow));
            window.SetActive(false);
            window.transform.SetParent(new GameObject("PopUps", typeof(PopUpsManger)).transform);
        }

        // A straight hole along +z from the tee at the origin: the cup 8 ahead, which a shot of about 0.8 power or more
        // reaches; out of bounds at both sides and beyond the cup.
        static GameObject PlaceholderLevel(string name, int par, string nextLevel, int nextHole) => EngineHost.BuildAsset(() =>
        {
            var root = new GameObject(name);
            var level = root.AddComponent<Level>();
            level.levName = name;
            level.par = par;
            level.nextLevel = nextLevel;
            level.nextHole = nextHole;
            Box<HoleController>(root, "Cup", new Vector3(0f, 0f, 8f), new Vector3(0.6f, 1f, 0.6f));
            Box<TerrainTrigger>(root, "OutLeft", new Vector3(-3f, 0f, 5f), new Vector3(2f, 2f, 30f));
            Box<TerrainTrigger>(root, "OutRight", new Vector3(3f, 0f, 5f), new Vector3(2f, 2f, 30f));
            Box<TerrainTrigger>(root, "OutFar", new Vector3(0f, 0f, 13f), new Vector3(8f, 2f, 2f));
            return root;
        });

        static void Box<T>(GameObject parent, string name, Vector3 position, Vector3 size) where T : Component
        {
            var box = new GameObject(name, typeof(BoxCollider), typeof(T));
            box.transform.SetParent(parent.transform, false);
            box.transform.localPosition = position;
            var collider = box.GetComponent<BoxCollider>();
            collider.size = size;
            collider.isTrigger = true;
        }
    }
}
