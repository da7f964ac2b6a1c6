using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent PlayFab session. It logs in with the device's guid at once, and with Facebook once the player is connected
/// there; it sends statistics, loads the leaderboards and friends, and keeps the tournament's shared groups.
/// </summary>
public class PlayFabManager : MonoBehaviour
{
    public static PlayFabManager instance;

    /// <summary>Raised after the next login, once UserInfo holds the account; each handler runs once.</summary>
    public static event Action<bool> onLoginCallback;

    public static event Action<Dictionary<string, SharedGroupDataRecord>> OnSharedGroupDataGet;

    /// <summary>Friends who play (Facebook friends), refreshed after each login and by GetFriendsList.</summary>
    public static List<FriendInfo> _friends = new List<FriendInfo>();

    // LevelLeaderboard shows an entry in the slot of its position.
    private const int LevelLeaderboardSlots = 5;

    // A friend who logged in this recently counts as online.
    private const double OnlineMinutes = 10;

    private static List<string> _onlineFriends = new List<string>();

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        LoginWithDevice();
    }

    #region Login

    public void Login()
    {
        if (FacebookController.Instance.IsLoggedIn)
            LoginWithFacebook();
        else
            LoginWithDevice();
    }

    /// <summary>Moves the session to the Facebook account when Facebook is connected and the session is not on it yet.</summary>
    public void LoginWithFBIfPossible()
    {
        if (FacebookController.Instance.IsLoggedIn && !(PlayFabClientAPI.IsClientLoggedIn() && UserInfo.LastLoginWasFacebook))
            LoginWithFacebook();
    }

    private void LoginWithDevice()
    {
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = UserInfo.LastGuid, CreateAccount = true },
            result => LoggedIn(false), LogError);
    }

    private void LoginWithFacebook()
    {
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest { AccessToken = AccessToken.CurrentAccessToken.TokenString, CreateAccount = true },
            result => LoggedIn(true), LogError);
    }

    private void LoggedIn(bool withFacebook)
    {
        UserInfo.LastLoginWasFacebook = withFacebook;
        UserInfo.LastLoginWasGuid = !withFacebook;

        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), result =>
        {
            UserInfo.ParseUserData(result.AccountInfo);
            GetFriendsList(null);

            var callback = onLoginCallback;
            onLoginCallback = null;
            if (callback != null)
                callback(true);
        }, LogError);
    }

    public void UpdateDisplayName(string displayName, Action<UpdateUserTitleDisplayNameResult> callback)
    {
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = displayName }, callback, LogError);
    }

    /// <summary>Shows another player's name (display name, else Facebook name) and Facebook picture.</summary>
    public void GetOtherAcountInfo(string playFabId, Text nameText, Image avatar)
    {
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest { PlayFabId = playFabId }, result =>
        {
            UserAccountInfo info = result.AccountInfo;
            nameText.text = info.TitleInfo.DisplayName ?? (info.FacebookInfo != null ? info.FacebookInfo.FullName : string.Empty);

            if (info.FacebookInfo == null)
                return;

            FacebookController.Instance.DownloadFacebookProfilePic(info.FacebookInfo.FacebookId, picture =>
            {
                if (picture.Texture != null)
                    avatar.sprite = Sprite.Create(picture.Texture, new Rect(0, 0, picture.Texture.width, picture.Texture.height), new Vector2(0.5f, 0.5f));
            });
        }, LogError);
    }

    #endregion

    #region Statistics and leaderboards

    public static void UpdateUserStatistics(Dictionary<string, int> statistics)
    {
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
        {
            Statistics = statistics.Select(s => new StatisticUpdate { StatisticName = s.Key, Value = s.Value }).ToList()
        }, null, LogError);
    }

    /// <summary>
    /// Sends "Level"+N as 100000 - (shots × 1000 + seconds), so fewer shots, then fewer seconds, rank higher; LevelLeaderboard
    /// decodes it.
    /// </summary>
    public void UpdateLevelLeaderboard(int level, int shots, int seconds)
    {
        UpdateUserStatistics(new Dictionary<string, int> { { "Level" + level, 100000 - (shots * 1000 + seconds) } });
    }

    public void UpdateFBLeaderboardProgress(int xp)
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
            UpdateUserStatistics(new Dictionary<string, int> { { "XP", xp } });
    }

    /// <summary>The level's board among the player and his friends.</summary>
    public void LoadLevelLeaderboard(int levelId, Action<GetLeaderboardResult> callback)
    {
        PlayFabClientAPI.GetFriendLeaderboard(new GetFriendLeaderboardRequest
        {
            StatisticName = "Level" + levelId,
            MaxResultsCount = LevelLeaderboardSlots,
            IncludeFacebookFriends = true
        }, callback, LogError);
    }

    /// <summary>
    /// The top entries of the statistic for LadderLeaderManager, then the player's own entry (null when the board is empty or
    /// cannot be loaded, which ends its loading).
    /// </summary>
    public void LoadLadderLeaderboards(string statisticName, int count)
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = statisticName, MaxResultsCount = count }, result =>
        {
            if (LadderLeaderManager.onLeaderboardLoaded != null)
                LadderLeaderManager.onLeaderboardLoaded(result.Leaderboard, false);

            PlayerLeaderboardEntry mine = result.Leaderboard.FirstOrDefault(e => e.PlayFabId == UserInfo.ID);
            if (mine != null || result.Leaderboard.Count == 0)
            {
                LadderUserLoaded(mine);
                return;
            }

            PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest { StatisticName = statisticName, MaxResultsCount = 1 },
                around => LadderUserLoaded(around.Leaderboard.FirstOrDefault()), error => LadderUserLoaded(null));
        }, error => LadderUserLoaded(null));
    }

    private static void LadderUserLoaded(PlayerLeaderboardEntry entry)
    {
        if (LadderLeaderManager.onCurrentUserLeaderboardLoaded != null)
            LadderLeaderManager.onCurrentUserLeaderboardLoaded(entry);
    }

    #endregion

    #region Friends

    public static void GetFriendsList(Action callback)
    {
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest { IncludeFacebookFriends = true }, result =>
        {
            _friends = result.Friends;
            _onlineFriends = result.Friends
                .Where(f => f.Profile.LastLogin > DateTime.UtcNow.AddMinutes(-OnlineMinutes))
                .Select(f => f.FriendPlayFabId).ToList();

            if (callback != null)
                callback();
        }, LogError);
    }

    /// <summary>Refreshes the friends and who of them is online.</summary>
    public void GetOnlineFacebookFriends()
    {
        GetFriendsList(null);
    }

    public bool CheckIfFacebookisOnline(string friendPlayFabId)
    {
        return _onlineFriends.Contains(friendPlayFabId);
    }

    #endregion

    #region Shared groups

    public void CreateSharedGroup(string groupId)
    {
        PlayFabClientAPI.CreateSharedGroup(new CreateSharedGroupRequest { SharedGroupId = groupId }, null, LogError);
    }

    /// <summary>Loads the group's data and raises OnSharedGroupDataGet with it.</summary>
    public void GetSharedGroup(string groupId)
    {
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = groupId }, result =>
        {
            if (OnSharedGroupDataGet != null)
                OnSharedGroupDataGet(result.Data);
        }, LogError);
    }

    public void AddToSharedGroup(string groupId, string playFabId)
    {
        PlayFabClientAPI.AddSharedGroupMembers(new AddSharedGroupMembersRequest { SharedGroupId = groupId, PlayFabIds = new List<string> { playFabId } }, null, LogError);
    }

    public void RemoveFromSharedGroup(string groupId, string playFabId)
    {
        PlayFabClientAPI.RemoveSharedGroupMembers(new RemoveSharedGroupMembersRequest { SharedGroupId = groupId, PlayFabIds = new List<string> { playFabId } }, null, LogError);
    }

    public void UpdateSharedGroup(string groupId, Dictionary<string, string> data)
    {
        PlayFabClientAPI.UpdateSharedGroupData(new UpdateSharedGroupDataRequest { SharedGroupId = groupId, Data = data }, null, LogError);
    }

    #endregion

    private static void LogError(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
    }
}
