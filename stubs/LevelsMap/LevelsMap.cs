// Stand-in for the Levels Map asset: completing a level keeps its best star count in PlayerPrefs (through PlayerPrefsMapProgressManager), which the map and the progress screens read back.
using UnityEngine;

public interface IMapProgressManager
{
    int LoadLevelStarsCount(int level);
    void SaveLevelStarsCount(int level, int starsCount);
}

public class PlayerPrefsMapProgressManager : IMapProgressManager
{
    static string Key(int level) => string.Format("Level.{0:000}.StarsCount", level);
    public int LoadLevelStarsCount(int level) => PlayerPrefs.GetInt(Key(level), 0);
    public void SaveLevelStarsCount(int level, int starsCount) => PlayerPrefs.SetInt(Key(level), starsCount);
}

public class LevelsMap : MonoBehaviour
{
    static readonly IMapProgressManager progress = new PlayerPrefsMapProgressManager();

    // A replay with fewer stars keeps the level's best.
    public static void CompleteLevel(int number, int starsCount)
    {
        int stars = System.Math.Clamp(starsCount, 0, 3);
        if (stars > progress.LoadLevelStarsCount(number)) progress.SaveLevelStarsCount(number, stars);
    }
}
