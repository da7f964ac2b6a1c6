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
        }

        [Fact]
        public void AGroupIsNamedAnInviteAcceptedAndAMemberKicked()
        {
            Launch();
            ELVONO.Requests.IFIZZCreateRoomRequest request;
            FIZZSDK.CreateChatRoomCreationRequest("Golfers", ELVONO.ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPublic, new List<string>(), null, null, 0, out request);
            string roomId = null;
            FIZZSDK.ProcessChatRoomCreationRequest(request, (created, error) => roomId = created.RoomId);
            Game.Until(() => roomId != null);
            // A group's row opens it as a conversation's row does (UIMessageView.OnMessageSelected).
            FIZZUISDK.Instance.GroupChatView.SetData(FIZZSDK.GetRoom(roomId));
            FIZZUISDK.Instance.GroupChatView.Show(ELVONO.UI.Core.RouterHistoryMode.pushState, null);
            EngineHost.Step();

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

            BobRow().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Do("press action MemberAction_Kick");
            Game.Until(() => otherHeard.Any(heard => heard.StartsWith("onKickUserAction")) && BobRow() == null);
        }

        static ELVONO.UI.Components.UIGroupMemberCellView BobRow() => UnityEngine.Object.FindObjectsOfType<ELVONO.UI.Components.UIGroupMemberCellView>()
            .FirstOrDefault(b => b.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == "Bob"));

        // The chat's connection is lost while it is open (no nick to read): closing it keeps the game's name.
        [Fact]
        public void ClosingTheChatWithoutItsProfileKeepsTheGamesName()
        {
            Launch();
            FIZZUISDK.Instance.UserSettingsView.Show(ELVONO.UI.Core.RouterHistoryMode.pushState, null);
            EngineHost.Step();
            Do("type userNickSettings/inputField Ann");
            Game.Until(() => FIZZSDK.GetUserNick() == "Ann");
            Do("tap FIZZUISDK.Close");
            Assert.Equal("Ann", UserInfo.UserName);

            Do("tap ElvonoManager.LaunchElvono");
            Game.Until(() => Shows("tab Message_All"));
            ServerClient.Reset();
            Game.Until(() => !FIZZSDK.IsConnected());
            Do("tap FIZZUISDK.Close");
            Assert.Equal("Ann", UserInfo.UserName);
        }
    }
}
