/*
 * Tracks the player's profile level from stars earned on the map and drives the profile and
 * level-up windows. Experience is the star count of each consecutive passed level times
 * _rewardData._xpPerStar. The cumulative _requiredXPPerLevel table bounds the current level, which
 * is stored under "LP_CurrentLevel". Start computes stats and level before RefreshFields, because
 * the labels and bars read those values, then pushes the points to a Facebook leaderboard through
 * PlayFabManager. A level-up credits star and booster rewards through StoreManager and opens a
 * congratulations window, and closing that window checks the level again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PlayFab;

public class LevelProgressController : MonoBehaviour {

	[SerializeField]
	private RewardSystem _rewardData;

	[SerializeField]
	private GameObject _levelProgressWindow;

    [SerializeField]
    private TextMeshProUGUI _connectStatus;

    [SerializeField]
    private Image _profilePictureInfo;

    [SerializeField]
    private Image _profilePictureWindow;

    [SerializeField]
    private TextMeshProUGUI _profileUsernameInfo;

    [SerializeField]
    private TextMeshProUGUI _profileUsernameWindow;

    [SerializeField]
    private TextMeshProUGUI _profileStarInfo;

    [SerializeField]
    private TextMeshProUGUI _profileStarWindow;

    [SerializeField]
    private Slider _profileBarInfo;

    [SerializeField]
    private Slider _profileBarWindow;

    [SerializeField]
    private TextMeshProUGUI _starsAmount;

    [SerializeField]
    private TextMeshProUGUI _boostersAmount;

    [SerializeField]
    private GameObject _infiniteBooster;

    [SerializeField]
    private TextMeshProUGUI _starsCollectedLable;

    [SerializeField]
    private TextMeshProUGUI _levelsPassedLable;

    [SerializeField]
    private GameObject _congratsWindow;

    [SerializeField]
    private TextMeshProUGUI _congratsMessage;

    [SerializeField]
    private TextMeshProUGUI _starsRewardMessage;

    [SerializeField]
    private TextMeshProUGUI _boosterRewardMessage;

    [SerializeField]
    private TextMeshProUGUI _tournamentsWon;

    [SerializeField]
    private TextMeshProUGUI _percentWon;

    [SerializeField]
    private TextMeshProUGUI _longWinStreak;

    [SerializeField]
    private TextMeshProUGUI _holeInOneCount;

    [SerializeField]
    private GameObject _loader;

    /// <summary>
    /// Per-level star counts come from player preferences; a count of 0 marks the first level not
    /// yet passed.
    /// </summary>
    private IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();

    private int CurrentLevel
    {
        get
        {
            // Defaults to level 1 when the key has never been written.
            return PlayerPrefs.GetInt("LP_CurrentLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("LP_CurrentLevel", value);
        }
    }

    /// <summary>
    /// The lower bound is the sum of the first CurrentLevel table entries, and LevelMaxPoints adds
    /// one more entry. With a table of 0, 100, 150 and CurrentLevel 1, the bounds are 0 and 100.
    /// The table therefore needs at least CurrentLevel + 1 entries.
    /// </summary>
    private float LevelMinPoints
    {
        get
        {
            int pointSum = 0;

            for (int i = 0; i < CurrentLevel; i++)
            {
                pointSum += _rewardData._requiredXPPerLevel[i];
            }

            return pointSum;
        }
    }

    private float LevelMaxPoints
    {
        get
        {
            int pointSum = 0;

            for (int i = 0; i <= CurrentLevel; i++)
            {
                pointSum += _rewardData._requiredXPPerLevel[i];
            }

            return pointSum;
        }
    }

    /// <summary>
    /// Stars are counted from level 1 and the count stops at the first level with none, so later
    /// levels are ignored. Stars of 3, 2, 0, 3 at 10 XP per star give 50.
    /// </summary>
    private float CurrentPoints
    {
        get
        {
            int starsSum = 0;
            int passedStars;

            for (int i = 1; i <= _rewardData._levelAmount; i++)
            {
                passedStars = _mapProgressManager.LoadLevelStarsCount(i);

                if (passedStars == 0)
                {
                    break;
                }

                starsSum += passedStars * _rewardData._xpPerStar;
            }

            return starsSum;
        }
    }

    /// <summary>
    /// CurrentProgress, LevelsPassed and StarsCollected are cached by RecalculateLevel and
    /// RecalculateStats and then read by RefreshFields.
    /// </summary>
    private float CurrentProgress
    { 
        get; 
        set; 
    }

    private float LevelsPassed
    {
        get;
        set;
    }

    private float StarsCollected
    {
        get;
        set;
    }

    private void OnEnable()
    {
        // Both static-event subscriptions are removed again in OnDisable, so a disabled or
        // destroyed controller stops receiving them.
        FacebookController.OnInfoUpdate += RefreshFields;
        PlayFabManager.onLoginCallback += SendFBDataToPlayFab;
    }

    private void OnDisable()
    {
        FacebookController.OnInfoUpdate -= RefreshFields;
        PlayFabManager.onLoginCallback -= SendFBDataToPlayFab;
    }

	void Start ()
    {
        RecalculateStats();
        RecalculateLevel();
        RefreshFields();
        UpdateLeaderboard();
	}

    public void RecalculateLevel()
    {
        // Gives the fraction of the way from the lower to the upper bound, clamped to 0–1. For
        // example, 50 points between 0 and 100 gives 0.5, and anything at or past 100 gives 1.
        CurrentProgress = Mathf.Clamp01((CurrentPoints - LevelMinPoints) / (LevelMaxPoints - LevelMinPoints));

        // The level rises by only one per call, even when the points cover several levels.
        // CloseCongratsWindow calls this again, so each further level-up gets its own window.
        // Rewards are read at CurrentLevel - 1 after the increment, so moving from level 1 to 2
        // reads reward index 1.
        if (Mathf.Approximately(CurrentProgress, 1))
        {
            CurrentLevel++;
            StoreManager.instance.CreditBalance("Stars", _rewardData._starRewards[CurrentLevel - 1]);
            StoreManager.instance.CreditBalance("Boosters", _rewardData._energyRewards[CurrentLevel - 1]);
            ShowCongratsWindow();
        }
    }

    /// <summary>
    /// Walks the levels from 1 until the first one with no stars. Each level before that adds its
    /// stars and counts as one passed level.
    /// </summary>
    public void RecalculateStats()
    {
        StarsCollected = 0;
        LevelsPassed =  0;

        for (int i = 1; i <= _rewardData._levelAmount; i++)
        {
            var passedStars = _mapProgressManager.LoadLevelStarsCount(i);

            if (passedStars == 0)
            {
                break;
            }

            StarsCollected += passedStars;
            LevelsPassed++;
        }
    }

    /// <summary>
    /// The login flag is not read; any login callback resends the current points.
    /// </summary>
    public void SendFBDataToPlayFab(bool loggedIn)
    {
        UpdateLeaderboard();
    }

    public void UpdateLeaderboard()
    {
        Debug.Log("Data sent");
        // The points are truncated to an int for the leaderboard value.
        PlayFabManager.instance.UpdateFBLeaderboardProgress((int)CurrentPoints);
    }

    /// <summary>
    /// The labels are filled in every scene, but only the "MainMenu" and "Map" scenes open the
    /// window. Opening it hides the main menu or sets the map's levelButtonActive flag.
    /// </summary>
    public void ShowCongratsWindow()
    {
        AudioController.Play("LevelUp");
        _congratsMessage.text = CurrentLevel.ToString();
        _starsRewardMessage.text = _rewardData._starRewards[CurrentLevel - 1].ToString();
        _boosterRewardMessage.text = _rewardData._energyRewards[CurrentLevel - 1].ToString();

        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                {
                    MainMenu.Instance.ShowMainMenu(false);
                    _congratsWindow.SetActive(true);
                    break;
                }

            case "Map":
                {
                    MapCanvasGUI.Instance.levelButtonActive = true;
                    _congratsWindow.SetActive(true);
                    break;
                }
        }    
    }

    public void CloseCongratsWindow()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                {
                    MainMenu.Instance.ShowMainMenu(true);
                    MainMenu.Instance.UpdateText();
                    break;
                }

            case "Map":
                {
                    MapCanvasGUI.Instance.levelButtonActive = false;
                    MapCanvasGUI.Instance.UpdateText();
                    break;
                }
        }    
        // The window closes before RecalculateLevel runs, so a further level-up can open it again
        // straight away. RefreshFields then shows the new level and bar.
        _congratsWindow.SetActive(false);
        RecalculateLevel();
        RefreshFields();
    }

	public void ShowLevelProgressWindow()
	{

        // Only the "MainMenu" and "Map" scenes are handled; in any other scene the window stays
        // closed. CloseLevelProgressWindow undoes the same scene-specific state.
        switch (SceneManager.GetActiveScene().name) 
        {
            case "MainMenu":
            {
                    MainMenu.Instance.ShowMainMenu(false);
                    _levelProgressWindow.SetActive(true);
                    break;
            }

            case "Map":
            {
                    MapCanvasGUI.Instance.levelButtonActive = true;
                    _levelProgressWindow.SetActive(true);
                    break;
            }
        }
	}

	public void CloseLevelProgressWindow()
	{
        
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
            {
                    _levelProgressWindow.SetActive(false);
                    MainMenu.Instance.ShowMainMenu(true);
                    break;
            }

            case "Map":
            {
                    MapCanvasGUI.Instance.levelButtonActive = false;
                    _levelProgressWindow.SetActive(false);
                    break;
            }
        }
		
	}

    public void LoginToFacebook()
    {
        // The loader stays visible until RefreshFields hides it, and RefreshFields runs on
        // FacebookController's info update event.
        _loader.SetActive(true);
        FacebookController.Instance.Login();
    }

    public void LogoutFromFacebook()
    {
        FacebookController.Instance.Logout();
    }

    /// <summary>
    /// Reads the tournament and streak counters from player preferences and the balances from
    /// StoreManager. StarsCollected, LevelsPassed and CurrentProgress must already be computed, or
    /// their previous values are shown.
    /// </summary>
    public void RefreshFields()
    {
        int tournamentWins = PlayerPrefs.GetInt("TournamnentWins");
        int tournamentPlays = PlayerPrefs.GetInt("TournamnentPlays");
        int highStreak = PlayerPrefs.GetInt("HighStreak");
        int holeInOneCount = PlayerPrefs.GetInt("HoleInOne");

        _loader.SetActive(false);

        _profileUsernameInfo.text = _profileUsernameWindow.text = UserInfo.UserName;

        if (Facebook.Unity.FB.IsLoggedIn)
            _connectStatus.text = "Connected as\n" + FacebookController.Instance.Name;
        else
            _connectStatus.text = "Not Connected";

        _starsAmount.text = StoreManager.instance.Stars.ToString();

        // The mere presence of the "UnlimitedBoosters" key, whatever its value, replaces the
        // booster count with the infinite icon.
        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
        {
            _boostersAmount.text = string.Empty;
            _infiniteBooster.SetActive(true);
        }

        else
        {
            _boostersAmount.text = StoreManager.instance.Boosters.ToString();
        }

        _holeInOneCount.text = holeInOneCount.ToString();
        _tournamentsWon.text = tournamentWins.ToString();

        if (tournamentPlays > 0)
        {
            // Integer division happens before rounding, so 3 wins in 7 plays gives 300 / 7 = 42
            // and shows "42%". The check above avoids dividing by zero plays.
            double wonTournamentsPercent = Mathf.Round(tournamentWins * 100 / tournamentPlays);
            _percentWon.text = wonTournamentsPercent + "%";
        }

        else
        {
            _percentWon.text = "0%";
        }
       
        _longWinStreak.text = highStreak.ToString();

        _starsCollectedLable.text = StarsCollected.ToString();
        _levelsPassedLable.text = LevelsPassed.ToString();

        // Each value is assigned to both the info panel and the window at once, which keeps the
        // two profile views in step.
        _profilePictureWindow.sprite = _profilePictureInfo.sprite = AvatarController.Instance.Avatar;
        _profileStarWindow.text = _profileStarInfo.text = CurrentLevel.ToString();
        _profileBarWindow.value = _profileBarInfo.value = CurrentProgress;
    }
}
