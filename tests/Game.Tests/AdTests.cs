using ExaGames.Common;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Job 7: ad rewards: an ad ends a second after it shows, and MasterAdLister grants what PlayerPrefs VungleType names.
    public class AdTests
    {
        [Fact]
        public void AFreeLivesAdOnTheMapGivesFiveLivesAndALevelStarts()
        {
            var game = Game.Start();
            while (LivesManager.Instance.ConsumeLife()) { }
            game.Run("tap MainMenu.playButton 1");

            game.Run("tap MapCanvasGUI.RateFill");
            game.Run("wait 2");
            Assert.Equal(5, LivesManager.Instance.Lives);
            game.Run("tap Level1.MapLevelUI.ButtonPressed");

            Assert.Contains("title: Level 1 Leaderboard", Commands.Texts());
        }

        // Every fifth load shows an ad first (PlayerPrefs cbAdTrigger counts them); a pass ad completes the level with one star.
        [Fact]
        public void ARetryAfterItsAdPlaysTheHoleAgainAndAPassAdCompletesTheLevel()
        {
            var game = Game.Start();
            PlayerPrefs.SetInt("cbAdTrigger", 4);
            game.Run("tap MainMenu.playButton 1");
            game.Run("tap Level1.MapLevelUI.ButtonPressed");
            game.Run("tap LevelLeaderboard.PlayLevel");
            HoleTests.Shoot(game, 0.3f);

            game.Run("tap GameController.retryLevelButton");
            Assert.Contains("shotTextMesh: 1", Commands.Texts());
            game.Run("wait 1.5");
            Assert.Contains("shotTextMesh: 0", Commands.Texts());
            Assert.Equal(0, PlayerPrefs.GetInt("cbAdTrigger"));

            game.Run("tap GameController.VideoPassButton");
            game.Run("wait 2");

            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            Assert.Equal(1, new PlayerPrefsMapProgressManager().LoadLevelStarsCount(1));
            Assert.False(GameObject.Find("Level2").GetComponent<MapLevelUI>().IsLocked);
        }
    }
}
