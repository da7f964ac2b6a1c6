/*
 * Shows ladder leaderboards in a fixed set of LeaderboardItem rows. ShowWindow or a board button
 * resets the rows, sets the loading state and asks PlayFabManager for a board whose name depends
 * on the stored board type. Results come back through two static actions that are subscribed only
 * while enabled. LeaderboardLoaded stores the cleaned entries, and CurrentUserLeaderboardLoaded,
 * which needs that list, fits the user in and fills the rows. IsLoading blocks new requests until
 * the user result arrives.
 */
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class LadderLeaderManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static LadderLeaderManager Instance;

    /// <summary>
    /// Raised with the fetched entries and whether full names may be shown; handled by
    /// LeaderboardLoaded while enabled.
    /// </summary>
    public static System.Action<List<PlayerLeaderboardEntry>, bool> onLeaderboardLoaded;
    public static System.Action<PlayerLeaderboardEntry> onCurrentUserLeaderboardLoaded;

    [SerializeField]
    private GameObject dots;

    [SerializeField]
    private GameObject loading;

    [SerializeField]
    private Button weeklyButtonImage;

    [SerializeField]
    private Button globalButtonImage;

    [SerializeField]
    private Button fbButtonImage;

    [SerializeField]
    private Text leaderboardTypeText;

    /// <summary>
    /// Rows filled in order from leaderboardsEntries; entries beyond the row count are not shown.
    /// </summary>
    public List<LeaderboardItem> leaderboardsItems;
    List<PlayerLeaderboardEntry> leaderboardsEntries;

    bool isLoading;
    /// <summary>
    /// Setting this also shows or hides the loading indicator, keeping the two in step.
    /// </summary>
    private bool IsLoading
    {
        get { return isLoading; }
        set 
        {
            loading.SetActive(value);
            isLoading = value;
        }
    }

    /// <summary>
    /// Board type from ShowWindow; "HNO" and "Three" choose board names, and any other value
    /// requests nothing.
    /// </summary>
    string boardType;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        onLeaderboardLoaded += LeaderboardLoaded;
        onCurrentUserLeaderboardLoaded += CurrentUserLeaderboardLoaded;
    }

    void OnDisable()
    {
        onLeaderboardLoaded -= LeaderboardLoaded;
        onCurrentUserLeaderboardLoaded -= CurrentUserLeaderboardLoaded;
    }

    /// <summary>
    /// Stores the type before the loading check, so a call during a load still changes which boards
    /// later button presses request.
    /// </summary>
    public void ShowWindow(string bType)
    {
        boardType = bType;

        if (IsLoading)
            return;

        Reset();

        switch (boardType)
        {
            case "HNO":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard1", 3);
                Debug.Log("We are loadin the HNO LB");
                break;
            case "Three":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard3", 3);
                break;
            default:
                break;
        }
    }

    public void LoadWeeklyLeaderboard()
    {
        if (IsLoading)
            return;

        Reset();

        switch (boardType)
        {
            case "HNO":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard1", 3);
                break;
            case "Three":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard3", 3);
                break;
            default:
                break;
        }
        // The button for the board now shown is disabled and the other two are enabled.
        leaderboardTypeText.text = "Weekly";
        globalButtonImage.enabled = true;
        fbButtonImage.enabled = true;
        weeklyButtonImage.enabled = false;
    }

    public void LoadGlobalLeaderboard()
    {
        if (IsLoading)
            return;

        Reset();

        switch (boardType)
        {
            case "HNO":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard2", 3);
                break;
            case "Three":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard4", 3);
                break;
            default:
                break;
        }
        leaderboardTypeText.text = "All Time";
        globalButtonImage.enabled = false;
        fbButtonImage.enabled = true;
        weeklyButtonImage.enabled = true;
    }

    /// <summary>
    /// Without a Facebook login it starts the login and returns, so nothing loads until the button
    /// is pressed again. It requests the same boards as LoadGlobalLeaderboard.
    /// </summary>
    public void LoadFBLeaderboard()
    {
        if (!FacebookController.Instance.IsLoggedIn) 
        {
            FacebookController.Instance.Login ();
            return;
        } 

        if(IsLoading)
            return;

        Reset();

        switch (boardType)
        {
            case "HNO":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard2", 3);
                break;
            case "Three":
                PlayFabManager.instance.LoadLadderLeaderboards("Weekly leaderboard4", 3);
                break;
            default:
                break;
        }
        leaderboardTypeText.text = "Facebook";
        globalButtonImage.enabled = true;
        fbButtonImage.enabled = false;
        weeklyButtonImage.enabled = true;
    }

    /// <summary>
    /// A null result only ends loading and leaves the rows reset.
    /// </summary>
    void CurrentUserLeaderboardLoaded(PlayerLeaderboardEntry currentUserEntry)
    {
        if (currentUserEntry == null)
        {
            IsLoading = false;
            return;
        }

        if (currentUserEntry.DisplayName == null)
            currentUserEntry.DisplayName = "Player" + Random.Range (1111, 9999);
        // Keeps the first whitespace-separated word, so "first second" becomes "first".
        currentUserEntry.DisplayName = currentUserEntry.DisplayName.Split()[0];
            var target = leaderboardsEntries.FirstOrDefault(r => r.PlayFabId == currentUserEntry.PlayFabId);
        // If the user is not among the fetched entries, the last entry is replaced by the user and
        // the dots row is shown. With 10 entries, index 9 becomes the user.
        if (target == null)
        {
            dots.SetActive(true);
            leaderboardsEntries[leaderboardsEntries.Count - 1] = currentUserEntry;
        }
            
        for (int i = 0; i < leaderboardsItems.Count && i < leaderboardsEntries.Count; i++)
        {
            leaderboardsItems[i].SetValues(leaderboardsEntries[i]);
        }

        IsLoading = false;
    }

    /// <summary>
    /// Null names get a placeholder from Player1111 to Player9998 and skip trimming. Other names
    /// keep the first word, plus the second when isPrivateDataShown, so "a b c" becomes "a b" or
    /// "a".
    /// </summary>
    void LeaderboardLoaded(List<PlayerLeaderboardEntry> entries, bool isPrivateDataShown)
    {
        foreach (var entry in entries)
        {
            if (entry.DisplayName == null) {
                entry.DisplayName = "Player" + Random.Range (1111, 9999);
                continue;
            }
            var firstName = entry.DisplayName.Split()[0];
            var lastName = entry.DisplayName.Split().Length > 1 ? entry.DisplayName.Split()[1] : string.Empty;
            if (isPrivateDataShown)
                entry.DisplayName = firstName + " " + lastName;
            else
                entry.DisplayName = firstName;
        }
        leaderboardsEntries = entries;
    }

    /// <summary>
    /// Clears every row, marks loading and hides the dots before a new request.
    /// </summary>
    void Reset()
    {
        leaderboardsItems.ForEach(r => r.Reset());
        IsLoading = true;
        dots.SetActive(false);
    }
}
