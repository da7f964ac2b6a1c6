// The host's part of the game: the build list, and what each scene holds (its root objects and the few inspector values
// that a job needs). A scene whose scripts are not in the build yet holds nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using ELVONO;
using ELVONO.UI.Components;
using ELVONO.UI.Core;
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
            ChatCells();
            EngineHost.AddScene(0, "Loader", () => { });
            EngineHost.AddScene(1, "MainMenu", Managers);
            EngineHost.AddScene(2, "SingleMatchMode", () => { SingleMatchMode(); LevelLeaderboardWindow(); });
            EngineHost.AddScene(3, "MultiplayerMatchMode", () => { });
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
            ChatWindow();
            ChatSignIn();
        }

        // ElvonoManager (out of the build until ElvonoChallenge joins) signs in to chat once the PlayFab login has given
        // UserInfo.ID; until it joins, the start takes that one step for it, as its Start does.
        static void ChatSignIn()
        {
            Action signIn = null;
            signIn = () =>
            {
                if (string.IsNullOrEmpty(UserInfo.ID)) return;
                EngineHost.Frame -= signIn;
                ELVONOInitializer.Init(UserInfo.ID);
            };
            EngineHost.Frame += signIn;
        }

        // The chat window (FIZZUISDK, kept across scenes): its screens start hidden; LaunchElvono shows the conversations.
        static void ChatWindow()
        {
            var root = new GameObject("ChatWindow", typeof(FIZZUISDK), typeof(UICanvasScaler), typeof(UIEmojiHelper));
            var sdk = root.GetComponent<FIZZUISDK>();
            Set(sdk, "mainView", Screen<UIMessageView>(root));
            foreach (var field in new[] { "groupChatView", "userSettingsView", "blockedUsersView", "searchView", "avatarSelectionView",
                "groupSettingsView", "groupMembersView", "groupPasswordView", "groupRequestsView", "alertView", "toastView", "actionMenu" })
                Set(sdk, field, Screen(root, sdk.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType));
            Parts(sdk);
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
