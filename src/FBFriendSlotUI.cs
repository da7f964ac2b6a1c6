/*
 * One entry in the Facebook friend list. It shows a friend's avatar and name, and for about three
 * seconds after each update it polls PlayFabManager for online status, switching between online
 * and offline indicators. PopulateFriendData is the entry point: it stores the friend, reloads the
 * avatar only when the Facebook id changes or when forced, restarts the polling loop and marks the
 * slot as initialized. The challenge button hands the friend's PlayFab id and display name to an
 * ElvonoChallenge found in the scene, but only if the last check found the friend online.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class FBFriendSlotUI : MonoBehaviour
{
    [SerializeField]
    private RawImage m_AvatarPic;

    [SerializeField]
    private Text m_FacebookName;

    [SerializeField]
    private GameObject m_OnlineIndicator, m_OfflineIndicator;

    /// <summary>
    /// Set after the first populate; until then every call downloads the avatar.
    /// </summary>
    private bool m_BeenInitialized = false;

    /// <summary>
    /// Set only by the polling loop; starts false, so challenges are refused until a check reports
    /// the friend online.
    /// </summary>
    private bool m_IsOnline;

    // Reference to PlayFab FriendData
    private FriendInfo m_FriendInfo;

    /// <summary>
    /// Handle of the running poll, kept so a new populate can stop it.
    /// </summary>
    private IEnumerator m_StatusCheck;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Populate the Info retrieved from PlayFab
    /// </summary>
    public void PopulateFriendData(FriendInfo friendInfo, bool forceUpdate = false)
    {
        bool pullFBData = true;
        // Every condition must hold for a download to be skipped; if either FriendInfo lacks
        // Facebook data, pullFBData stays true.
        if (m_BeenInitialized && m_FriendInfo != null && m_FriendInfo.FacebookInfo != null && friendInfo.FacebookInfo != null)
        {
            if (friendInfo.FacebookInfo.FacebookId == m_FriendInfo.FacebookInfo.FacebookId)
            {
                pullFBData = false;
            }
            else
            {
                pullFBData = true;
            }
        }

        // Stored before UpdateUI and the poll, which both read m_FriendInfo.
        m_FriendInfo = friendInfo;

        if (forceUpdate)
        {
            pullFBData = true;
        }

        // Update the UI accordingly
        UpdateUI(pullFBData);

        UpdateOnlineStatus();

        m_BeenInitialized = true;
    }

    private void UpdateUI(bool pullFacebookData = false)
    {
        if (m_FriendInfo == null)
        {
            Debug.Log("No Facebook Info");
            return;
        }

        if (pullFacebookData && m_FriendInfo.FacebookInfo != null)
        {
            // The download reports back through UpdateFacebookAvatar; the name below is set
            // without waiting for it.
            FacebookController.Instance.DownloadFacebookProfilePic(m_FriendInfo.FacebookInfo.FacebookId, UpdateFacebookAvatar);
        }

        // A friend without FacebookInfo shows his PlayFab display name.
        m_FacebookName.text = m_FriendInfo.FacebookInfo != null ? m_FriendInfo.FacebookInfo.FullName : m_FriendInfo.TitleDisplayName;
    }

    private void UpdateFacebookAvatar(IGraphResult result)
    {
        // A result with no texture leaves the previous avatar in place.
        if (result.Texture != null)
        {
            m_AvatarPic.texture = result.Texture;
        }
    }

    private void UpdateOnlineStatus()
    {
        // The running loop is stopped by its own enumerator, so one loop runs at a time.
        if (m_StatusCheck != null)
            StopCoroutine(m_StatusCheck);
        m_StatusCheck = RepeatCheckOnlineStatus();
        StartCoroutine(m_StatusCheck);
    }

    IEnumerator RepeatCheckOnlineStatus()
    {
        // Six checks half a second apart: the first runs at once, the last at 2.5 s. After that
        // the indicators keep the last result.
        int checkCount = 6;
        while (checkCount > 0)
        {
            if (PlayFabManager.instance.CheckIfFacebookisOnline(m_FriendInfo.FriendPlayFabId))
            {
                m_OnlineIndicator.SetActive(true);
                m_OfflineIndicator.SetActive(false);
                m_IsOnline = true;
            }
            else
            {
                m_OnlineIndicator.SetActive(false);
                m_OfflineIndicator.SetActive(true);
                m_IsOnline = false;
            }

            checkCount--;
            yield return new WaitForSeconds(.5f);
        }
    }

    public void ChallengeButtonPressed()
    {
        if (!m_IsOnline)
        {
            Debug.Log("Not online - Maybe send a push notification challenge in the future");
            return;
        }

        if (m_FriendInfo == null)
        {
            Debug.LogError("Friend is Null");
            return;
        }


        // Searches the whole scene on each press; if no ElvonoChallenge exists, the press does
        // nothing after the checks above.
        ElvonoChallenge elvonoChallenge = FindObjectOfType<ElvonoChallenge>();
        string playFabID = m_FriendInfo.FriendPlayFabId;
        string displayName = m_FriendInfo.TitleDisplayName;

        if (elvonoChallenge != null)
        {
            elvonoChallenge.UpdateElvonoChallengeData(playFabID, displayName);
            elvonoChallenge.SelectChallenge();
        }
    }

}
