/*
 * Each test plays one hole of the single-player first level from a fresh game. Hole walks from the
 * menu to the map, picks level 1 and presses its board's Play. Shoot makes a shot as two taps on
 * the hit button with a wait between them, then lets the ball roll. Assertions read the lines the
 * game shows through Commands.Texts, the player's ball position through Ball, and the saved
 * PlayerPrefs values.
 */
using System.Globalization;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 3, 4 and 10: a hole played from the map through the hit button, the boosters and the first hole's tutorial.
    public class HoleTests
    {
        // First run: Single player, the open level 1 (River1_1, par 3, the cup 8 ahead), its board's Play.
        internal static Commands Hole()
        {
            // Game.Start deletes the prefs file first, so every hole begins as a first run with
            // 250 stars and 10 boosters, the figures the star and booster counts below start from.
            var game = Game.Start();
            game.Run("tap MainMenu.playButton 1");
            game.Run("tap Level1.MapLevelUI.ButtonPressed");
            game.Run("tap LevelLeaderboard.PlayLevel");
            return game;
        }

        // Two taps on the hit button the given seconds of power bar apart (0.8 or more reaches the cup), then the ball rolls.
        internal static void Shoot(Commands game, float seconds, bool chip = false)
        {
            // The chip flag is appended as text ("True" or "False") after the tapped method's
            // name.
            game.Run("tap HitButton.HitButtonPressed " + chip);
            // InvariantCulture keeps the decimal point, so 0.3f is written as "0.3" and not "0,3"
            // under a comma locale.
            game.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
            game.Run("tap HitButton.HitButtonPressed " + chip);
            // Four seconds let the ball come to rest before the next shot or assertion reads its
            // position or the shot count.
            game.Run("wait 4");
        }

        /// <summary>
        /// A property, so each read gives the ball's current position; storing it in a Vector3
        /// variable keeps a copy that later shots do not move.
        /// </summary>
        static Vector3 Ball => BallsManager.MyBall.transform.position;

        [Fact]
        public void TheHoleShowsParBestAndNextHoleAndAShortShotStopsShortAndCounts()
        {
            var game = Hole();
            Assert.Contains("parTextMesh: 3", Commands.Texts());
            Assert.Contains("bestText: 0", Commands.Texts());
            Assert.Contains("nextHole: Hole 2", Commands.Texts());

            Shoot(game, 0.3f);

            Assert.Contains("shotTextMesh: 1", Commands.Texts());
            // A 0.3 s bar stops the ball between 2.5 and 3.7 along z, well short of the cup 8
            // ahead.
            Assert.InRange(Ball.z, 2.5f, 3.7f);
        }

        [Fact]
        public void TwoShotsInTheCupEarnThreeStarsAndTheLifeBackAndARetryShowsTheBestWhichAWorseFinishKeeps()
        {
            var game = Hole();
            // A 0.3 s shot and then a 0.5 s shot hole out in two, one under par 3.
            Shoot(game, 0.3f);
            Shoot(game, 0.5f);

            Assert.Contains("starReceivedText: +3", Commands.Texts());
            // The first run's 250 stars plus the 3 just earned give 253.
            Assert.Contains("starText: 253", Commands.Texts());
            Assert.Equal(3, new PlayerPrefsMapProgressManager().LoadLevelStarsCount(1));
            Assert.Contains("title: Level 1 Leaderboard", Commands.Texts()); // the first star's landing: the level's board, the life back
            Assert.Equal(ExaGames.Common.LivesManager.Instance.MaxLives, ExaGames.Common.LivesManager.Instance.Lives);

            // The retry resets the shot count to 0 and puts the ball back at z 0, while the best
            // of 2 stays shown.
            game.Run("tap GameController.retryLevelButton");
            Assert.Contains("bestText: 2", Commands.Texts());
            Assert.Contains("shotTextMesh: 0", Commands.Texts());
            Assert.Equal(0f, Ball.z, 2);
            // Two 0.1 s shots and a 0.7 s shot hole out in 3, at par, worth 2 stars.
            Shoot(game, 0.1f);
            Shoot(game, 0.1f);
            Shoot(game, 0.7f);

            Assert.Contains("starReceivedText: +2", Commands.Texts());
            // The saved score is the best shot count, so the earlier 2 is kept over the new 3, and
            // the level keeps its 3 stars.
            Assert.Equal(2, PlayerPrefs.GetInt("River1_1Score"));
            Assert.Equal(3, new PlayerPrefsMapProgressManager().LoadLevelStarsCount(1));
        }

        [Fact]
        public void TheCupAtParPlusTwoShowsTheFailPanel()
        {
            var game = Hole();
            // Four 0.02 s taps barely move the ball; the fifth shot reaches the cup at 5 shots,
            // par 3 plus 2.
            for (int i = 0; i < 4; i++) Shoot(game, 0.02f);
            Shoot(game, 0.8f);

            Assert.Contains("title: Too many shots", Commands.Texts());
            Assert.DoesNotContain("title: Hole complete", Commands.Texts());
        }

        [Fact]
        public void AShotOutOfBoundsComesBackToWhereItWasHitFromAndCounts()
        {
            var game = Hole();
            Shoot(game, 0.3f);
            var safe = Ball;

            // The drag turns the aim, so the next shot leaves the course, as the assertions below
            // expect.
            game.Run("drag 960");
            Shoot(game, 0.5f);

            // The out-of-bounds shot still counts, making 2, and the ball goes back to the saved
            // position.
            Assert.Contains("shotTextMesh: 2", Commands.Texts());
            Assert.Equal(safe.x, Ball.x, 2);
            Assert.Equal(safe.z, Ball.z, 2);
        }

        [Fact]
        public void AChipShotSpendsOneBoosterAndTheRestartBoosterTakesAShotBack()
        {
            var game = Hole();
            game.Run("tap Chip.InGameBoosterButton.TriggerBooster");
            Shoot(game, 0.3f, chip: true);
            // The chip shot spends one of the 10 first-run boosters, leaving 9.
            Assert.Contains("inGameboosterText: 9", Commands.Texts());

            game.Run("tap Restart.InGameBoosterButton.TriggerBooster");

            // The restart booster spends another, leaving 8, and takes the shot back.
            Assert.Contains("inGameboosterText: 8", Commands.Texts());
            Assert.Contains("shotTextMesh: 0", Commands.Texts());
            Assert.Equal(0f, Ball.z, 2);
        }

        [Fact]
        public void WithNoBoostersLeftABoosterOpensTheBoosterShop()
        {
            var game = Hole();
            // Debiting all 10 first-run boosters leaves none.
            StoreManager.instance.DebitBalance("Boosters", 10);

            game.Run("tap Chip.InGameBoosterButton.TriggerBooster");

            Assert.Contains("tab: Boosters", Commands.Texts());
        }

        [Fact]
        public void TheTutorialShowsOnceThenNeverAgain()
        {
            var game = Hole();
            Assert.Contains(Commands.Texts(), t => t.StartsWith("tutorial: "));

            // Ending the tutorial marks it as seen, so the retry below loads the hole without it.
            game.Run("tap Tut.TutOver");
            game.Run("tap GameController.retryLevelButton");

            Assert.Contains("parTextMesh: 3", Commands.Texts());
            Assert.DoesNotContain(Commands.Texts(), t => t.StartsWith("tutorial: "));
        }
    }
}
