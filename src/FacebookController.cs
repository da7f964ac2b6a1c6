using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Persistent Facebook session: login and logout, the player's name and picture, friend invites and pictures.
/// </summary>
public class FacebookController : MonoBehaviour
{
    public static FacebookController Instance { get; private set; }

    /// <summary>Raised when the player's Facebook details change: login done or failed, logout.</summary>
    public static event System.Action OnInfoUpdate;

    public bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public string Name { get; private set; }

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
        FB.Init();
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
    }

    private void OnLogin(ILoginResult result)
    {
        if (!FB.IsLoggedIn)
        {
            Debug.Log("Facebook login failed: " + result.Error);
            InfoUpdated();
            return;
        }

        FB.API("/me?fields=name", HttpMethod.GET, OnMe);
        DownloadFacebookProfilePic(AccessToken.CurrentAccessToken.UserId, picture => AvatarController.Instance.Avatar = Picture(picture));
        PlayFabManager.instance.LoginWithFBIfPossible();
    }

    private void OnMe(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error))
            Name = (string)result.ResultDictionary["name"];

        InfoUpdated();
    }

    /// <summary>Disconnects Facebook; the PlayFab session goes back to the device's account.</summary>
    public void Logout()
    {
        FB.LogOut();
        Name = null;
        AvatarController.Instance.ResetAvatar();
        PlayFabManager.instance.Login();
        InfoUpdated();
    }

    public void InviteFriend()
    {
        FB.AppRequest("Come and play mini golf with me!", result => Debug.Log("Facebook invite: " + (result.Error ?? "sent")));
    }

    /// <summary>
    /// Shows the default enemy avatar until the opponent's picture arrives, and sends this player's Facebook id to the
    /// opponent through the match's room (MatchManager's LoadOppAvatar).
    /// </summary>
    public void InformOppToLoadAvatar()
    {
        AvatarController.Instance.ResetEnemyAvatar();
        if (IsLoggedIn)
            MatchManager.Instance.photonView.RPC("LoadOppAvatar", PhotonTargets.Others, AccessToken.CurrentAccessToken.UserId);
    }

    public void LoadOppAvatar(string facebookId)
    {
        DownloadFacebookProfilePic(facebookId, picture => AvatarController.Instance.EnemyAvatar = Picture(picture));
    }

    private static Sprite Picture(IGraphResult picture)
    {
        if (picture.Texture == null)
            return null;
        return Sprite.Create(picture.Texture, new Rect(0, 0, picture.Texture.width, picture.Texture.height), new Vector2(0.5f, 0.5f));
    }

    public void DownloadFacebookProfilePic(string facebookId, FacebookDelegate<IGraphResult> callback)
    {
        FB.API("/" + facebookId + "/picture?type=square&width=128&height=128", HttpMethod.GET, callback);
    }

    private void InfoUpdated()
    {
        if (OnInfoUpdate != null)
            OnInfoUpdate();
    }
}
