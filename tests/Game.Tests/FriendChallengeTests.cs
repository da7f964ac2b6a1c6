using System;
using System.Collections.Generic;
using System.Linq;
using ELVONO;
using ELVONO.ELVONOEnum;
using ELVONO.UI;
using Host;
using Newtonsoft.Json.Linq;
using StandIn;
using StandInServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Job 26, and job 24's friend request through the profile, on an in-process stand-in server: this process plays Ann; Bob
    // is a second game process, or a plain client of the server where his side is only chat actions.
    public class FriendChallengeTests : ServerTest
    {
        readonly Commands ann;
        SecondGame bob;

        public FriendChallengeTests()
        {
            Environment.SetEnvironmentVariable("GAME_FB_USER", "Ann");
            ann = Game.Start();
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_FB_USER", null);
            bob?.Dispose();
            FIZZSDK.Shutdown();
            base.Dispose();
        }

        static bool Shows(string text) => Commands.Texts().Any(line => line.Contains(text));

        bool BobShows(string text) => bob.Run("screen").Contains(text);

        void Do(string line)
        {
            var answer = ann.Run(line);
            Assert.DoesNotContain("no active", answer);
            Assert.DoesNotContain("exception", answer);
        }

        // Both games log in with Facebook (which names them) and open the chat from the menu.
        void BothInTheChat()
        {
            bob = new SecondGame(server, "Bob");
            Do("tap FacebookController.Login");
            bob.Run("tap FacebookController.Login");
            bob.Until(() => UserInfo.UserName == "Ann" && FIZZSDK.IsConnected() && BobShows("_profileUsernameInfo: Bob"));
            Do("tap ElvonoManager.LaunchElvono");
            bob.Run("tap ElvonoManager.LaunchElvono");
            bob.Until(() => Shows("tab Message_All") && BobShows("tab Message_All"));
        }

        // Presses the button once it is there: the server's replies take real time.
        void Press(Func<string, string> player, string button) => bob.Until(() => !player("press " + button).StartsWith("no active"));

        // A player finds the other by nick, opens their room and, by its title, the other's profile.
        void OpensProfile(Func<string, string> player, string search, string nick)
        {
            player("press createButton");
            player("type searchInput/inputField " + search);
            Press(player, "user " + nick);
            Press(player, "titleButton");
            bob.Until(() => player("screen").Contains("nickText: " + nick));
        }

        // The profile's (or a friend slot's) challenge opens the picker; a stake sends the challenge.
        void Challenge(string stake, string target = "ElvonoChallenge.SelectChallenge")
        {
            Do("tap " + target);
            Do("tap " + stake + ".ElvonoChallengeSelectItem.ItemSelected");
        }

        [Fact]
        public void AChallengeFromAProfileIsCheckedAgainstTheStarsThenAcceptedAndBothPlayOneMatch()
        {
            BothInTheChat();
            OpensProfile(ann.Run, "bo", "Bob");

            StoreManager.instance.CreditBalance("Stars", 250);   // Ann has 500 stars, Bob the first run's 250
            Challenge("Stake500");
            bob.Until(() => BobShows("messageLabel: You've been challenged by Ann for 500 Stars"));
            bob.Run("press UIAlertView/rightButton");
            bob.Until(() => Shows("messageLabel: Bob declined the challenge") && BobShows("messageLabel: You need 500 stars to accept this challenge."));
            Assert.True(Shows("titleLabel: Challenge Declined"));
            bob.Run("press UIAlertView/leftButton");
            Do("press UIAlertView/rightButton");

            Challenge("Stake100");
            bob.Until(() => BobShows("messageLabel: You've been challenged by Ann for 100 Stars"));
            bob.Run("press UIAlertView/rightButton");
            bob.Until(() => SceneManager.GetActiveScene().name == "MultiplayerMatchMode" && MatchManager.MatchIsPlayed && BobShows("opponentOneVsOneName: Ann"));
            Assert.StartsWith("DC_", PhotonNetwork.room.name);
            Assert.Equal(500 - 100, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            Assert.Contains("com.outlinegames.unibill.currencies.Stars.balance\t150", System.IO.File.ReadAllText(bob.Prefs));
        }

        [Fact]
        public void AFriendSlotChallengesAFacebookFriendAndHisBusyAnswerShowsItsPopup()
        {
            var other = new ServerClient(server.Port);
            var heard = new List<JObject>();
            string bobId = FacebookBob(other, heard);

            Do("tap FacebookController.Login");
            Game.Until(() => PlayFabManager._friends.Any(f => f.FriendPlayFabId == bobId) && FIZZSDK.IsConnected());
            Do("tap MainMenu.playButton 2");
            Game.Until(() => Shows("label: online"));
            Assert.True(Shows("m_FacebookName: Bob"));

            Challenge("Stake1000", "FBFriendSlotUI.ChallengeButtonPressed");
            Assert.True(Shows("messageLabel: You need 1000 stars to make this challenge."));
            Do("press UIAlertView/leftButton");
            Challenge("Stake100", "FBFriendSlotUI.ChallengeButtonPressed");
            Game.Until(() => heard.Count > 0);
            var challenge = JObject.Parse((string)heard[0]["data"]);
            Assert.Equal(("Challenge", bobId, 2, "River1_1"), ((string)challenge["ActionType"], (string)challenge["TargetID"],
                (int)challenge["LastMatchTypeID"], (string)challenge["LastLevelNumber"]));
            Assert.True(Shows("messageLabel: Waiting for Bob to accept challenge"));

            Send(other, (string)heard[0]["roomId"], "OpponentIsBusy", bobId, "Bob");
            Game.Until(() => Shows("messageLabel: Bob is busy"));
            Assert.True(Shows("titleLabel: Unable to Challenge"));
            other.Close();
        }

        // A chat user who is a plain client of the server; heard collects the custom actions others send him.
        ServerClient ChatUser(ServerClient user, string id, List<JObject> heard)
        {
            user.Subscribe("chat", (op, args) => { if (op == "onCustomAction" && !(bool)args["args"][0]["isSelfAction"]) heard.Add((JObject)args["args"][0]); });
            user.Call("chat", "connect", new JObject { ["token"] = server.Get<ChatService>("chat").IssueToken(id) });
            return user;
        }

        // Bob, a Facebook friend who has just played, in the chat with his PlayFab account (as a game's chat is when it signs
        // in after the Facebook login); his PlayFab id.
        string FacebookBob(ServerClient other, List<JObject> heard)
        {
            var token = other.Call("facebook", "login", new { user = "Bob" });
            string bobId = (string)other.Call("playfab", "LoginWithFacebook", new { AccessToken = (string)token["TokenString"], CreateAccount = true })["PlayFabId"];
            other.Call("playfab", "UpdateUserTitleDisplayName", new { DisplayName = "Bob" });
            ChatUser(other, bobId, heard);
            return bobId;
        }

        static void Send(ServerClient user, string roomId, string type, string id, string nick) => user.Call("chat", "custom", new JObject
        {
            ["roomId"] = roomId,
            ["data"] = new JObject { ["ActionType"] = type, ["SenderID"] = id, ["SenderNick"] = nick, ["LastMatchTypeID"] = 2 }.ToString()
        });

        static string Type(JObject action) => (string)JObject.Parse((string)action["data"])["ActionType"];

        // Cy's declined challenge leaves his room behind; Ann's challenge to Bob (no room of theirs yet) goes to Bob alone, and
        // Cy's challenge meanwhile is answered busy in his room, while Ann's cancel still reaches Bob.
        [Fact]
        public void AChallengeInANewRoomGoesThereOnlyAndAnotherChallengeMeanwhileLeavesItsRoom()
        {
            var bobHeard = new List<JObject>();
            var cyHeard = new List<JObject>();
            var other = new ServerClient(server.Port);
            string bobId = FacebookBob(other, bobHeard);
            var cy = ChatUser(new ServerClient(server.Port), "cy", cyHeard);

            Do("tap FacebookController.Login");
            Game.Until(() => PlayFabManager._friends.Any(f => f.FriendPlayFabId == bobId) && FIZZSDK.IsConnected());
            string cyRoom = (string)cy.Call("chat", "createPrivateRoom", new JObject { ["userId"] = UserInfo.ID })["request"]["roomId"];
            Send(cy, cyRoom, "Challenge", "cy", "Cy");
            Game.Until(() => Shows("messageLabel: You've been challenged by Cy for 100 Stars"));
            Do("press UIAlertView/leftButton");
            Game.Until(() => cyHeard.Count == 1);

            Do("tap MainMenu.playButton 2");
            Game.Until(() => Shows("label: online"));
            Challenge("Stake100", "FBFriendSlotUI.ChallengeButtonPressed");
            Game.Until(() => bobHeard.Count == 1 && Shows("messageLabel: Waiting for Bob to accept challenge"));
            Send(cy, cyRoom, "Challenge", "cy", "Cy");
            Game.Until(() => cyHeard.Count == 2);
            Do("press UIAlertView/rightButton");
            Game.Until(() => bobHeard.Count == 2);
            Do("wait 0.5");
            Assert.Equal(new[] { "Challenge", "ChallengeCancelled" }, bobHeard.Select(Type));
            Assert.Equal(new[] { "ChallengeResponse", "OpponentIsBusy" }, cyHeard.Select(Type));
            other.Close();
            cy.Close();
        }

        [Fact]
        public void AFriendRequestSentThroughTheProfileIsAcceptedInTheRequestsView()
        {
            BothInTheChat();
            OpensProfile(bob.Run, "an", "Ann");
            bob.Run("tap UIProfile.onFriendButtonClickedEvent");

            // The requests view lists friend requests where a screen holds it (no screen of the game opens it for them).
            FIZZUISDK.Instance.GroupRequestsView.ShowRequests("");
            EngineHost.Step();
            Do("tap UIRequestsView.ShowPendingFriendRequests");
            bob.Until(() => GameObject.Find("RequestReceivedCell(Clone)") != null);
            Do("press RequestReceivedCell(Clone)/acceptButtonImage");
            string bobId = Utils.GetOneToOneRoomsWhereUserIsMember()[0].GetOneToOneRoomOtherUserId();
            bob.Until(() => FIZZSDKWrapper.IsUserInRelationshipList(bobId, ELVONORelationshipListType.RelationshipListTypeFriends));
        }
    }
}
