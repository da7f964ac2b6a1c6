using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Host;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 13 and 14 on an in-process stand-in server; the other player is a plain client of it.
    public class AccountsTests : ServerTest
    {
        readonly PlayFabService playfab;

        public AccountsTests()
        {
            playfab = server.Get<PlayFabService>("playfab");
            // The first test expects UserInfo.UserName to equal this value after the Facebook
            // login. Environment variables are shared by the whole process, so Dispose clears it
            // again.
            Environment.SetEnvironmentVariable("GAME_FB_USER", "Ann Lee");
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_FB_USER", null);
            base.Dispose();
        }

        // Another player: logs in with Facebook, names himself and sends a statistic.
        ServerClient OtherPlayer(string name, string statistic, int value)
        {
            var other = new ServerClient(server.Port);
            var token = other.Call("facebook", "login", new { user = name });
            other.Call("playfab", "LoginWithFacebook", new { AccessToken = (string)token["TokenString"], CreateAccount = true });
            other.Call("playfab", "UpdateUserTitleDisplayName", new { DisplayName = name });
            other.Call("playfab", "UpdatePlayerStatistics", new { Statistics = new[] { new { StatisticName = statistic, Value = value } } });
            return other;
        }

        /// <summary>
        /// Holds only when the game has an ID and the service has that account. The account's
        /// FacebookId and FacebookController's Name must both be set when facebook is true and both
        /// unset when it is false, so LoggedIn(false) means a device-only login.
        /// </summary>
        bool LoggedIn(bool facebook) =>
            UserInfo.ID != null && playfab.Accounts.TryGetValue(UserInfo.ID, out var a) && (a.FacebookId != null) == facebook &&
            (FacebookController.Instance.Name != null) == facebook;

        Commands LoggedInWithFacebook()
        {
            var game = Game.Start();
            Game.Until(() => LoggedIn(false));
            // The tap comes only after the device login has finished; the method returns once
            // LoggedIn(true) holds.
            game.Run("tap FacebookController.Login");
            Game.Until(() => LoggedIn(true));
            return game;
        }

        static void ShowsExactly(params string[] texts) => Shows(t => true, texts);

        // The ladder's rows (texts named _position, _name, _value) among the challenge scene's other texts.
        internal static void LadderShows(params string[] rows) => Shows(t => t.StartsWith("_"), rows);

        static void Shows(Func<string, bool> which, string[] texts)
        {
            // Waits until the filtered texts equal the expected ones in order, then asserts the
            // same, so a mismatch left after the wait is reported with both sequences.
            Game.Until(() => Commands.Texts().Where(which).SequenceEqual(texts));
            Assert.Equal(texts, Commands.Texts().Where(which));
        }

        [Fact]
        public void ThePlayerLogsInByDeviceAndByFacebookAndHisNameReachesTheOtherSide()
        {
            var game = Game.Start();
            Game.Until(() => LoggedIn(false));
            var device = playfab.Accounts[UserInfo.ID];
            // The device account is keyed by the value the game keeps in PlayerPrefs under v5guid.
            Assert.Equal(PlayerPrefs.GetString("v5guid"), device.CustomId);

            game.Run("tap FacebookController.Login");
            Game.Until(() => LoggedIn(true));
            Assert.Equal("Ann Lee", UserInfo.UserName);
            Assert.NotNull(playfab.Accounts[UserInfo.ID].FacebookId);

            var bob = OtherPlayer("Bob", "XP", 0);
            string name = null;
            // The callback reads the name back through the other client, so the check passes only
            // once the server gives the new name to a second player.
            PlayFabManager.instance.UpdateDisplayName("Annie", r => name = (string)bob.Call("playfab", "GetAccountInfo",
                new { PlayFabId = UserInfo.ID })["AccountInfo"]["TitleInfo"]["DisplayName"]);
            Game.Until(() => name != null);
            Assert.Equal("Annie", name);

            game.Run("tap FacebookController.Logout");
            Game.Until(() => LoggedIn(false));
            // Logging out returns the game to the same device account it started with, not a new
            // one.
            Assert.Equal(device.Id, UserInfo.ID);
        }

        [Fact]
        public void AFriendsLevelScoreShowsOnTheLevelLeaderboardWithStrokesAndSeconds()
        {
            // The statistic is 100000 minus (strokes × 1000 + seconds): 2 strokes and 45 seconds
            // give 100000 − 2045 = 97955, which the board shows back as Strokes: 2 and Seconds:
            // 45.
            OtherPlayer("Bob", "Level3", 100000 - (2 * 1000 + 45));
            var game = LoggedInWithFacebook();
            PlayFabManager.instance.UpdateLevelLeaderboard(3, 4, 30);
            PlayerPrefs.SetInt("LevelInt", 3);
            game.Run("load Map");
            game.Run("tap LevelLeaderboard.ShowLeaderboard");

            // These are all of the scene's texts, in order: the other player's row, then the
            // player's row, then three Invite labels, the title and the booster count.
            ShowsExactly("name: Bob", "strokes: Strokes: 2", "seconds: Seconds: 45",
                "name: Ann Lee", "strokes: Strokes: 4", "seconds: Seconds: 30",
                "label: Invite", "label: Invite", "label: Invite", "title: Level 3 Leaderboard", "boosterText: 10");
        }

        // The player never got a display name: the ladder names him "Player" and a number, as it does the other rows.
        [Fact]
        public void AnEmptyLadderEndsItsLoadingAndAPlayerBelowTheTopTakesTheLastRow()
        {
            var game = LoggedInWithFacebook();
            game.Run("load HoleNOneMode");
            game.Run("tap LadderLeaderManager.ShowWindow HNO");
            Game.Until(() => GameObject.Find("loading") == null);
            // With no scores the ladder shows no rows, yet the loading object must still go away.
            LadderShows();

            OtherPlayer("Bob", "Weekly leaderboard1", 9);
            OtherPlayer("Cy", "Weekly leaderboard1", 8);
            OtherPlayer("Dee", "Weekly leaderboard1", 7);
            // The player's 1 ranks him fourth, behind 9, 8 and 7.
            PlayFabManager.UpdateUserStatistics(new Dictionary<string, int> { { "Weekly leaderboard1", 1 } });
            game.Run("tap LadderLeaderManager.ShowWindow HNO");

            Game.Until(() => GameObject.Find("loading") == null);
            // Positions 1 and 2 are followed directly by the player at 4, so the third player's
            // row is dropped to make room for him.
            Assert.Matches("^_position: 1 _name: Bob _value: 9 _position: 2 _name: Cy _value: 8 _position: 4 _name: Player\\d{4} _value: 1$",
                string.Join(" ", Commands.Texts().Where(t => t.StartsWith("_"))));

            // The all-time tab, then the weekly one again: the header names the tab shown, whose button alone is off.
            game.Run("tap LadderLeaderManager.LoadGlobalLeaderboard");
            Game.Until(() => GameObject.Find("loading") == null);
            Assert.Contains("leaderboardTypeText: All Time", Commands.Texts());
            game.Run("tap LadderLeaderManager.LoadWeeklyLeaderboard");
            Game.Until(() => GameObject.Find("loading") == null);
            Assert.Contains("leaderboardTypeText: Weekly", Commands.Texts());
            Assert.Equal(new[] { false, true, true }, new[] { "weeklyButtonImage", "globalButtonImage", "fbButtonImage" }
                .Select(tab => GameObject.Find(tab).GetComponent<UnityEngine.UI.Button>().enabled));
        }
    }
}
