using System;
using System.IO;
using Host;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 21 on an in-process stand-in server: this process plays Ann, the other entrant (Bob) is a second game process, the
    // start, fed typed commands. The start's lobby takes two players: their match, then the semi-final and the final, whose
    // rounds run out with the match's winner alone.
    public class TournamentTests : ServerTest
    {
        readonly Commands ann;
        readonly SecondGame bob;

        public TournamentTests()
        {
            ann = Game.Start();
            bob = new SecondGame(server, "Bob Ray");
            Environment.SetEnvironmentVariable("GAME_FB_USER", "Ann Lee");
            ann.Run("tap FacebookController.Login");
            bob.Run("tap FacebookController.Login");
            bob.Until(() => UserInfo.UserName == "Ann Lee" && bob.Run("screen").Contains("_profileUsernameInfo: Bob Ray"));
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_FB_USER", null);
            bob.Dispose();
            base.Dispose();
        }

        static bool Ann(string text) => Commands.Texts().Contains(text);

        [Fact]
        public void BothPayTheFeeInOneLobbyMeetInTheirMatchAndItsWinnerGoesOnAloneWhenTheRoundsRunOutToThePrize()
        {
            ann.Run("tap MainMenu.playButton 3");
            ann.Run("tap MainMenu.PlayTournament 6");
            bob.Until(() => Ann("start0: Ann Lee") && Ann("start1: Waiting..."));
            bob.Run("tap MainMenu.playButton 3");
            bob.Run("tap MainMenu.PlayTournament 6");
            bob.Until(() => Ann("start1: Bob Ray") && bob.Run("screen").Contains("matchStartTimer: "));
            Assert.Equal(250 - 100, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            Assert.Contains("com.outlinegames.unibill.currencies.Stars.balance\t150", File.ReadAllText(bob.Prefs));

            bob.Until(() => MatchManager.MatchIsPlayed && bob.Run("screen").Contains("opponentOneVsOneName: Ann Lee"));
            Assert.StartsWith("tr_match_", PhotonNetwork.room.name);
            bob.Run("tap MultiplayerMatchManager.ExitGame");
            // Ann is back in the lobby, at the semi-final, whose round runs out with her alone: her free pass, then the final's.
            bob.Until(() => Ann("semiFinal0: Ann Lee") && Ann("start1: Bob Ray") && bob.Run("screen").Contains("titleText: You lost!"));
            bob.Until(() => Ann("final0: Ann Lee") && Ann("final1: Waiting..."));
            bob.Until(() => Ann("title: You won the tournament!"));
            Assert.Equal(150 + 700, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            Assert.Equal("Ann Lee " + UserInfo.ID, server.Get<PlayFabService>("playfab").SharedGroups[MatchInfo.TournamentRoomName].Data["SEMI_FINAL0"]);
        }
    }
}
