/*
 * Fills and shows a per-level leaderboard window for the level number stored under the "LevelInt"
 * preference. When both the Facebook and PlayFab sessions are logged in, it asks PlayFabManager
 * for that level's board and fills one slot per entry in the GetLeaderboardEntries callback.
 * Otherwise every slot shows its invite holder instead of an avatar. Either path ends by showing
 * the window and playing its "LevelLeaderboard" tween, and UndoGameLeaderboard hides the window
 * and rewinds the tween.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab.ClientModels;
using System.Collections;
using PlayFab;

public class LevelLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance that awoke.
    /// </summary>
    public static LevelLeaderboard Instance { get; private set; }

    /// <summary>
    /// Slots from the returned entry count up to this value are switched to invite holders, so the
    /// holder arrays need at least this many elements.
    /// </summary>
    [SerializeField]
    private int _slotsAmount;

    [SerializeField]
    private GameObject _leaderboardWindow;

    [SerializeField]
    private Text _levelNumber;

    /// <summary>
    /// _strokes, _times, _names, _avatars, _avatarHolders and _inviteHolders are parallel arrays:
    /// index i is the slot for leaderboard position i.
    /// </summary>
    [SerializeField]
    private Text[] _strokes;

    [SerializeField]
    private Text[] _times;

    [SerializeField]
    private Text[] _names;

    [SerializeField]
    private Image[] _avatars;

    [SerializeField]
    private GameObject[] _avatarHolders;

    [SerializeField]
    private GameObject[] _inviteHolders;
 
    private void Awake()
    {
        Instance = this;
    }

	void Start ()
    {

	}

    public void ShowLeaderboard()
    {
        
      
        // Online, the window appears only when the leaderboard callback runs. Offline, every slot
        // becomes an invite and StartGameplay shows the window at once.
        int levelId = PlayerPrefs.GetInt("LevelInt");

        _levelNumber.text = "Level " + levelId + " Leaderboard";

        if (FacebookController.Instance.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
            PlayFabManager.instance.LoadLevelLeaderboard(levelId, GetLeaderboardEntries);
        else
        {
            for (int i = 0; i < _avatarHolders.Length; i++)
            {
                _avatarHolders[i].SetActive(false);
            }

            for (int i = 0; i < _inviteHolders.Length; i++)
            {
                _inviteHolders[i].SetActive(true);
            }

            StartGameplay();
        }
    }
    public  void InGameLeaderboard()
    {

        // The tween starts at once, and the board is loaded and shown after LoadingInGame's
        // half-second delay.
        DG.Tweening.DOTween.Play("LevelLeaderboard");
        StartCoroutine(LoadingInGame());

    }
    /// <summary>
    /// Uses the same level lookup and offline fallback as ShowLeaderboard, but shows the window in
    /// both branches. Online, it is therefore shown before the entries arrive and shown again when
    /// GetLeaderboardEntries runs.
    /// </summary>
    public IEnumerator LoadingInGame()
    {
        yield return new WaitForSeconds(0.5f);
        int levelId = PlayerPrefs.GetInt("LevelInt");

        _levelNumber.text = "Level " + levelId + " Leaderboard";

        if (FacebookController.Instance.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
            PlayFabManager.instance.LoadLevelLeaderboard(levelId, GetLeaderboardEntries);
        else
        {
            for (int i = 0; i < _avatarHolders.Length; i++)
            {
                _avatarHolders[i].SetActive(false);
            }

            for (int i = 0; i < _inviteHolders.Length; i++)
            {
                _inviteHolders[i].SetActive(true);
            }
        }
        _leaderboardWindow.SetActive(true);
        DG.Tweening.DOTween.Play("LevelLeaderboard");
    }

    public  void UndoGameLeaderboard()
    {
        _leaderboardWindow.SetActive(false);
        // Rewinding returns the tween to its start, so the next Play runs it from the beginning.
        DG.Tweening.DOTween.Rewind("LevelLeaderboard");
    }

    /// <summary>
    /// Each entry fills the slot at its own position, and slots past the entry count become
    /// invites. With 3 entries and 5 slots, slots 3 and 4 show invite holders.
    /// </summary>
    public void GetLeaderboardEntries(GetLeaderboardResult result)
    {
        int levelId = PlayerPrefs.GetInt("LevelInt");

        foreach (PlayerLeaderboardEntry entry in result.Leaderboard)
        {
            ScoreUpdate(entry);
        }

        for (int i = result.Leaderboard.Count; i < _slotsAmount; i++)
        {
            _avatarHolders[i].SetActive(false);
            _inviteHolders[i].SetActive(true);
        }

        // A zero entry for this level is added only when none exists, so a stored score is never
        // replaced.
        if (!UserInfo.PlayerData.statistics.ContainsKey("Level" + levelId))
        {
            UserInfo.PlayerData.statistics.Add("Level" + levelId, 0);
        }
      
        _leaderboardWindow.SetActive(true);
        DG.Tweening.DOTween.Play("LevelLeaderboard");
    }
   
    public void PlayLevel()
    {

    
        SceneManager.LoadSceneAsync("SingleMatchMode");
    }                                

    public void StartGameplay()
    {
        _leaderboardWindow.SetActive(true);
        DG.Tweening.DOTween.Play("LevelLeaderboard");
    }

    private void ScoreUpdate(PlayerLeaderboardEntry entry)
    {
        // The stat value is 100000 minus (strokes × 1000 + seconds), so a higher value means fewer
        // strokes. For example, 96958 gives 3042, which decodes to 3 strokes and 42 seconds;
        // seconds decode correctly only below 1000.
        int strokesAndSeconds = 100000 - entry.StatValue;
        int stroke = strokesAndSeconds / 1000;
        int time = strokesAndSeconds % 1000;
        _strokes[entry.Position].text = "Strokes: " + stroke;
        _times[entry.Position].text = "Seconds: " + time;
        // The slot's name text and avatar image are handed to PlayFabManager to be filled from
        // that player's account.
        PlayFabManager.instance.GetOtherAcountInfo(entry.PlayFabId, _names[entry.Position], _avatars[entry.Position]);
    }

    private void CheckForMyScore(PlayerLeaderboardEntry entry)
    {
        int levelId = PlayerPrefs.GetInt("LevelInt");

        if (entry.PlayFabId == UserInfo.ID)
        {
            UserInfo.PlayerData.statistics.Add("Level" + levelId, entry.StatValue);
        }
    }

    public void InviteFriend()
    {
        // Without a Facebook session the press logs in instead; a later press sends the invite.
        if (!FacebookController.Instance.IsLoggedIn)
            FacebookController.Instance.Login();
        else
            FacebookController.Instance.InviteFriend();
    }
}
