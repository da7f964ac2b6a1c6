using UnityEngine;

/// <summary>
/// Holds the match's hole: loading a level puts a fresh copy of its prefab (Resources, by the level's
/// name) in place of the one before.
/// </summary>
public class LevelsManager : MonoBehaviour
{
    public static LevelsManager Instance;

    private GameObject currentLevel;

    void Awake()
    {
        Instance = this;
    }

    public void LoadNewlevel(MatchInfo.LevelLocation location, string levelString)
    {
        if (currentLevel != null)
            Destroy(currentLevel);

        currentLevel = Instantiate(Resources.Load(levelString) as GameObject);
        currentLevel.SetActive(true);
    }
}
