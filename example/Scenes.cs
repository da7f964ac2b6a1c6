// The host's part of the game: the build list, and what each scene holds (its root objects and the few inspector values
// that a job needs). A scene whose scripts are not in the build yet holds nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using ELVONO;
using ELVONO.UI.Components;
using ELVONO.UI.Core;
using ExaGames.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        public const string First = "MainMenu";

        public static void Register()
        {
            // The map's River1_1..River1_4 and the courses the challenges load by name (StarChallengeControl's lists,
            // HNOChallengeControl's par 2 courses): every hole is the placeholder hole; the star challenge's two skies.
            foreach (var course in new[] { "River1", "Beach1", "Space1", "Desert1", "River3", "Desert2", "Beach3", "River5", "Beach4",
                "Beach6", "Castle2", "Castle4", "Desert5", "River2", "River4", "Beach2", "Desert3", "Desert4", "Space4", "Castle1", "Castle3" })
                for (int i = 1; i <= 8; i++)
                    Resources.Register(course + "_" + i, PlaceholderLevel(course + "_" + i, 4, course + "_" + (i + 1), i + 1));
            foreach (var sky in new[] { "Space", "Beach" }) Resources.Register(sky, new Material { name = sky });
            ChatCells();
            EngineHost.AddScene(0, "Loader", Loader);
            EngineHost.AddScene(1, "MainMenu", () => { Managers(); Screens(); Menu(); });
            EngineHost.AddScene(2, "SingleMatchMode", () => { Screens(); SingleMatchMode(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(3, "MultiplayerMatchMode", () => { Screens(); MultiplayerMatchMode(); });
            EngineHost.AddScene(4, "Map", () => { Screens(); Map(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(5, "TournamentLobby", () => { Screens(); TournamentLobby(); });
            EngineHost.AddScene(6, "HoleNOneMode", () => { Screens(); HoleNOneMode(); });
            EngineHost.AddScene(7, "ThreeStarMode", () => { Screens(); ThreeStarMode(); });
            EngineHost.AddScene(8, "BotScene", () => { Screens(); MultiplayerMatchMode(typeof(BotMatchManager)); Bot(); });
        }

        // The scene the device opens first: the ad and Seeds listeners and the chat window with its friend challenge, which
        // live on through every scene (they keep no single copy of themselves, ElvonoChallenge taking its Instance in Start,
        // so only this scene, built once, holds them).
        static void Loader()
        {
            new GameObject("MasterAdLister", typeof(MasterAdLister));
            new GameObject("MasterAdListener", typeof(MasterAdListener));
            new GameObject("SeedsObject", typeof(SeedsObject));
            ChatWindow();
        }

        // The persistent managers; on entering the menu again each keeps its first copy.
        static void Managers()
        {
            new GameObject("FacebookController", typeof(FacebookController));
            new GameObject("AvatarController", typeof(AvatarController));
            new GameObject("PlayFabManager", typeof(PlayFabManager));
            new GameObject("ElvonoManager", typeof(ElvonoManager));
            ChallengePicker();
        }

        // The chat window (FIZZUISDK, kept across scenes) with the friend challenge that its profile card passes users to:
        // its screens start hidden; LaunchElvono shows the conversations. The profile card's buttons show their state in their
        // image; its backdrop closes it on a touch.
        static void ChatWindow()
        {
            var root = new GameObject("ChatWindow", typeof(FIZZUISDK), typeof(UICanvasScaler), typeof(UIEmojiHelper), typeof(ElvonoChallenge));
            var sdk = root.GetComponent<FIZZUISDK>();
            Set(sdk, "mainView", Screen<UIMessageView>(root));
            var profile = Screen<UIProfile>(root);
            foreach (var button in profile.GetComponentsInChildren<Button>(true)) button.gameObject.AddComponent<Image>();
            var overlay = Child(profile.gameObject, "overlayImage").AddComponent<EventTrigger>();
            overlay.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
            Set(profile, "overlayImage", overlay.gameObject.AddComponent<Image>());
            Set(sdk, "profileView", profile);
            foreach (var field in new[] { "groupChatView", "userSettingsView", "blockedUsersView", "searchView", "avatarSelectionView",
                "groupSettingsView", "groupMembersView", "groupPasswordView", "groupRequestsView", "alertView", "toastView", "actionMenu" })
                Set(sdk, field, Screen(root, sdk.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType));
            Parts(sdk);
        }

        // The challenge's picker (kept across scenes; ElvonoSelectCanvas is its cancel), hidden until a challenge is made: a
        // stake for each 1-vs-1 match type, on an object named after its price (Stake100).
        static void ChallengePicker()
        {
            var picker = new GameObject("ChallengePicker", typeof(ElvonoChallengeSelectCanvas), typeof(ElvonoSelectCanvas)).GetComponent<ElvonoChallengeSelectCanvas>();
            picker.Background = Hidden(picker.gameObject, "Background");
            picker.HeadsUpScroll = Hidden(picker.gameObject, "HeadsUpScroll");
            foreach (var match in MatchInfo.oneVsOneMatches)
            {
                var item = Label(Child(picker.HeadsUpScroll, "Stake" + match.price), "stake", match.price + " Stars").AddComponent<ElvonoChallengeSelectItem>();
                item.matchTypeId = match.matchTypeId;
            }
        }

        static bool Encloses(Component piece, Type type)
        {
            for (var t = piece.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent(type) != null) return true;
            return false;
        }

        static Component Screen(GameObject root, Type type)
        {
            var screen = Child(root, type.Name);
            screen.SetActive(false);
            return Parts(screen.AddComponent(type));
        }

        static T Screen<T>(GameObject root) where T : Component => (T)Screen(root, typeof(T));

        // The row prefabs that the chat screens load from Resources.
        static void ChatCells()
        {
            Cell(Chat("UIGroupCellView"), "Widgets/Groups/GroupCellView");
            Cell(typeof(UIGroupJoinCellView), "Widgets/Groups/JoinGroupCellView");
            Cell(typeof(UIGroupMemberCellView), "Widgets/Groups/GroupMemberCellView");
            Cell(typeof(UIRelationshipFriendUserCell), "Widgets/RelationshipCells/FriendUserCell");
            Cell(typeof(UIRelationshipFavoriteFriendUserCell), "Widgets/RelationshipCells/FavoriteFriendUserCell");
            Cell(typeof(UIRelationshipBlockedUserCell), "Widgets/RelationshipCells/BlockedUserCell");
            Cell(typeof(UIRequestHeader), "Widgets/Requests/RequestHeaderCell");
            Cell(typeof(UIRequestSentCell), "Widgets/Requests/RequestSentCell");
            Cell(typeof(UIRequestReceivedCell), "Widgets/Requests/RequestReceivedCell");
        }

        static void Cell(Type type, string path) =>
            Resources.Register(path, EngineHost.BuildAsset(() => Parts(new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(Button), type).GetComponent(type)).gameObject));

        static Type Chat(string name) => typeof(FIZZUISDK).Assembly.GetType("ELVONO.UI.Components." + name);

        // Rows and tabs that are their own button (their scripts take the Button on their object).
        static readonly HashSet<Type> Pressed = new HashSet<Type>
            { typeof(Button), typeof(UIActionMenuItem), typeof(UIAvatarSelectionCellView), typeof(UISearchUserCellView), Chat("UIGroupCellView") };

        // A chat piece's own parts, as its prefab holds them: each unset serialized field of a chat type gets a child of its
        // own (the serializer would hand it the scene's first object of that type; a field of an enclosing piece's type is
        // that piece, left to the serializer), and so do an image named as a button's
        // (with its Button) and a button (with its label).
        static T Parts<T>(T owner) where T : Component
        {
            for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute));
                    bool chatType = (f.FieldType.Namespace ?? "").StartsWith("ELVONO");
                    bool buttonImage = f.FieldType == typeof(Image) && f.Name.Contains("Button");
                    bool tab = f.FieldType == typeof(Button);
                    if (!serialized || f.GetValue(owner) != null || !typeof(Component).IsAssignableFrom(f.FieldType) || !(chatType || buttonImage || tab)
                        || Encloses(owner, f.FieldType))
                        continue;
                    var part = new GameObject(f.Name, typeof(RectTransform));
                    part.transform.SetParent(owner.transform, false);
                    if (Pressed.Contains(f.FieldType) || buttonImage) part.AddComponent<Button>();
                    if (tab) part.AddComponent<Text>();
                    var component = part.GetComponent(f.FieldType) ?? part.AddComponent(f.FieldType);
                    f.SetValue(owner, component);
                    Parts(component);
                }
            return owner;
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
            FriendSlots(menu.MultiplayerContainer);
            menu.TournamentContainer = Label(Hidden(root, "TournamentContainer"), "title", "Tournament");
            menu.SettingsContainer = Label(Hidden(root, "SettingsContainer"), "title", "Settings");
            menu.loadingPanel = Label(Hidden(root, "loadingPanel"), "label", "Loading...");
            // SettingPanel sits on an active object so that it applies the saved volume at start; its slider is in the settings.
            Child(root, "SettingPanel").AddComponent<SettingPanel>().soundSlider = Child(menu.SettingsContainer, "soundSlider").AddComponent<Slider>();
            var options = Child(root, "Options").AddComponent<MenuOptionsPanel>();
            Set(options, "menuWindow", Label(Hidden(options.gameObject, "menuWindow"), "title", "Options"));
            root.AddComponent<ExitWindowManager>();
            new GameObject("DirectMatchButton", typeof(DirectMatchButton));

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

        // The Facebook friends to challenge, in the 1-vs-1 container: a slot (copied for each further friend) with the friend's
        // name, picture and online or offline mark, and the note shown while there are none.
        static void FriendSlots(GameObject container)
        {
            var controller = Child(container, "FBChallengeSlots").AddComponent<FBChallengeSlotController>();
            var slots = Child(controller.gameObject, "slots");
            Set(controller, "m_SlotRoot", slots.transform);
            Set(controller, "m_NoFacebookFriendsIndicator", Label(Hidden(controller.gameObject, "noFriends"), "label", "No Facebook friends yet"));
            var slot = Child(slots, "FriendSlot").AddComponent<FBFriendSlotUI>();
            Under(slot.gameObject, slot, "m_AvatarPic", "m_FacebookName");
            Set(slot, "m_OnlineIndicator", Label(Hidden(slot.gameObject, "online"), "label", "online"));
            Set(slot, "m_OfflineIndicator", Label(Hidden(slot.gameObject, "offline"), "label", "offline"));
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
        static GameObject Ladder()
        {
            var ladder = new GameObject("LadderLeaderManager", typeof(LadderLeaderManager)).GetComponent<LadderLeaderManager>();
            for (int i = 0; i < 3; i++)
                ladder.leaderboardsItems.Add(Child(ladder.gameObject, "row" + i).AddComponent<LeaderboardItem>());
            return ladder.gameObject;
        }

        // The hole-in-one challenge: HNOChallengeControl loads a course; three balls a hole (the ball icons), its tutorial.
        static void HoleNOneMode()
        {
            var (control, hud) = Challenge<HNOChallengeControl, HNOUIControlScript>(MatchInfo.MultiplayerType.holeOne, 100, "Hole in one!", "RetryObject", "_finishLeaderboard", "boosterText");
            Set(control, "ballImages", Enumerable.Range(0, 3).Select(i => Label(Child(hud, "balls"), "ball", "o")).ToArray());
            Label(new GameObject("Tutorial", typeof(HoleOneTut)), "tutorial", "Hole each course in one shot; you have three balls");
        }

        // The three-star challenge: StarChallengeControl loads a course; the shots and the limit (par - 1) shown.
        static void ThreeStarMode()
        {
            var (control, hud) = Challenge<StarChallengeControl, ThreeStarControlScript>(MatchInfo.MultiplayerType.threeStar, 50, "Three stars!", "_retryObject", "_finishLeader", "inGameboosterText");
            Under(hud, control, "shotTextMesh", "levelParText");
        }

        // A challenge scene: the match type its ad rescue asks for (SettingsOverride), its loader and controller on the match's object (MatchManager sends GameOver there), the prize
        // table (each stage doubles, from the first amount), the hole parts, and the controller's panels: the HUD (streak,
        // prize, bird's-eye buttons, the hit button's panel), and hidden: the balances, the rescue offer, the retry banner,
        // the finish (title, streak, prize, double-up offer; the ladder is its leaderboard) and the fail screen.
        static (Component control, GameObject hud) Challenge<TLoader, TControl>(MatchInfo.MultiplayerType type, int firstAmount, string title, string retry, string ladder, string boosters)
        {
            var settings = new GameObject("SettingsOverride").AddComponent<SettingsOverride>();
            settings.MultiplayerTypeOverride = true;
            settings.MultiplayerType = type;
            var control = new GameObject("Challenge", typeof(MatchManager), typeof(BallsManager), typeof(TLoader), typeof(TControl)).GetComponent(typeof(TControl));
            var root = control.gameObject;
            var amounts = ScriptableObject.CreateInstance<StageAmounts>();
            amounts.winAmount = Enumerable.Range(0, 20).Select(i => firstAmount << i).ToArray();
            Set(control, "stageAmountInts", amounts);
            var hud = Child(root, "HUD");
            var buttons = Child(hud, "buttonPanel");
            HitButton(buttons);
            var currency = Hidden(root, "currencyContain");
            var finish = Label(Hidden(root, "Finish"), "title", title);
            var fail = Label(Hidden(root, "Fail"), "title", "Streak over");
            Set(control, "scoreTextContain", hud);
            Set(control, "buttonPanel", buttons);
            Set(control, "currencyContain", currency);
            Set(control, "finishGO", finish);
            Set(control, "failGO", fail);
            Set(control, "SaveContain", Label(Hidden(root, "SaveContain"), "title", "Save your streak?"));
            Set(control, retry, Label(Hidden(root, "Retry"), "title", "Try again"));
            Set(control, ladder, Ladder());
            Set(control, "streakIntText", new[] { Text(hud, "streak"), Text(finish, "streak"), Text(fail, "streak") });
            Set(control, "prizeIntText", new[] { Text(hud, "prize"), Text(finish, "prize") });
            Under(finish, control, "DoubleUpText");
            Under(currency, control, "totalStarText", boosters);
            Set(control, "birdButton", new[] { Child(hud, "birdEyeOn"), Hidden(hud, "birdEyeOff") });
            Set(control, "skyCam", Hidden(root, "SkyCam"));
            Set(control, "Cam", HoleParts());
            return (control, hud);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static Text Text(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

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
            var gc = new GameObject("GameController", typeof(GameStart), typeof(MatchManager), typeof(BallsManager), typeof(GameController)).GetComponent<GameController>();
            var hud = Child(gc.gameObject, "HUD");
            gc.guiObjects = new[] { hud };
            Under(hud, gc, "parTextMesh", "shotTextMesh", "bestText", "nextLevel", "nextHole");
            HitButton(hud);
            var boosters = Child(hud, "Boosters").AddComponent<InGameBoostersPanel>();
            Under(boosters.gameObject, gc, "inGameboosterText");
            Set(boosters, "buttons", new[] { "Chip", "Restart", "SpeedUp", "StopBall" }.Select((name, type) =>
            {
                var button = Child(boosters.gameObject, name).AddComponent<InGameBoosterButton>();
                button.boosterType = (BoostersInfo.BoosterType)type;
                return button;
            }).ToArray());
            gc.finishGO = Label(Hidden(gc.gameObject, "Finish"), "title", "Hole complete");
            // The finish's stars fly in (DOTween animations the controller plays by id); as each lands, its event calls the star's sound.
            foreach (var (id, landed) in new (string, Action)[] { ("StarOne", gc.StarSound1), ("StarTwo", gc.StarSound2), ("StarThree", gc.StarSound3) })
                DOTween.Register(Child(gc.finishGO, id).transform.DOLocalMoveX(100f, 0.5f).OnComplete(landed), id);
            Under(gc.finishGO, gc, "starReceivedText");
            gc.failGO = Label(Hidden(gc.gameObject, "Fail"), "title", "Too many shots");
            Under(gc.failGO, gc, "failLivesText", "minusOneText");
            gc.numbersPanel = Hidden(gc.gameObject, "numbersPanel");
            Under(gc.numbersPanel, gc, "starText", "boosterText");
            gc.menuObject = Label(Hidden(gc.gameObject, "menuObject"), "title", "Menu");
            Label(new GameObject("Tutorial", typeof(Tut)), "tutorial", "Tap the hit button to start the power bar, tap again to shoot");
            HoleParts();
            gc.skyCam = new GameObject("SkyCam", typeof(Camera), typeof(birdsEyeCamera));
        }

        // The hit button: its power bar runs from 0 to 1 in a second and back.
        static void HitButton(GameObject parent)
        {
            var hit = Child(parent, "HitButton").AddComponent<HitButton>();
            Set(hit, "powerBarSpeed", 1f);
            Set(hit, "finalFillAmount", 1f);
        }

        // What every hole holds besides its controller: the ground, the ball, the aim and the camera behind the ball (returned).
        static GameObject HoleParts()
        {
            Physics.FloorHeight = 0f;
            Ball("Ball", "ball");
            new GameObject("Aim", typeof(CameraManager), typeof(CameraRotationInput));
            return new GameObject("Main Camera", typeof(Camera), typeof(CameraHolder)) { tag = "MainCamera" };
        }

        // A 1-vs-1 match on the level its match type gives: both connections (a tournament match's, with its timer, and the
        // 1-vs-1's; the game runs the one its match needs), the match's rules (whose PhotonView carries the turns and shots),
        // both balls, the hit button and the three boosters, the connecting screen, the score and the turn timers, the emoji
        // chat and the end-of-match window with its rematch button.
        static void MultiplayerMatchMode(Type manager = null)
        {
            var match = new GameObject("MatchManager", typeof(PhotonView), manager ?? typeof(MultiplayerMatchManager), typeof(BallsManager),
                typeof(LevelsManager), typeof(TimeManager));
            match.GetComponent<PhotonView>().viewID = 1;
            Set(new GameObject("TournamentConnection", typeof(TournamentConnectionManager), typeof(TournamentMatchTimer)).GetComponent<TournamentConnectionManager>(), "_gameVersion", "1");
            Set(new GameObject("Connection", typeof(OneVsOneConnectionManager)).GetComponent<OneVsOneConnectionManager>(), "photonVersion", "1");
            HoleParts();
            Set(match.GetComponent<BallsManager>(), "myBall", GameObject.Find("Ball").GetComponent<BallBehaviour>());
            Set(match.GetComponent<BallsManager>(), "otherBall", Ball("EnemyBall", "Untagged").GetComponent<BallBehaviour>());
            HitButton(new GameObject("HUD"));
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

        // The tournament lobby (LobbyController, LobbyModel and LobbyView with its PhotonView): two players start, paired into
        // one match; its winner is alone in the next stages' two slots, so each round timer (5 s) runs out and he passes on,
        // to the prize after the final's. The ladder's slots of each stage; the timers and the win panel hidden.
        static void TournamentLobby()
        {
            var lobby = new GameObject("Lobby", typeof(PhotonView), typeof(LobbyModel), typeof(LobbyView), typeof(LobbyController));
            var model = lobby.GetComponent<LobbyModel>();
            Set(model, "_gameVesion", "1");
            Set(model, "_tournamentKey", "tkey");
            model._maxPlayers = model._semiFinalPlayers = model._finalPlayers = 2;
            model._startMatchTimeout = 3f;
            model._waitMessage = "Waiting...";
            var view = lobby.GetComponent<LobbyView>();
            foreach (var stage in new[] { "start", "semiFinal", "final" })
                Set(view, "_" + stage + "Positions", Enumerable.Range(0, 2).Select(i =>
                {
                    var slot = Child(lobby, stage + i).AddComponent<LadderPositionView>();
                    Set(slot, "_username", slot.gameObject.AddComponent<Text>());
                    return slot;
                }).ToArray());
            var round = Hidden(lobby, "roundTimer").AddComponent<RoundTimer>();
            Set(round, "_defaultTimeout", 5f);
            Set(round, "_timerLable", round.gameObject.AddComponent<Text>());
            Set(view, "_roundStartTimer", round.gameObject);
            var start = Hidden(lobby, "matchStartTimer");
            start.AddComponent<Text>();
            Set(view, "_matchStartTimer", start.AddComponent<MatchStartTimer>());
            Set(view, "_bakcButton", Label(Child(lobby, "backButton"), "label", "Back"));
            Set(view, "_winPanel", Label(Hidden(lobby, "winPanel"), "title", "You won the tournament!"));
        }

        // The computer opponent (the bot match's other ball) and its one profile, a beginner.
        static void Bot()
        {
            var profile = ScriptableObject.CreateInstance<GolfBotData>();
            profile.Aggression = 0.5f;
            profile.AimAccuracy = 0.8f;
            profile.PowerAccuracy = 0.6f;
            new GameObject("GolfBot", typeof(GolfBot), typeof(GolfBotManager)).GetComponent<GolfBotManager>().DefaultBot = profile;
        }

        // Two trophies a player, shown one a game won.
        static GameObject[] Trophies(GameObject canvas, string name) => Enumerable.Range(0, 2).Select(i =>
        {
            var trophy = Child(canvas, name + i);
            trophy.AddComponent<Text>().text = "Trophy";
            trophy.SetActive(false);
            return trophy;
        }).ToArray();

        static GameObject Ball(string name, string tag)
        {
            var ball = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider), typeof(BallBehaviour)) { tag = tag };
            ball.GetComponent<Rigidbody>().drag = 1.5f;
            ball.GetComponent<SphereCollider>().radius = 0.1f;
            return ball;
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
            // What the golf bot knows of the hole: one zone, whose one target lies on the cup and carries the power that
            // reaches it from the tee, as an authored hole's targets carry theirs (the bot's own power for a cup target,
            // (distance / 80)^4, is made for the real holes).
            var zone = Child(Child(root, "AI"), "Zone");
            zone.transform.parent.gameObject.AddComponent<AI_LevelData>();
            zone.AddComponent<AI_Zone>();
            var cup = Child(zone, "CupTarget").AddComponent<AI_Target>();
            cup.HitPower = 0.9f;
            cup.OverrideBotHitPower = true;
            cup.transform.localPosition = new Vector3(0f, 0f, 8f);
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
