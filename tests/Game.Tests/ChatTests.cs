using System;
using System.Collections.Generic;
using System.Linq;
using ELVONO;
using ELVONO.ELVONOEnum;
using Host;
using Newtonsoft.Json.Linq;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 22 to 25: the game signs in to chat after its PlayFab login and plays the chat screens; the other chat user is a
    // plain client of the in-process stand-in server.
    public class ChatTests : ServerTest
    {
        readonly ChatService chat;
        readonly ServerClient other;
        readonly List<string> otherHeard = new List<string>();
        Commands game;

        public ChatTests()
        {
            chat = server.Get<ChatService>("chat");
            other = new ServerClient(server.Port);
            other.Subscribe("chat", (op, args) => otherHeard.Add(op + " " + args["args"]));
            other.Call("chat", "connect", new JObject { ["token"] = chat.IssueToken("bob") });
            other.Call("chat", "updateProfile", new JObject { ["updatedProperties"] = 8, ["profileSettings"] = new JObject { ["nick"] = "Bob" } });
        }

        public override void Dispose()
        {
            FIZZSDK.Shutdown();
            other.Close();
            base.Dispose();
        }

        // The game starts, logs in to PlayFab and signs in to chat.
        void SignIn()
        {
            game = Game.Start();
            Game.Until(() => FIZZSDK.IsConnected() && FIZZSDK.GetUserId() == UserInfo.ID);
        }

        [Fact]
        public void AfterThePlayFabLoginTheChatSignsInAndReportsConnected()
        {
            SignIn();
            Assert.True(FIZZSDK.IsConnected());
            Assert.Equal(UserInfo.ID, FIZZSDK.GetUserId());
            Assert.Equal(UserInfo.ID, PlayerPrefs.GetString("playfab_id"));
            Assert.NotEqual("", PlayerPrefs.GetString("user_token"));
        }
    

        // What the player reads on screen, and the command's answer when it did not run.
        void Do(string line)
        {
            var answer = game.Run(line);
            Assert.DoesNotContain("no active", answer);
            Assert.DoesNotContain("exception", answer);
        }

        bool Shows(string text) => Commands.Texts().Any(line => line.Contains(text));

        [Fact]
        public void OpenTheChatTalkInAOneToOneRoomAndClose()
        {
            SignIn();
            other.Call("chat", "createPrivateRoom", new JObject { ["userId"] = UserInfo.ID });
            string roomId = FIZZSDK.GetPrivateChatRoom("bob").RoomId;
            other.Call("chat", "chatMessage", new JObject { ["roomId"] = roomId, ["message"] = "ready?" });
            bool closed = false;
            Game.Until(() => FIZZUISDK.Instance != null);
            FIZZUISDK.Instance.onElvonoClose.AddListener(() => closed = true);

            Do("tap ElvonoManager.LaunchElvono");
            // The row shows the last message, also after the chat nick became the game's name (the list redraws each second).
            Game.Until(() => Shows("titleLabel: Bob") && otherHeard.Any(heard => heard.StartsWith("onUpdateProfileAction")));
            Do("wait 6");
            Assert.Contains("lastActivityLabel: ready?", Commands.Texts());
            Do("press GroupCellView(Clone)");
            Game.Until(() => FIZZUISDK.Instance.GroupChatView.gameObject.activeInHierarchy);
            Do("type inputField hello Bob");
            Do("press sendButton");
            Game.Until(() => otherHeard.Any(heard => heard.Contains("hello Bob")) && Shows(": hello Bob"));
            other.Call("chat", "chatMessage", new JObject { ["roomId"] = roomId, ["message"] = "hi there" });
            Game.Until(() => Shows("Bob: hi there"));
            Assert.Contains(Commands.Texts(), line => line.EndsWith("Bob: hi there"));

            // A friend blocked from his profile is no friend on either side.
            Do("press titleButton");
            Do("tap UIProfile.onFriendButtonClickedEvent");
            Game.Until(() => otherHeard.Any(heard => heard.StartsWith("onRelationshipsChanged")));
            other.Call("chat", "relationship", new JObject { ["change"] = "acceptFriend", ["userId"] = UserInfo.ID });
            Game.Until(() => FIZZSDK.IsUserInRelationshipList("bob", ELVONORelationshipListType.RelationshipListTypeFriends));
            Do("tap UIProfile.onBlockButtonClickedEvent");
            Do("press UIAlertView/rightButton");
            Game.Until(() => FIZZSDK.IsUserInRelationshipList("bob", ELVONORelationshipListType.RelationshipListTypeBlocked));
            Assert.False(FIZZSDK.IsUserInRelationshipList("bob", ELVONORelationshipListType.RelationshipListTypeFriends));
            Assert.Empty(other.Call("chat", "relationships", new JObject { ["listId"] = 0 })["users"]);

            Do("tap FIZZUISDK.Close");
            Assert.True(closed);
            Assert.DoesNotContain(Commands.Texts(), line => line.Contains("hi there"));
        }
    

        void Launch()
        {
            SignIn();
            Do("tap ElvonoManager.LaunchElvono");
            Game.Until(() => Shows("tab Message_All"));
        }

        [Fact]
        public void SearchTheOtherUserToTalkChangeTheNickInUserSettingsAndItBecomesTheGamesNameOnClose()
        {
            Launch();
            Do("press createButton");
            Do("type searchInput/inputField bo");
            Game.Until(() => GameObject.Find("user Bob") != null);
            Do("press user Bob");
            Game.Until(() => FIZZSDK.GetPrivateChatRoom("bob") != null && Shows("titleLabel: Bob"));

            // The settings button of the chat window (UIChatWindow) shows the user settings.
            FIZZUISDK.Instance.UserSettingsView.Show(ELVONO.UI.Core.RouterHistoryMode.pushState, null);
            EngineHost.Step();
            Do("type userNickSettings/inputField Ann");
            Game.Until(() => otherHeard.Any(heard => heard.StartsWith("onUpdateProfileAction") && heard.Contains("Ann")));
            Assert.Equal("Ann", FIZZSDK.GetUserNick());

            Do("tap FIZZUISDK.Close");
            Game.Until(() => server.Get<PlayFabService>("playfab").Accounts[UserInfo.ID].DisplayName == "Ann");
            Assert.Equal("Ann", UserInfo.UserName);

            // The chat's connection is lost while it is open (no nick to read): closing it keeps the game's name.
            Do("tap ElvonoManager.LaunchElvono");
            Game.Until(() => Shows("tab Message_All"));
            ServerClient.Reset();
            Game.Until(() => !FIZZSDK.IsConnected());
            Do("tap FIZZUISDK.Close");
            Assert.Equal("Ann", UserInfo.UserName);
        }

        [Fact]
        public void AGroupIsNamedAnInviteAcceptedAndAMemberKicked()
        {
            string roomId = OpenGroup(ELVONORoomPrivacySetting.RoomPrivacySettingPublic);

            Do("press settingsButton");
            Do("type nameSettingsInput/inputField Putters");
            Game.Until(() => FIZZSDK.GetRoom(roomId).Name == "Putters");
            Do("press membersButton");
            Do("press addButton");
            Do("type searchInput/inputField bo");
            Game.Until(() => GameObject.Find("user Bob") != null);
            Do("press user Bob/rightActionButton");
            Game.Until(() => otherHeard.Any(heard => heard.StartsWith("onRoomInviteReceived")));
            other.Call("chat", "acceptInvite", new JObject { ["roomId"] = roomId });
            Do("press UISearchView/backButton");
            Game.Until(() => Shows(": Bob") && FIZZSDK.GetRoom(roomId).MembersList.Count == 2);
            // The room's JSON holds its members.
            Assert.Equal(2, FIZZSDK.GetRoom(roomId).ToJson()["membersList"].Count);

            BobRow().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Do("press action MemberAction_Kick");
            Game.Until(() => otherHeard.Any(heard => heard.StartsWith("onKickUserAction")) && BobRow() == null);
        }

        static ELVONO.UI.Components.UIGroupMemberCellView BobRow() => UnityEngine.Object.FindObjectsOfType<ELVONO.UI.Components.UIGroupMemberCellView>()
            .FirstOrDefault(b => b.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == "Bob"));

        // The chat launched, a group the game creates, opened as a conversation's row opens it (UIMessageView.OnMessageSelected).
        string OpenGroup(ELVONORoomPrivacySetting privacy)
        {
            Launch();
            ELVONO.Requests.IFIZZCreateRoomRequest request;
            FIZZSDK.CreateChatRoomCreationRequest("Golfers", privacy, new List<string>(), null, null, 0, out request);
            string roomId = null;
            FIZZSDK.ProcessChatRoomCreationRequest(request, (created, error) => roomId = created.RoomId);
            Game.Until(() => roomId != null);
            FIZZUISDK.Instance.GroupChatView.SetData(FIZZSDK.GetRoom(roomId));
            FIZZUISDK.Instance.GroupChatView.Show(ELVONO.UI.Core.RouterHistoryMode.pushState, null);
            EngineHost.Step();
            return roomId;
        }

        // The conversations list shows a room list it is handed and empties its own on close: the giver's list stays whole.
        [Fact]
        public void TheConversationsListLeavesTheRoomListItWasHandedWholeOnClose()
        {
            SignIn();
            other.Call("chat", "createPrivateRoom", new JObject { ["userId"] = UserInfo.ID });
            Game.Until(() => FIZZSDK.GetPrivateChatRoom("bob") != null);
            Do("tap ElvonoManager.LaunchElvono");
            Game.Until(() => Shows("tab Message_All"));
            var rooms = FIZZSDK.GetRooms(ELVONORoomType.RoomTypePrivateRoom);
            UnityEngine.Object.FindObjectOfType<ELVONO.UI.Components.UIGroupsScrollView>().SetData(rooms);
            Do("tap FIZZUISDK.Close");
            Assert.Single(rooms);
        }

        // The user settings screen takes the chat theme's styles (its own flag is not cleared by its children's lookup).
        [Fact]
        public void TheUserSettingsScreenTakesTheThemesStyles()
        {
            Launch();
            FIZZUISDK.Instance.UserSettingsView.Show(ELVONO.UI.Core.RouterHistoryMode.pushState, null);
            EngineHost.Step();
            Assert.Equal(ELVONO.UI.Config.UIConfig.userSettingsViewConfig.blockListTitleConfig.color,
                GameObject.Find("blockListTitle").GetComponent<UnityEngine.UI.Text>().color);
        }

        // A profile card opened for a user whose profile the game has not got (Carl never signed in to chat: its fetch
        // finds nothing) no longer shows or acts for the user shown before; a relationship change meanwhile throws nothing.
        [Fact]
        public void AProfileCardWaitingForItsUserActsForNoOtherUser()
        {
            Launch();
            FIZZUISDK.Instance.ProfileView.ShowProfile("bob");
            Assert.True(Shows("nickText: Bob"));
            FIZZUISDK.Instance.ProfileView.ShowProfile("carl");
            Assert.False(Shows("nickText: Bob"));
            Do("tap UIProfile.onFriendButtonClickedEvent");
            other.Call("chat", "relationship", new JObject { ["change"] = "sendFriend", ["userId"] = UserInfo.ID });
            Do("wait 0.5");
            Assert.True(FIZZSDK.IsUserInRelationshipList("bob", ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests));
            Assert.False(FIZZSDK.IsUserInRelationshipList("bob", ELVONORelationshipListType.RelationshipListTypeSentFriendRequests));
        }

        // In a group's requests, accept or reject on a join request withdrawn a moment before leaves the next request
        // answerable.
        [Fact]
        public void AWithdrawnJoinRequestAnsweredLeavesTheNextOneAnswerable()
        {
            string roomId = OpenGroup(ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly);
            Do("press settingsButton");
            Do("press requestButton");
            var room = new JObject { ["roomId"] = roomId };
            foreach (var answer in new[] { "acceptButtonImage", "rejectButtonImage" })
            {
                other.Call("chat", "joinRoom", room);
                Game.Until(() => Shows("titleLabel: Bob"));
                other.Call("chat", "cancelJoinRequest", room);
                Do("press RequestReceivedCell(Clone)/" + answer);
                Game.Until(() => !Shows("titleLabel: Bob"));
            }
            other.Call("chat", "joinRoom", room);
            Game.Until(() => Shows("titleLabel: Bob"));
            Do("press RequestReceivedCell(Clone)/acceptButtonImage");
            Game.Until(() => FIZZSDK.GetRoom(roomId).MembersList.Any(m => m.ProfileId == "bob" && m.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined));
        }
    }

    // The chat models read back what they write: ToJson's output goes to Create, as the bridge reads the service's JSON.
    public class ChatModelJsonTests
    {
        static object Create(string impl, string json) => typeof(FIZZSDK).Assembly.GetType(impl).GetMethod("Create")
            .Invoke(null, new object[] { ELVONO.Utils.FIZZJSONParser.MakeJSONClass(json) });

        static object RoundTrip(object model) => model.GetType().GetMethod("Create")
            .Invoke(null, new object[] { model.GetType().GetMethod("ToJson").Invoke(model, null) });

        [Fact]
        public void ModelsReadBackTheirOwnJson()
        {
            var avatar = (ELVONO.Models.ELVONOAvatarInfo)RoundTrip(Create("ELVONO.Models.Impl.ELVONOAvatarInfoImpl", "{\"avatarUrl\":\"a.png\",\"avatarThumbUrl\":\"a-thumb.png\"}"));
            Assert.Equal("a-thumb.png", avatar.AvatarThumbUrl);
            var language = (ELVONO.Models.ELVONOLanguage)RoundTrip(Create("ELVONO.Models.Impl.ELVONOLanguageImpl", "{\"langType\":2,\"name\":\"French\",\"code\":\"fr\"}"));
            Assert.Equal(ELVONOChatLanguage.ChatLanguageFrench, language.LangType);
            var meta = (ELVONO.Models.ELVONOAppMeta)RoundTrip(Create("ELVONO.Models.Impl.ELVONOAppMetaImpl", "{\"roomUserLimit\":50}"));
            Assert.Equal(50, meta.RoomUserLimit);
            // A pending join notice without its request info writes none.
            var notice = (ELVONO.Requests.IFIZZUpdatePendingJoinRoomRequest)RoundTrip(Create("ELVONO.Requests.Impl.ELVONOUpdatePendingJoinRoomRequestImpl", "{}"));
            Assert.Null(notice.PendingJoinRoomRequest);
        }
    }
}
