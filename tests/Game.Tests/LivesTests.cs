using ExaGames.Common;
using Host;
using Xunit;

namespace Game.Tests
{
    // Job 5: lives: a level spends one, one comes back every ten minutes; the lives wheel grants its sector's reward.
    public class LivesTests
    {
        [Fact]
        public void WithNoLivesALifeComesBackAfterTenMinutesAndALevelStarts()
        {
            var game = Game.Start();
            while (LivesManager.Instance.ConsumeLife()) { }
            game.Run("tap MainMenu.playButton 1");

            game.Run("wait 601");
            game.Run("tap Level1.MapLevelUI.ButtonPressed");

            Assert.Contains("title: Level 1 Leaderboard", Commands.Texts());
            Assert.Equal(0, LivesManager.Instance.Lives);
        }

        // The refill sector weighs nothing, so the wheel stops on two hours of unlimited lives.
        [Fact]
        public void TheLivesWheelSpinsThreeSecondsAndGrantsItsSector()
        {
            var game = Game.Start();
            while (LivesManager.Instance.ConsumeLife()) { }
            game.Run("tap MainMenu.LivesShop true");
            LivesWheelManager.instance.Sectors[0].Probability = 0;

            game.Run("tap LivesWheelManager.TurnWheelButtonClick");
            game.Run("wait 2.5");
            Assert.Equal(0, LivesManager.Instance.Lives);
            game.Run("wait 0.5");

            Assert.Contains("DeltaCoinsText: 2 Hours Free", Commands.Texts());
            Assert.True(LivesManager.Instance.ConsumeLife());
            Assert.Equal(9, LivesManager.Instance.Lives);
        }
    }
}
