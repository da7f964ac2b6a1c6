/*
 * Works out a progress level from the stars saved for each map level and pays out rewards when the
 * progress bar fills. On Start, stars and passed levels are counted first, then progress is
 * computed between the cumulative XP thresholds of the current and next level. A full bar raises
 * the stored level by one, credits star and booster rewards, and opens a congratulations window
 * that also sends the level to PlayFab when logged in. The level lives in PlayerPrefs, so it
 * persists between sessions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Manage LP system.
/// </summary>
public class LevelProgressControllerMap : MonoBehaviour
{
    [SerializeField] private RewardSystem _rewardData;

    [SerializeField] private GameObject _congratsWindow;
    [SerializeField] private Text _congratsMessage;
    [SerializeField] private Text _starsRewardMessage;
    [SerializeField] private Text _boosterRewardMessage;

    private IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();

    private int CurrentLevel
    {
        // Defaults to 1 when nothing is stored yet.
        get { return PlayerPrefs.GetInt("LP_CurrentLevel", 1); }
        set { PlayerPrefs.SetInt("LP_CurrentLevel", value); }
    }

    private float LevelMinPoints
    {
        get
        {
            // Sums the requirements at indices 0 to CurrentLevel-1; e.g. requirements [0, 10, 20]
            // at level 1 give 0 here and 10 for LevelMaxPoints.
            int total = 0;
            for (int i = 0; i < CurrentLevel; i++)
            {
                total += _rewardData._requiredXPPerLevel[i];
            }
            return total;
        }
    }
    private float LevelMaxPoints
    {
        get
        {
            int total = 0;
            for (int i = 0; i <= CurrentLevel; i++)
            {
                total += _rewardData._requiredXPPerLevel[i];
            }
            return total;
        }
    }

    private float CurrentPoints
    {
        get
        {
            int total = 0;
            for (int i = 1; i <= _rewardData._levelAmount; i++)
            {
                int count = _mapProgressManager.LoadLevelStarsCount(i);
                // Counting stops at the first level with no stars, so stars on later levels after
                // a gap add nothing.
                if (count == 0) break;
                total += count * _rewardData._xpPerStar;
            }
            return total;
        }
    }

    private float CurrentProgress { get; set; }

    private float LevelsPassed { get; set; }

    private float StarsCollected { get; set; }

    private void Start()
    {
        RecalculateStats();
        RecalculateLevel();
    }

    private void RecalculateLevel()
    {
        // Clamping keeps the value in 0..1, so points beyond the threshold still read as exactly
        // 1; e.g. 15 points between 10 and 30 gives 0.25.
        CurrentProgress = Mathf.Clamp01((CurrentPoints - LevelMinPoints) / (LevelMaxPoints - LevelMinPoints));
        
        if (Mathf.Approximately(CurrentProgress, 1f))
        {
            // Only one level is gained per call; after the increment, CurrentLevel - 1 indexes the
            // rewards of the level just completed.
            CurrentLevel++;
            StoreManager.instance.CreditBalance("Stars", _rewardData._starRewards[CurrentLevel - 1]);
            StoreManager.instance.CreditBalance("Boosters", _rewardData._energyRewards[CurrentLevel - 1]);
            ShowCongratsWindow();
        }

        // Store the current LP in a bit that can be retrieved later
        UserInfo.CurrentLP = CurrentLevel;
    }

    private void RecalculateStats()
    {
        StarsCollected = 0;
        LevelsPassed = 0;
        for (int i = 1; i <= _rewardData._levelAmount; i++)
        {
            int count = _mapProgressManager.LoadLevelStarsCount(i);
            if (count == 0)
                break;

            StarsCollected += count;
            LevelsPassed++;
        }
    }

    private void ShowCongratsWindow()
    {
        // Shows the new level number, with rewards read from the same index used when crediting
        // them.
        _congratsMessage.text = "Level " + CurrentLevel.ToString();
        _starsRewardMessage.text = _rewardData._starRewards[CurrentLevel - 1].ToString();
        _boosterRewardMessage.text = _rewardData._energyRewards[CurrentLevel - 1].ToString();
        _congratsWindow.SetActive(true);

        // if logged in, pass this info to playfab for an update
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        // submit the new value
        PlayFabManager.UpdateUserStatistics(new Dictionary<string, int> { { "XPPoints", CurrentLevel } });
    }

    public void CloseCongratsWindow()
    {
        // make sure the "Next level" button is correct when returning to the level map
        MapCanvasGUI.Instance.UpdateText();
        _congratsWindow.SetActive(false);
    }
}
