// The host's part of the game: the build list, and what each scene holds (its root objects and the few inspector values
// that a job needs). A scene whose scripts are not in the build yet holds nothing.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        public const string First = "MainMenu";

        public static void Register()
        {
            Resources.Register("River1_1", PlaceholderLevel("River1_1", 4, "River1_2", 2));
            EngineHost.AddScene(0, "Loader", () => { });
            EngineHost.AddScene(1, "MainMenu", () => { Managers(); MainMenu(); });
            EngineHost.AddScene(2, "SingleMatchMode", () => { SingleMatchMode(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(3, "MultiplayerMatchMode", MultiplayerMatchMode);
            EngineHost.AddScene(4, "Map", LevelLeaderboardWindow);
            EngineHost.AddScene(5, "TournamentLobby", () => { });
            EngineHost.AddScene(6, "HoleNOneMode", Ladder);
            EngineHost.AddScene(7, "ThreeStarMode", Ladder);
            EngineHost.AddScene(8, "BotScene", () => { });
        }

        // The persistent managers; on entering the menu again each keeps its first copy.
        static void Managers()
        {
            new GameObject("FacebookController", typeof(FacebookController));
            new GameObject("AvatarController", typeof(AvatarController));
            new GameObject("PlayFabManager", typeof(PlayFabManager));
        }

        // The menu (its multiplayer container picks a 1-vs-1 match type: MainMenu.PlayOneVsOne) and the direct-play
        // button with its room name field.
        static void MainMenu()
        {
            new GameObject("MainMenu", typeof(MainMenu), typeof(StoreManager));
            new GameObject("DirectMatchButton", typeof(DirectMatchButton));
        }

        // The level's leaderboard window (hidden until shown): five slots, each a friend's name, strokes, seconds and
        // picture, or (shown by the board for empty slots) an invite.
        static void LevelLeaderboardWindow()
        {
            const int slots = 5;
            var board = new GameObject("LevelLeaderboard", typeof(LevelLeaderboard)).GetComponent<LevelLeaderboard>();
            var window = Child(board.gameObject, "window");
            window.SetActive(false);
            var holders = new GameObject[slots];
            var invites = new GameObject[slots];
            var names = new Text[slots];
            var strokes = new Text[slots];
            var times = new Text[slots];
            var avatars = new Image[slots];
            for (int i = 0; i < slots; i++)
            {
                holders[i] = Child(window, "slot" + i);
                names[i] = Child(holders[i], "name").AddComponent<Text>();
                strokes[i] = Child(holders[i], "strokes").AddComponent<Text>();
                times[i] = Child(holders[i], "seconds").AddComponent<Text>();
                avatars[i] = Child(holders[i], "avatar").AddComponent<Image>();
                invites[i] = Child(window, "invite" + i);
                invites[i].SetActive(false);
                Child(invites[i], "label").AddComponent<Text>().text = "Invite";
            }
            Set(board, "_slotsAmount", slots);
            Set(board, "_leaderboardWindow", window);
            Set(board, "_levelNumber", Child(window, "title").AddComponent<Text>());
            Set(board, "_avatarHolders", holders);
            Set(board, "_inviteHolders", invites);
            Set(board, "_names", names);
            Set(board, "_strokes", strokes);
            Set(board, "_times", times);
            Set(board, "_avatars", avatars);
        }

        // The weekly ladder of the challenge modes: three rows.
        static void Ladder()
        {
            var ladder = new GameObject("LadderLeaderManager", typeof(LadderLeaderManager)).GetComponent<LadderLeaderManager>();
            for (int i = 0; i < 3; i++)
                ladder.leaderboardsItems.Add(Child(ladder.gameObject, "row" + i).AddComponent<LeaderboardItem>());
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // An inspector value of a private serialized field.
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        // A hole: GameStart loads the level prefab that PlayerPrefs "LevelPlaying" names; the ball, the aim and the cameras
        // stay in the scene.
        static void SingleMatchMode()
        {
            Physics.FloorHeight = 0f;
            new GameObject("GameController", typeof(GameStart), typeof(MatchManager), typeof(BallsManager));
            Ball("Ball", "ball");
            Cameras();
            new GameObject("SkyCam", typeof(Camera), typeof(birdsEyeCamera));
            PopUps();
        }

        static GameObject Ball(string name, string tag)
        {
            var ball = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider), typeof(BallBehaviour)) { tag = tag };
            ball.GetComponent<Rigidbody>().drag = 1.5f;
            ball.GetComponent<SphereCollider>().radius = 0.1f;
            return ball;
        }

        static void Cameras()
        {
            new GameObject("Aim", typeof(CameraManager), typeof(CameraRotationInput));
            new GameObject("Main Camera", typeof(Camera), typeof(CameraHolder)) { tag = "MainCamera" };
        }

        static void PopUps()
        {
            var window = new GameObject("PopUpWindow", typeof(PopUpWindow));
            window.SetActive(false);
            window.transform.SetParent(new GameObject("PopUps", typeof(PopUpsManger)).transform);
        }

        // A 1-vs-1 match on the level its match type gives: the connection, the match's rules (whose PhotonView
        // carries the turns and shots), both balls, the hit button and the three boosters, the connecting screen,
        // the score and the turn timers, the emoji chat and the end-of-match window with its rematch button.
        static void MultiplayerMatchMode()
        {
            Physics.FloorHeight = 0f;
            var match = new GameObject("MatchManager", typeof(PhotonView), typeof(MultiplayerMatchManager), typeof(BallsManager),
                typeof(LevelsManager), typeof(TimeManager), typeof(StoreManager));
            match.GetComponent<PhotonView>().viewID = 1;
            Set(new GameObject("Connection", typeof(OneVsOneConnectionManager)).GetComponent<OneVsOneConnectionManager>(), "photonVersion", "1");
            Set(match.GetComponent<BallsManager>(), "myBall", Ball("Ball", "ball").GetComponent<BallBehaviour>());
            Set(match.GetComponent<BallsManager>(), "otherBall", Ball("EnemyBall", "Untagged").GetComponent<BallBehaviour>());
            Cameras();
            PopUps();

            var hitButton = new GameObject("HitButton", typeof(HitButton)).GetComponent<HitButton>();
            Set(hitButton, "powerBarSpeed", 1f);
            Set(hitButton, "finalFillAmount", 1f);
            var boosters = new GameObject("Boosters", typeof(MultiPlayerBoostersPanel));
            var boosterObject = Child(boosters, "boosterObject");
            var buttons = new[] { BoostersInfo.BoosterType.chipBall, BoostersInfo.BoosterType.restart, BoostersInfo.BoosterType.speedBoost }
                .Select(type =>
                {
                    var button = Child(boosterObject, type.ToString()).AddComponent<InGameBoosterButton>();
                    button.boosterType = type;
                    return button;
                }).ToArray();
            Set(boosters.GetComponent<MultiPlayerBoostersPanel>(), "boosterObject", boosterObject);
            Set(boosters.GetComponent<MultiPlayerBoostersPanel>(), "buttons", buttons);
            new GameObject("BoosterHints", typeof(BoosterHintsPanel));

            var connecting = new GameObject("ConnectingCanvas", typeof(ConnectingCanvas)).GetComponent<ConnectingCanvas>();
            var background = Child(connecting.gameObject, "background");
            var backButton = Child(background, "backButton");
            Child(backButton, "label").AddComponent<Text>().text = "Cancel";
            var spinner = Child(background, "spinner").AddComponent<OppAvatarSpinner>();
            Set(spinner, "_spinSpeed", 2f);
            Set(spinner, "_minSpeed", 0.2f);
            Set(spinner, "_stopTime", 1f);
            var avatar = Child(spinner.gameObject, "_avatar");
            avatar.SetActive(false);
            Set(spinner, "_avatar", avatar.AddComponent<Image>());
            Set(connecting, "backgroundObject", background);
            Set(connecting, "text", Child(background, "text").AddComponent<Text>());
            Set(connecting, "backButton", backButton);
            Set(connecting, "_avatarSpinner", spinner);

            var canvas = new GameObject("InGameCanvas", typeof(InGameCanvas)).GetComponent<InGameCanvas>();
            Set(canvas, "myTrophy", Trophies(canvas.gameObject, "myTrophy"));
            Set(canvas, "opponentTrophy", Trophies(canvas.gameObject, "opponentTrophy"));
            new GameObject("MyTimer", typeof(MyTimer));
            new GameObject("OppTimer", typeof(OppTimer));

            var chat = new GameObject("ChatPanel", typeof(ChatPanel)).GetComponent<ChatPanel>();
            Set(chat, "chatItems", new[] { "smile", "laugh", "wow", "angry" }
                .Select((name, i) => new ChatItem { index = i, sprite = new Sprite { name = name } }).ToList());
            var chatManager = new GameObject("InGameChatManager", typeof(PhotonView), typeof(InGameChatManager));
            chatManager.GetComponent<PhotonView>().viewID = 2;

            var ended = new GameObject("MatchEndedCanvas", typeof(MatchEndedCanvas)).GetComponent<MatchEndedCanvas>();
            var window = Child(ended.gameObject, "WinGameWindow");
            window.SetActive(false);
            window.AddComponent<PhotonView>().viewID = 3;
            Set(ended, "multiplayerWinWindow", window.AddComponent<WinGameWindow>());
            window.AddComponent<RestartMatchLogic>();
        }

        // Two trophies a player, shown one a game won.
        static GameObject[] Trophies(GameObject canvas, string name) => Enumerable.Range(0, 2).Select(i =>
        {
            var trophy = Child(canvas, name + i);
            trophy.AddComponent<Text>().text = "Trophy";
            trophy.SetActive(false);
            return trophy;
        }).ToArray();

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
