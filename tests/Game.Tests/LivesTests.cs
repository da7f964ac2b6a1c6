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

        // The refill sector weighs nothing, so the wheel stops on two hours of unlimited lives. The ad SDK, initialized by the
        // Loader's MasterAdListener, has a rewarded video loaded a second after the start: the wheel turns after it (a second).
        [Fact]
        public void TheLivesWheelSpinsThreeSecondsAfterItsAdAndGrantsItsSector()
        {
            var game = Game.Start();
            while (LivesManager.Instance.ConsumeLife()) { }
            game.Run("wait 1.5");
            game.Run("tap MainMenu.LivesShop true");
            LivesWheelManager.instance.Sectors[0].Probability = 0;

            game.Run("tap LivesWheelManager.TurnWheelButtonClick");
            Assert.Equal("lives", UnityEngine.PlayerPrefs.GetString("AdZone"));
            game.Run("wait 3.5");
            Assert.Equal(0, LivesManager.Instance.Lives);
            game.Run("wait 1");

            Assert.Contains("DeltaCoinsText: 2 Hours Free", Commands.Texts());
            Assert.True(LivesManager.Instance.ConsumeLife());
            Assert.Equal(9, LivesManager.Instance.Lives);
        }
    }
}
