/*
 * These tests check how the level map shows and guards levels. A test saves progress by setting a
 * level's score in PlayerPrefs or by calling LevelsMap.CompleteLevel, then opens the map from the
 * menu. It reads stars from the shown lines, lock state from each level's MapLevelUI found by its
 * game object name, and private sprite fields through reflection.
 */
using System.Linq;
using ExaGames.Common;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 2: the level map.
    public class MapTests
    {
        /// <summary>
        /// Each shown star is its own line "LevelN star: *", so counting exact matches gives the
        /// level's star count.
        /// </summary>
        static int Stars(int level) => Commands.Texts().Count(t => t == "Level" + level + " star: *");

        static MapLevelUI Icon(int level) => GameObject.Find("Level" + level).GetComponent<MapLevelUI>();

        /// <summary>
        /// Reads a private instance field by name; an unknown name makes GetField return null and
        /// the GetValue call throw.
        /// </summary>
        static object Field(MapLevelUI icon, string name) =>
            typeof(MapLevelUI).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(icon);

        [Fact]
        public void TheMapShowsSavedStarsOpensTheNextLevelAndLocksTheRest()
        {
            var game = Game.Start();
            PlayerPrefs.SetInt("River1_1Score", 3);
            // Saves a score of 3 for level 1 and completes level 2 with 1 star; the map then shows
            // 2, 1, 0 and 0 stars, opens level 3 and locks level 4.
            LevelsMap.CompleteLevel(2, 1);

            game.Run("tap MainMenu.playButton 1");

            Assert.Equal(new[] { 2, 1, 0, 0 }, Enumerable.Range(1, 4).Select(Stars));
            Assert.False(Icon(3).IsLocked);
            Assert.True(Icon(4).IsLocked);
            // Assert.Same compares references: a locked icon's button shows the lock sprite object
            // itself, and an open icon shows some other sprite.
            Assert.Same(Field(Icon(4), "lockSprite"), ((Image)Field(Icon(4), "buttonImage")).sprite);
            Assert.NotSame(Field(Icon(3), "lockSprite"), ((Image)Field(Icon(3), "buttonImage")).sprite);
            game.Run("tap Level4.MapLevelUI.ButtonPressed");
            Assert.Contains("titleText: Locked", Commands.Texts());
        }

        [Fact]
        public void AnOpenLevelSpendsALifeShowsItsBoardAndPlaysAndItsStarsShowOnTheWayBack()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.playButton 1");
            game.Run("tap Level1.MapLevelUI.ButtonPressed");

            // The first run's 9 lives less the one this level spends.
            Assert.Equal(8, LivesManager.Instance.Lives);
            Assert.Contains("title: Level 1 Leaderboard", Commands.Texts());

            game.Run("tap LevelLeaderboard.PlayLevel");
            // A 0.9 s bar holes out in one shot, worth 3 stars and opening level 2.
            HoleTests.Shoot(game, 0.9f);
            game.Run("tap GameController.nextLevelButton");

            Assert.Equal(3, Stars(1));
            Assert.False(Icon(2).IsLocked);
        }

        [Fact]
        public void WithNoLivesALevelOpensTheLivesShop()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.playButton 1");
            // Lives are spent after the map has opened, so the level tap meets zero lives.
            while (LivesManager.Instance.ConsumeLife()) { }

            game.Run("tap Level1.MapLevelUI.ButtonPressed");

            Assert.Contains("tab: Lives", Commands.Texts());
            Assert.DoesNotContain("title: Level 1 Leaderboard", Commands.Texts());
        }

        [Fact]
        public void SavedScoresAreReplayedOntoTheMapUpToTheFirstUnplayedLevel()
        {
            Game.Start();
            // Scores for levels 1, 2 and 4 but none for level 3.
            PlayerPrefs.SetInt("River1_1Score", 2);
            PlayerPrefs.SetInt("River1_2Score", 5);
            PlayerPrefs.SetInt("River1_4Score", 1);

            PrefToMap.UpdateScore();

            var progress = new PlayerPrefsMapProgressManager();
            // Score 2 on level 1 replays as 3 stars and score 5 on level 2 as 1 star; level 3 has
            // no score, so level 4's saved score is not replayed and stays at 0 stars.
            Assert.Equal(3, progress.LoadLevelStarsCount(1));
            Assert.Equal(1, progress.LoadLevelStarsCount(2));
            Assert.Equal(0, progress.LoadLevelStarsCount(3));
            Assert.Equal(0, progress.LoadLevelStarsCount(4));
        }
    }
}
