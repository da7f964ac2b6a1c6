using System;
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
    // Job 20: a practice match against the computer in BotScene, which nothing in the game loads: the start's `load`
    // plays it, on an in-process stand-in server.
    public class BotTests : ServerTest
    {
        static readonly Vector3 Cup = new Vector3(0f, 0f, 8f);

        // Also not logged in (no PlayFab id, as before a login): the player, kept under the stand-in id, is not the opponent.
        // A bot that aims without error starts on the camera's line: its aim needs no turn, and still it shoots.
        [Theory, InlineData(true, 0.8f), InlineData(false, 0.8f), InlineData(true, 1f)]
        public void TheBotTakesItsTurnsHolingOutFromTheTeeAndThePlayersAimStaysWhereNothingTurnsIt(bool loggedIn, float aimAccuracy)
        {
            var game = Game.Start();
            Game.Until(() => UserInfo.ID != null);
            game.Run("tap MainMenu.playButton 2");
            if (!loggedIn) typeof(UserInfo).GetProperty("ID").SetValue(null, null);
            game.Run("load BotScene");
            UnityEngine.Object.FindObjectOfType<GolfBotManager>().DefaultBot.AimAccuracy = aimAccuracy;
            Game.Until(() => Commands.Texts().Any(t => t.StartsWith("opponentOneVsOneName: ")));
            var bot = Commands.Texts().First(t => t.StartsWith("opponentOneVsOneName: ")).Substring(22);
            Assert.Contains(bot, UnityEngine.Object.FindObjectOfType<BotMatchManager>().name);

            // After a bot's turn (its camera turns as its ball rolls are random) nothing turns the aim: it stays put.
            void AimStays()
            {
                var aim = CameraManager.Instance.lookDirection;
                game.Run("wait 1");
                Assert.Equal(aim, CameraManager.Instance.lookDirection);
            }

            var botBall = BallsManager.OtherBall;
            int botShots = 0;
            bool rolling = false;
            var clock = Stopwatch.StartNew();
            while (!Commands.Texts().Any(t => t.StartsWith("titleText: You")) && clock.ElapsedMilliseconds < 20000)
            {
                if (MatchManager.MatchIsPlayed && MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit && !BallsManager.MyBall.isShot)
                {
                    // The player putts short.
                    AimStays();
                    game.Run("tap HitButton.HitButtonPressed False");
                    game.Run("wait 0.28");
                    game.Run("tap HitButton.HitButtonPressed False");
                }
                EngineHost.Step();
                // The frame the bot hits its ball: the ball leaves toward the cup.
                if (botBall.isShot && !rolling)
                {
                    botShots++;
                    Assert.True(Vector3.Angle(botBall.cachedRigidbody.velocity, Cup - botBall.transform.position) < 5f);
                }
                rolling = botBall.isShot;
                Thread.Sleep(1);
            }

            // Each game the bot holed out in one shot from the tee, before the player's short putts could; the match was
            // charged once.
            Assert.True(botShots == 2, botShots + " " + string.Join("|", Commands.Texts()));
            Assert.Contains("titleText: You lost!", Commands.Texts());
            Assert.Contains("opponentTrophy1: Trophy", Commands.Texts());
            Assert.Equal(250 - 50, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            Assert.False(float.IsNaN(CameraManager.Instance.lookDirection.x));
            AimStays();
        }
    }
}
