/*
 * Checks the player level earned from map stars: each test starts a game, records finished levels
 * with LevelsMap.CompleteLevel, loads a scene, then reads the screen texts for the congratulations
 * window and its rewards.
 */
using Host;
using Xunit;

namespace Game.Tests
{
    // Job 8: the player level from the stars on the map (10 XP a star; level 2 at 50 XP pays 50 stars and 2 boosters).
    public class ProgressTests
    {
        [Fact]
        public void MapStarsRaiseThePlayerLevelWithItsRewardsAndTheCongratulationsWindow()
        {
            var game = Game.Start();
            // Two levels at 3 stars make 6 stars, 60 XP, past the 50 XP that level 2 needs.
            LevelsMap.CompleteLevel(1, 3);
            LevelsMap.CompleteLevel(2, 3);

            game.Run("load MainMenu");
            Assert.Contains("_congratsMessage: 2", Commands.Texts());
            Assert.Contains("_starsRewardMessage: 50", Commands.Texts());
            game.Run("tap LevelProgressController.CloseCongratsWindow");

            Assert.DoesNotContain("_congratsMessage: 2", Commands.Texts());
            // 250 starting stars plus the 50 reward make 300, and 10 boosters plus 2 make 12.
            Assert.Contains("starText: 300", Commands.Texts());
            Assert.Contains("boosterText: 12", Commands.Texts());
            Assert.Contains("_profileStarInfo: 2", Commands.Texts());
        }

        [Fact]
        public void XPCountsOnlyTheLevelsBeforeTheFirstUnplayedOne()
        {
            var game = Game.Start();
            LevelsMap.CompleteLevel(1, 3);
            // Level 2 is unplayed, so only level 1 counts: 3 stars, 30 XP, short of 50.
            LevelsMap.CompleteLevel(3, 3);

            game.Run("load Map");

            Assert.DoesNotContain("_congratsMessage: Level 2", Commands.Texts());
            // Filling the gap makes 3 + 2 + 3 = 8 stars, 80 XP, so the next load shows level 2.
            LevelsMap.CompleteLevel(2, 2);
            game.Run("load Map");
            Assert.Contains("_congratsMessage: Level 2", Commands.Texts());
            game.Run("tap LevelProgressControllerMap.CloseCongratsWindow");
            Assert.DoesNotContain("_congratsMessage: Level 2", Commands.Texts());
        }
    }
}
