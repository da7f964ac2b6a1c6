using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        [Fact]
        public void SavedScoresAreReplayedOntoTheMapUpToTheFirstUnplayedLevel()
        {
            Game.Start();
            PlayerPrefs.SetInt("River1_1Score", 2);
            PlayerPrefs.SetInt("River1_2Score", 5);
            PlayerPrefs.SetInt("River1_4Score", 1);

            PrefToMap.UpdateScore();

            var progress = new PlayerPrefsMapProgressManager();
            Assert.Equal(3, progress.LoadLevelStarsCount(1));
            Assert.Equal(1, progress.LoadLevelStarsCount(2));
            Assert.Equal(0, progress.LoadLevelStarsCount(3));
            Assert.Equal(0, progress.LoadLevelStarsCount(4));
        }
    }
}
