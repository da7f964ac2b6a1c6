// The host's part of the game: the build list, and what each scene holds (its root objects and the few inspector values
// that a job needs). A scene whose scripts are not in the build yet holds nothing.
using System.Linq;
using System.Reflection;
using ExaGames.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        public const string First = "MainMenu";

        public static void Register()
        {
            for (int i = 1; i <= 4; i++)
                Resources.Register("River1_" + i, PlaceholderLevel("River1_" + i, 4, "River1_" + (i + 1), i + 1));
            EngineHost.AddScene(0, "Loader", Loader);
            EngineHost.AddScene(1, "MainMenu", () => { Managers(); Screens(); Menu(); });
            EngineHost.AddScene(2, "SingleMatchMode", () => { Screens(); SingleMatchMode(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(3, "MultiplayerMatchMode", () => { });
            EngineHost.AddScene(4, "Map", () => { Screens(); Map(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(5, "TournamentLobby", () => { });
            EngineHost.AddScene(6, "HoleNOneMode", Ladder);
            EngineHost.AddScene(7, "ThreeStarMode", Ladder);
            EngineHost.AddScene(8, "BotScene", () => { });
        }

        // The scene the device opens first: the ad and Seeds listeners, which live on through every scene (they keep no
        // single copy of themselves, so only this scene, built once, holds them).
        static void Loader()
        {
            new GameObject("MasterAdLister", typeof(MasterAdLister));
            new GameObject("SeedsObject", typeof(SeedsObject));
        }

        // The persistent managers; on entering the menu again each keeps its first copy.
        static void Managers()
        {
            new GameObject("FacebookController", typeof(FacebookController));
            new GameObject("AvatarController", typeof(AvatarController));
            new GameObject("PlayFabManager", typeof(PlayFabManager));
        }

        // What every screen holds: the lives, the balances, the store's purchaser, the popup window and the shop (a hidden
        // window with a titled panel per tab: the star products; the star exchange and the products for boosters, and for
        // lives with the lives wheel; the balls and lazer tabs sell nothing here).
        static void Screens()
        {
            new GameObject("LivesManager", typeof(LivesManager));
            new GameObject("StoreManager", typeof(StoreManager));
            new GameObject("Purchaser", typeof(Purchaser));
            var window = new GameObject("PopUpWindow", typeof(PopUpWindow));
            window.SetActive(false);
            window.transform.SetParent(new GameObject("PopUps", typeof(PopUpsManger)).transform);
            var shop = new GameObject("Shop", typeof(ShopPanel), typeof(Shop)).GetComponent<ShopPanel>();
            var shopWindow = Hidden(shop.gameObject, "ShopWindow");
            Set(shop, "mainShopWindow", shopWindow);
            var tabs = new[] { "Stars", "Boosters", "Lives", "Balls", "Lazer" }.Select(tab => Label(Hidden(shopWindow, tab), "tab", tab)).ToArray();
            Set(shop, "tabPanels", tabs);
            ShopElements(tabs[0], ShopElement.ElementType.buyCoins, "com.gm.50stars", "com.gm.125stars", "com.gm.500stars", "com.gm.15000stars", "com.gm.100000stars");
            ShopElements(tabs[1], ShopElement.ElementType.convertCoins, "BoostersStars");
            ShopElements(tabs[1], ShopElement.ElementType.buyTokens, "com.gm.10boosters", "com.gm.20boosters", "com.gm.50boosters", "com.gm.infiniteboosters");
            ShopElements(tabs[2], ShopElement.ElementType.convertCoins, "LivesStars");
            ShopElements(tabs[2], ShopElement.ElementType.buyLives, "com.gm.15lives", "com.gm.30lives", "com.gm.infinitelives", "com.gm.doublelives");
            var wheel = Child(tabs[2], "LivesWheel").AddComponent<LivesWheelManager>();
            wheel.Sectors = new UnityAction[] { wheel.RewardRefill, wheel.RewardHours }.Select(reward =>
            {
                var sector = new LivesWheelSector { RewardCallback = new UnityEvent() };
                sector.RewardCallback.AddListener(reward);
                return sector;
            }).ToArray();
        }

        // A tab's shop elements: each shows its id, on an object named after the id's last part (com.gm.50stars: 50stars).
        static void ShopElements(GameObject tab, ShopElement.ElementType type, params string[] ids)
        {
            foreach (var id in ids)
            {
                var element = Child(tab, id.Substring(id.LastIndexOf('.') + 1));
                element.AddComponent<Text>().text = id;
                var shopElement = element.AddComponent<ShopElement>();
                shopElement.elementType = type;
                shopElement.shopId = id;
            }
        }

        // The main menu: the balances, the mode buttons and the player's level shown; the mode containers, settings,
        // options menu, loading panel and the player-level windows hidden.
        static void Menu()
        {
            var menu = new GameObject("MainMenu", typeof(MainMenu)).GetComponent<MainMenu>();
            var root = menu.gameObject;
            menu.TopCenterContainer = Child(root, "TopCenterContainer");
            Under(menu.TopCenterContainer, menu, "starText", "boosterText");
            menu.infiniteBoosterImage = Hidden(menu.TopCenterContainer, "infiniteBoosterImage");
            menu.ButtonCenterContain = Child(root, "ButtonCenterContain");
            foreach (var mode in new[] { "Single player", "Multiplayer", "Tournament" }) Label(menu.ButtonCenterContain, "button", mode);
            menu.LevelUpContainer = Child(root, "LevelUpContainer");
            menu.MultiplayerContainer = Label(Hidden(root, "MultiplayerContainer"), "title", "1 vs 1");
            menu.TournamentContainer = Label(Hidden(root, "TournamentContainer"), "title", "Tournament");
            menu.SettingsContainer = Label(Hidden(root, "SettingsContainer"), "title", "Settings");
            menu.loadingPanel = Label(Hidden(root, "loadingPanel"), "label", "Loading...");
            // SettingPanel sits on an active object so that it applies the saved volume at start; its slider is in the settings.
            Child(root, "SettingPanel").AddComponent<SettingPanel>().soundSlider = Child(menu.SettingsContainer, "soundSlider").AddComponent<Slider>();
            var options = Child(root, "Options").AddComponent<MenuOptionsPanel>();
            Set(options, "menuWindow", Label(Hidden(options.gameObject, "menuWindow"), "title", "Options"));
            root.AddComponent<ExitWindowManager>();

            var progress = new GameObject("LevelProgress", typeof(LevelProgressController)).GetComponent<LevelProgressController>();
            Set(progress, "_rewardData", Rewards());
            Under(menu.LevelUpContainer, progress, "_profileUsernameInfo", "_profileStarInfo", "_profileBarInfo");
            var window = Hidden(progress.gameObject, "_levelProgressWindow");
            Set(progress, "_levelProgressWindow", window);
            Under(window, progress, "_connectStatus", "_profileUsernameWindow",
                "_profileStarWindow", "_profileBarWindow", "_starsAmount", "_boostersAmount", "_starsCollectedLable", "_levelsPassedLable",
                "_tournamentsWon", "_percentWon", "_longWinStreak", "_holeInOneCount");
            CongratsWindow(progress);
        }

        // The player-level table: 10 XP a star; the next level needs 50 XP times the current one and pays 50 stars and 2 boosters.
        static RewardSystem Rewards()
        {
            var rewards = ScriptableObject.CreateInstance<RewardSystem>();
            rewards._levelAmount = 152;
            rewards._xpPerStar = 10;
            rewards._requiredXPPerLevel = Enumerable.Range(0, 40).Select(level => 50 * level).ToArray();
            rewards._starRewards = Enumerable.Repeat(50, 40).ToArray();
            rewards._energyRewards = Enumerable.Repeat(2, 40).ToArray();
            return rewards;
        }

        // A player-level controller's hidden congratulations window: the new level and its rewards.
        static void CongratsWindow(Component progress)
        {
            var window = Hidden(progress.gameObject, "_congratsWindow");
            Set(progress, "_congratsWindow", window);
            Under(window, progress, "_congratsMessage", "_starsRewardMessage", "_boosterRewardMessage");
        }

        // The level map: the booster count and the icons of levels 1 to 4 (each with its three stars) on the map; the grey
        // and loading windows hidden; the player level's congratulations window.
        static void Map()
        {
            var map = new GameObject("MapCanvasGUI", typeof(MapCanvasGUI)).GetComponent<MapCanvasGUI>();
            map.mapObject = Child(map.gameObject, "mapObject");
            map.infiniteBoosterImage = Hidden(map.gameObject, "infiniteBoosterImage");
            Set(map, "_greyWindow", Hidden(map.gameObject, "_greyWindow"));
            Set(map, "_loadingWindow", Hidden(map.gameObject, "_loadingWindow"));
            for (int n = 1; n <= 4; n++)
            {
                var icon = Child(map.mapObject, "Level" + n).AddComponent<MapLevelUI>();
                icon.levelNumber = n;
                icon.mapPage = 1;
                icon.Sender = "River1_" + n;
                Set(icon, "stars", Enumerable.Range(0, 3).Select(i => Label(Child(icon.gameObject, "star"), "Level" + icon.levelNumber + " star", "*")).ToArray());
            }
            var progress = new GameObject("LevelProgress", typeof(LevelProgressControllerMap)).GetComponent<LevelProgressControllerMap>();
            Set(progress, "_rewardData", Rewards());
            CongratsWindow(progress);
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

        static GameObject Hidden(GameObject parent, string name)
        {
            var go = Child(parent, name);
            go.SetActive(false);
            return go;
        }

        // A text on the parent; returns the parent.
        static GameObject Label(GameObject parent, string name, string text)
        {
            Child(parent, name).AddComponent<Text>().text = text;
            return parent;
        }

        // Inspector references made on the parent: each field gets a child named after it with a component of its type.
        static void Under(GameObject parent, Component target, params string[] fields)
        {
            foreach (var name in fields)
            {
                var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                field.SetValue(target, Child(parent, name).AddComponent(field.FieldType));
            }
        }

        // An inspector value of a private serialized field.
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        // A hole: GameStart loads the level prefab that PlayerPrefs "LevelPlaying" names; the ball, the aim, the cameras,
        // the HUD (par, shots, best, next hole, the hit button and the boosters), the finish, fail, numbers and menu panels
        // and the first hole's tutorial stay in the scene.
        static void SingleMatchMode()
        {
            Physics.FloorHeight = 0f;
            var gc = new GameObject("GameController", typeof(GameStart), typeof(MatchManager), typeof(BallsManager), typeof(GameController)).GetComponent<GameController>();
            var hud = Child(gc.gameObject, "HUD");
            gc.guiObjects = new[] { hud };
            Under(hud, gc, "parTextMesh", "shotTextMesh", "bestText", "nextLevel", "nextHole");
            var hit = Child(hud, "HitButton").AddComponent<HitButton>();
            Set(hit, "powerBarSpeed", 1f);
            Set(hit, "finalFillAmount", 1f);
            var boosters = Child(hud, "Boosters").AddComponent<InGameBoostersPanel>();
            Under(boosters.gameObject, gc, "inGameboosterText");
            Set(boosters, "buttons", new[] { "Chip", "Restart", "SpeedUp", "StopBall" }.Select((name, type) =>
            {
                var button = Child(boosters.gameObject, name).AddComponent<InGameBoosterButton>();
                button.boosterType = (BoostersInfo.BoosterType)type;
                return button;
            }).ToArray());
            gc.finishGO = Label(Hidden(gc.gameObject, "Finish"), "title", "Hole complete");
            Under(gc.finishGO, gc, "starReceivedText");
            gc.failGO = Label(Hidden(gc.gameObject, "Fail"), "title", "Too many shots");
            Under(gc.failGO, gc, "failLivesText", "minusOneText");
            gc.numbersPanel = Hidden(gc.gameObject, "numbersPanel");
            Under(gc.numbersPanel, gc, "starText", "boosterText");
            gc.menuObject = Label(Hidden(gc.gameObject, "menuObject"), "title", "Menu");
            Label(new GameObject("Tutorial", typeof(Tut)), "tutorial", "Tap the hit button to start the power bar, tap again to shoot");
            var ball = new GameObject("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(BallBehaviour)) { tag = "ball" };
            ball.GetComponent<Rigidbody>().drag = 1.5f;
            ball.GetComponent<SphereCollider>().radius = 0.1f;
            new GameObject("Aim", typeof(CameraManager), typeof(CameraRotationInput));
            new GameObject("Main Camera", typeof(Camera), typeof(CameraHolder)) { tag = "MainCamera" };
            gc.skyCam = new GameObject("SkyCam", typeof(Camera), typeof(birdsEyeCamera));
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
            Box<GameOverTrigger>(root, "OutRight", new Vector3(3f, 0f, 5f), new Vector3(2f, 2f, 30f));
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
