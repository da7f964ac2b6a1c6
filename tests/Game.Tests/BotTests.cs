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

        static float Heading(Vector3 direction) => MathF.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;

        [Fact]
        public void TheBotTakesItsTurnsShootingAtTheCupAndTwoHolesWonEndTheMatch()
        {
            var game = Game.Start();
            Game.Until(() => UserInfo.ID != null);
            game.Run("tap MainMenu.playButton 2");
            game.Run("load BotScene");
            Game.Until(() => Commands.Texts().Any(t => t.StartsWith("opponentOneVsOneName: ")));
            var bot = Commands.Texts().First(t => t.StartsWith("opponentOneVsOneName: ")).Substring(22);
            Assert.Contains(bot, UnityEngine.Object.FindObjectOfType<BotMatchManager>().name);

            var botBall = BallsManager.OtherBall;
            int botShots = 0;
            var clock = Stopwatch.StartNew();
            while (!Commands.Texts().Any(t => t.StartsWith("titleText: You")) && clock.ElapsedMilliseconds < 20000)
            {
                if (MatchManager.MatchIsPlayed && MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit && !BallsManager.MyBall.isShot)
                {
                    // The player turns the aim to the cup and shoots with 0.9 of full power.
                    var turn = Heading(Cup - BallsManager.MyBall.transform.position) - Heading(CameraManager.Instance.lookDirection);
                    game.Run("drag " + (turn / 180f * Screen.width).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    game.Run("tap HitButton.HitButtonPressed False");
                    game.Run("wait 0.88");
                    game.Run("tap HitButton.HitButtonPressed False");
                }
                EngineHost.Step();
                // The frame the bot hits its ball: the ball leaves toward the cup.
                if (botBall.isShot && botBall.cachedRigidbody.velocity != Vector3.zero)
                {
                    botShots++;
                    Assert.True(Vector3.Angle(botBall.cachedRigidbody.velocity, Cup - botBall.transform.position) < 5f);
                    EngineHost.Step();
                }
                Thread.Sleep(1);
            }

            Assert.True(botShots >= 2, botShots + " " + string.Join("|", Commands.Texts()));
            Assert.Contains("opponentOneVsOneShots: 1", Commands.Texts());
            Assert.Contains("titleText: You won!", Commands.Texts());
            Assert.Contains("myTrophy1: Trophy", Commands.Texts());
            Assert.Contains("prizeText: +90", Commands.Texts());
            Assert.Equal(250 - 50 + 90, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
        }
    }
}
