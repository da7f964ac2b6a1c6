/*
 * Runs a challenge handshake between two users over ELVONO custom actions whose payload is a
 * ChallengeAction serialized to JSON. The sender goes from SelectChallenge to ChallengeSelected
 * and SendChallenge, which makes sure a private room exists and then sends a Challenge. The
 * receiver's OnCustomAction dispatches by ActionType. ChallengeReceived shows Accept/Decline or
 * replies busy. ChallengeAccepted checks stars, answers, and launches the match. When the sender
 * receives an "Accept", it launches too. Both sides then load the multiplayer scene with the
 * PhotonRoomName the sender generated. challengeRoomID, m_challengeAction and
 * m_InChallengeExchange are shared state, written by both incoming actions and local sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayFab.Json;
using ELVONO;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Responses;
using ELVONOResponses = ELVONO.Responses;
using ELVONOEnum = ELVONO.ELVONOEnum;
using UnityEngine.SceneManagement;
using System;
using ELVONO.UI;
using UI.Pagination;

/// <summary>
/// Single message shape for every action type; JsonUtility writes only these public fields, and
/// fields a message type doesn't use keep their defaults.
/// </summary>
[System.Serializable]
public class ChallengeAction
{
    public string ActionType;
    public string SenderID;
    public string TargetID;

    public string SenderNick;
    public string ChallengeResponse;
    public string RoomID;

    //Match specifics
    public int LastMatchTypeID;
    public string LastLevelNumber;
    /// <summary>
    /// Holds MatchInfo.LastLevelLocation cast to int, and is cast back to MatchInfo.LevelLocation
    /// on accept.
    /// </summary>
    public int LastLevelLocation;
    /// <summary>
    /// Built by the sender in FormatChallenge; both sides use it as the Photon room name, so they
    /// meet in the same room.
    /// </summary>
    public string PhotonRoomName;


    public override string ToString()
    {
        return $"[Action] {ActionType}" +
            $"[SenderID] {SenderID} [TargetID]{TargetID} [SenderNick]{SenderNick} " +
            $"[Challenge Response]{ChallengeResponse} [ROOMID]{RoomID}" +
            $"[MatchTypeID]{LastMatchTypeID} [LevelNumber]{LastLevelNumber} [LevelLocation]{LastLevelLocation} [PhotonRoomName]"
            + PhotonRoomName;
    }
}

/// <summary>
/// Drives the challenge handshake over ELVONO custom actions: challenge, then accept/deny, cancel,
/// busy or unavailable. m_InChallengeExchange marks an open exchange so a second incoming challenge
/// gets a busy reply.
/// </summary>
public class ElvonoChallenge : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static ElvonoChallenge Instance;

    public GameObject SelectLevelUI;

    /// <summary>
    /// Room through which every outgoing action is sent; overwritten by each incoming action and by
    /// SendChallenge.
    /// </summary>
    private string challengeRoomID = string.Empty;

    private bool m_InChallengeExchange;
    /// <summary>
    /// Write-only, so ElvonoManager can clear the exchange when the chat UI opens or closes.
    /// </summary>
    public bool InChallengeExchange { set { m_InChallengeExchange = value;  } }

    /// <summary>
    /// Last challenge sent or received; ChallengeAccepted, ChallengeDeclined and LaunchDirectPlay
    /// read it, so it must be set before they run.
    /// </summary>
    private ChallengeAction m_challengeAction;

    /// <summary>
    /// Set through UpdateElvonoChallengeData; SendChallenge stops while the ID is empty.
    /// </summary>
    private string otherUserProfileID;
    private string otherUserProfileNick;

    private void Start()
    {
        ElvonoChallenge.Instance = this;
        HookUpSelectLevelUI();
    }

    private void LogElvonoInfo()
    {
        var customActionType = "None";
        if (FIZZSDK.IsConnected())
        {
            customActionType = m_challengeAction != null ? m_challengeAction.ActionType : "None";
        }
        Debug.LogFormat("[UID]{0} [CA]{1}", UserInfo.ID, customActionType);
    }

    #region OnEnable/OnDisable
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled component receives no
    /// actions.
    /// </summary>
    private void OnEnable()
    {
        ELVONOEvents.OnCustomAction += OnCustomAction;
        ELVONOEvents.OnRoomActive += OnRoomActive;
    }

    private void OnDisable()
    {
        ELVONOEvents.OnCustomAction -= OnCustomAction;
        ELVONOEvents.OnRoomActive -= OnRoomActive;
    }
    #endregion

    void Update()
    {
        
    }

    public void UpdateElvonoChallengeData(string profileID, string profileNick)
    {
        otherUserProfileID = profileID;
        otherUserProfileNick = profileNick;
    }

    private void OnCustomAction(IFIZZCustomAction customAction)
    {
        // The SDK also delivers this user's own sends; they are ignored so a user never answers
        // themselves.
        if (customAction.IsSelfAction)
            return;

        ChallengeAction action = JsonUtility.FromJson<ChallengeAction>(customAction.Data);
        // Replies go back through this room, so it must be captured before any response is sent;
        // a challenge answered busy then puts back the room of the open exchange.
        string exchangeRoomID = challengeRoomID;
        challengeRoomID = customAction.RoomId;//gets the room ID from the other user 

        // In any scene whose name contains "Multi", a Challenge is declined automatically and
        // every other action type is ignored; m_challengeAction is set first because
        // ChallengeDeclined replies to its SenderID.
        if (SceneManager.GetActiveScene().name.Contains("Multi"))//while in a Multiplayer scene this user is busy
        {
            Debug.Log("*****Action Type" + action.ActionType + "****");
            if (action.ActionType == "Challenge")
            {
                m_challengeAction = action;
                ChallengeDeclined();
            }
        }
        else
        {
            switch (action.ActionType)
            {
                case "Challenge":
                    // Read before ChallengeReceived, which sets the flag when it accepts the
                    // prompt. Example: exchange open in room R1, challenge from room R2: the busy
                    // reply goes to R2, then challengeRoomID returns to R1.
                    bool busy = m_InChallengeExchange;
                    ChallengeReceived(action);
                    if (busy)
                        challengeRoomID = exchangeRoomID;
                    break;
                case "ChallengeResponse":
                    ChallengeResponseReceieved(action);
                    break;
                case "ChallengeCancelled":
                    ChallengeCancellReceived(action);
                    break;
                case "OpponentIsBusy":
                    OpponentBusyReceived(action);
                    break;
                case "OpponentIsUnavailable":
                    OpponentIsUnavailableReceived(action);
                    break;
                default:
                    break;
            }
        }

    }

    //Select Level UI
    public void SelectChallenge()
    {
        Debug.Log("SHould be Selecting the UI");
        ShowSelectLevelUI();
    }

    /// <summary>
    /// The default of 0 only hides the level UI; a positive count also offers the shop.
    /// </summary>
    public void SelectChallengeCancelled(int starsNeeded = 0)
    {
        m_InChallengeExchange = false;

        HideSelectLevelUI();

        if (starsNeeded > 0)
        {
            string title = "Not Enough Stars";
            string message = string.Format("You need {0} stars to make this challenge.", starsNeeded);
            string leftButtonTitle = "OK";
            string rightButtonTitle = "Get Stars";

            FIZZUISDK.Instance.AlertView.TwoButtonPopup(title, message, leftButtonTitle, CloseAlert, rightButtonTitle, GetStars);
        }

    }

    public void ChallengeSelected()
    {

        HideSelectLevelUI();
        SendChallenge();
    }

    /// <summary>
    /// On the first call the challenge is built from the old challengeRoomID, possibly empty, e.g.
    /// PhotonRoomName "DC__4217". The callback's second call rebuilds it with the new room ID and a
    /// new random number.
    /// </summary>
    public void SendChallenge()
    {
        var challenge = FormatChallenge();//Sends the Original Challenge 
        m_challengeAction = challenge; //keep reference so it can be sent when the room exists

        if (string.IsNullOrEmpty(otherUserProfileID))
        {
            Debug.Log("Other User ID hasn't been sent");
            return;
        }
        //Check if a room exists
        var room = FIZZSDK.GetPrivateChatRoom(otherUserProfileID);
        // Room creation is async. The callback sets challengeRoomID and calls SendChallenge again,
        // which then finds the room and sends; until then nothing is sent.
        if (room == null)
        {
            IFIZZCreateRoomRequest roomReq;
            FIZZSDK.CreatePrivateChatRoomCreationRequest(otherUserProfileID, out roomReq);

            FIZZSDK.ProcessChatRoomCreationRequest(roomReq, (ackRequest, ackError) =>
            {
                if (ackError == null)
                {
                    Debug.Log("Setting the challengeRoom ID for new room & Calling SendChallenge one more time");
                    challengeRoomID = ackRequest.RoomId;
                    SendChallenge();
                }
                else
                {
                    Debug.Log("***Error for Room ID: " + ackError.ErrorMessage + " - " + ackError.ToString());
                }
            });
            return;
        }
        else
        {
            challengeRoomID = room.RoomId;
        }

        //room exists send the challenge
        if (!string.IsNullOrEmpty(challengeRoomID))
        {
            Debug.Log("Sending Challenge B");
            //show alert while waiting
            string title = "Challenge Sent!";
            string message = string.Format("Waiting for {0} to accept challenge", otherUserProfileNick);
            string leftButtonTitle = "Cancel";

            // The waiting popup's Cancel button calls SendChallengeCancelled.
            createAndSendCustomAction(JsonUtility.ToJson(challenge), challengeRoomID);

            FIZZUISDK.Instance.AlertView.SingleButtonPopup(title, message, leftButtonTitle, SendChallengeCancelled);
            m_InChallengeExchange = true;
        }
    }

    /// <summary>
    /// The busy reply is addressed to the challenger's SenderID and carries its RoomID. It is sent
    /// through challengeRoomID, which OnCustomAction has just set to the challenger's room.
    /// </summary>
    public void ChallengeReceived(ChallengeAction action)
    {
        Debug.Log("Challenge Received -InChallenge: "+ m_InChallengeExchange + action.ToString());
        if (m_InChallengeExchange)
        {
            //Send Busy Response
            var busyResponse = FormatOpponentisBusy(action.SenderID, action.RoomID);
            createAndSendCustomAction(JsonUtility.ToJson(busyResponse), challengeRoomID);
            return;
        }

        m_InChallengeExchange = true;
        m_challengeAction = action;

        // The popup shows the price of the match type named in the challenge.
        var match = MatchInfo.GetMatch(action.LastMatchTypeID);
        //show challenge prompt
        string title = "Challenge!";
        string message = string.Format("You've been challenged by {0} for {1} Stars", action.SenderNick, match.price);
        string cancelButton = "Decline";
        string otherButton = "Accept";
        FIZZUISDK.Instance.AlertView.TwoButtonPopup(title, message, cancelButton, ChallengeDeclined, otherButton, ChallengeAccepted);
    }

    /// <summary>
    /// Copies the challenge's match settings into MatchInfo and PlayerPrefs for the multiplayer
    /// scene. Example: price 50 with 30 stars: a Deny is sent, and 0.3 s later a popup asks for 50
    /// stars. With no match found, the star check is skipped and the challenge is accepted.
    /// </summary>
    private void ChallengeAccepted()
    {
        Debug.Log("Challenge Accepted");
        //set match type
        MatchInfo.ClearInfo();
        BoostersInfo.ClearInfo();
        MatchInfo.LastMatchTypeId = m_challengeAction.LastMatchTypeID;
        MatchInfo.LastLevelNumber = m_challengeAction.LastLevelNumber;
        MatchInfo.LastLevelLocation = (MatchInfo.LevelLocation)m_challengeAction.LastLevelLocation;
        PlayerPrefs.SetInt("LevelType", MatchInfo.LastMatchTypeId);
        PlayerPrefs.SetInt("DirectChallengeMode", 1);
        PlayerPrefs.SetString("DirectChallengeRoomName", m_challengeAction.PhotonRoomName);
        MatchInfo.LastRoomName = m_challengeAction.PhotonRoomName;

        var match = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId);

        if (match != null)
        {
            var cost = match.price;
            PlayerPrefs.SetInt("retryCost", cost);
            if (match.price > StoreManager.instance.Stars)
            {
                //CLOSE ALERT
                CloseAlert();
                ChallengeDeclined();
                StartCoroutine(DelayNotEnoughStarsResponse(match.price));
                return;
            }

        }

        //Tell other opponent you are accepting the challenge.
        var challengeResponse = FormatChallengeResponse(m_challengeAction.SenderID, true);
        // Sent before LaunchDirectPlay, which closes the chat UI and loads the match scene.
        createAndSendCustomAction(JsonUtility.ToJson(challengeResponse), challengeRoomID);

        LaunchDirectPlay();
    }

    private void NotEnoughStarsResponse(int starsNeeded)
    {
    }

    private System.Collections.IEnumerator DelayNotEnoughStarsResponse(int starsNeeded)
    {
        yield return new WaitForSeconds(0.3f);

        string title = "Not Enough Stars";
        string message = string.Format("You need {0} stars to accept this challenge.", starsNeeded);
        string leftButtonTitle = "OK";
        string rightButtonTitle = "Get Stars";

        Debug.Log("In Not enough stars response");
        FIZZUISDK.Instance.AlertView.TwoButtonPopup(title, message, leftButtonTitle, CloseAlert, rightButtonTitle, GetStars);
    }

    /// <summary>
    /// Ends the exchange at once; the coroutine opens the star shop after 0.15 s and closes the
    /// chat UI 0.25 s later.
    /// </summary>
    public void GetStars()
    {
        StartCoroutine(DelayOpenShop());
        m_InChallengeExchange = false;
    }

    private System.Collections.IEnumerator DelayOpenShop()
    {
        yield return new WaitForSeconds(0.15f);
        MainMenu.Instance.StarShop();
        yield return new WaitForSeconds(0.25f);
        ELVONO.FIZZUISDK.Instance.Close();
    }

    /// <summary>
    /// Sends "Deny" to the sender of m_challengeAction and closes the exchange; m_challengeAction
    /// must not be null here.
    /// </summary>
    private void ChallengeDeclined()
    {
        Debug.Log("Challenge Declined");
        //Tell other opponent you are declining the challenge.
        var challengeResponse = FormatChallengeResponse(m_challengeAction.SenderID, false);
        createAndSendCustomAction(JsonUtility.ToJson(challengeResponse), challengeRoomID);
        m_InChallengeExchange = false;
    }

    //CUSTOM ACTIONS
    public void ChallengeResponseReceieved(ChallengeAction action)
    {
        // Only responses whose TargetID is this user count; others are dropped silently.
        if (!UserInfo.ID.Equals(action.TargetID))
        {
            return;
        }

        // Only the exact string "Accept" from FormatChallengeResponse launches; "Deny" or any
        // other value shows the declined popup. LaunchDirectPlay uses the challenge stored by
        // SendChallenge, so the room name matches the one the receiver got.
        if (action.ChallengeResponse.Equals("Accept"))
        {
            LaunchDirectPlay();
        }
        else
        {
            string title = "Challenge Declined";
            string message = string.Format("{0} declined the challenge", action.SenderNick);
            string leftButtonTitle = "OK";

            FIZZUISDK.Instance.AlertView.SingleButtonPopup(title, message, leftButtonTitle, CloseAlert);
            m_InChallengeExchange = false;
        }

    }

    /// <summary>
    /// Tells the other side, clears the exchange and hides the waiting popup.
    /// </summary>
    public void SendChallengeCancelled()
    {
        var cancel = FormatChallengeCancelled();

        createAndSendCustomAction(JsonUtility.ToJson(cancel), challengeRoomID);
        m_InChallengeExchange = false;
        CloseAlert();
    }

    /// <summary>
    /// Storing the action replaces the challenge kept in m_challengeAction.
    /// </summary>
    public void ChallengeCancellReceived(ChallengeAction action)
    {
        //Alert user
        m_challengeAction = action;
        string title = "Challenge Cancelled!";
        string message = string.Format("{0} cancelled the challenge", action.SenderNick);
        string leftButtonTitle = "OK";

        FIZZUISDK.Instance.AlertView.SingleButtonPopup(title, message, leftButtonTitle, CloseAlert);
        m_InChallengeExchange = false;
    }

    public void OpponentBusyReceived(ChallengeAction action)
    {
        //show alert
        string title = "Unable to Challenge";
        string message = string.Format("{0} is busy", action.SenderNick);
        string leftButtonTitle = "OK";

        FIZZUISDK.Instance.AlertView.SingleButtonPopup(title, message, leftButtonTitle, CloseAlert);
        m_InChallengeExchange = false;
    }

    /// <summary>
    /// roomID only goes into the payload; the action itself is sent through challengeRoomID.
    /// </summary>
    public void SendUnavailable(string targetID, string roomID)
    {
        var unavailable = FormatOpponentIsUnavailable(targetID, roomID);

        createAndSendCustomAction(JsonUtility.ToJson(unavailable), challengeRoomID);
        m_InChallengeExchange = false;
    }

    public void OpponentIsUnavailableReceived(ChallengeAction action)
    {
        //show alert
        string title = "Unable to Challenge";
        string message = string.Format("{0} is unavailable", action.SenderNick);
        string leftButtonTitle = "OK";

        FIZZUISDK.Instance.AlertView.SingleButtonPopup(title, message, leftButtonTitle, CloseAlert);
        m_InChallengeExchange = false;
    }

    void CloseAlert()
    {
        FIZZUISDK.Instance.AlertView.Hide(null);
    }

    public void HandleChallengeResponse()
    {
    }
    #region FORMATTERS

    private ChallengeAction FormatChallenge()
    {
        // Sender fields come from UserInfo; RoomID is whatever challengeRoomID holds at this
        // moment.
        ChallengeAction action = new ChallengeAction() { TargetID = otherUserProfileID, SenderID = UserInfo.ID, SenderNick = UserInfo.UserName, ActionType = "Challenge", RoomID = challengeRoomID };

        action.LastMatchTypeID = MatchInfo.LastMatchTypeId;
        action.LastLevelNumber = MatchInfo.LastLevelNumber;
        action.LastLevelLocation = (int)MatchInfo.LastLevelLocation;
        // Unity's integer Random.Range excludes its maximum, so the suffix is 0 to 99998; e.g.
        // room "abc" and draw 4217 give "DC_abc_4217".
        action.PhotonRoomName = $"DC_{challengeRoomID}_{UnityEngine.Random.Range(0,99999)}";

        return action;
    }

    private ChallengeAction FormatChallengeResponse(string targetID, bool accept)
    {
        ChallengeAction action = new ChallengeAction() { TargetID = targetID, SenderID = UserInfo.ID, SenderNick = UserInfo.UserName, ActionType = "ChallengeResponse", RoomID = challengeRoomID };
        // These two strings are the values ChallengeResponseReceieved compares against.
        action.ChallengeResponse = accept ? "Accept" : "Deny";
        return action;
    }

    private ChallengeAction FormatChallengeCancelled()
    {
        ChallengeAction action = new ChallengeAction() { TargetID = otherUserProfileID, SenderID = UserInfo.ID, SenderNick = UserInfo.UserName, ActionType = "ChallengeCancelled", RoomID = challengeRoomID };
        return action;
    }

    private ChallengeAction FormatOpponentisBusy(string targetID, string roomID)
    {
        // Unlike the other formatters, busy and unavailable take the room from the caller.
        var action = new ChallengeAction { TargetID = targetID, SenderID = UserInfo.ID, SenderNick = UserInfo.UserName, ActionType = "OpponentIsBusy", RoomID = roomID };
        return action;
    }

    private ChallengeAction FormatOpponentIsUnavailable(string targetID, string roomID)
    {
        var action = new ChallengeAction { TargetID = targetID, SenderID = UserInfo.ID, SenderNick = UserInfo.UserName, ActionType = "OpponentIsUnavailable", RoomID = roomID };
        return action;
    }

    #endregion

    /// <summary>
    /// Stores direct-challenge mode and the shared room name, connects Photon to the us region and
    /// loads "MultiplayerMatchMode". Because that scene name contains "Multi", OnCustomAction
    /// declines any challenge while it is active.
    /// </summary>
    public void LaunchDirectPlay()
    {
        PlayerPrefs.SetInt("DirectChallengeMode", 1);
        PlayerPrefs.SetString("DirectChallengeRoomName", m_challengeAction.PhotonRoomName);
        MatchInfo.LastRoomName = m_challengeAction.PhotonRoomName;
        MatchInfo.LastMultiplayerType = MatchInfo.MultiplayerType.oneVsOne;

        PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "ElvonoChallenge");
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            MainMenu.Instance.LowerChat();
        }
        SceneManager.LoadSceneAsync("MultiplayerMatchMode");

        ELVONO.FIZZUISDK.Instance.Close();
        m_InChallengeExchange = false;
    }

    private void OnRoomActive(ELVONO.Models.ELVONORoom room)
    {
        
    }

    private void createAndSendCustomAction(string customJson, string roomId)
    {
        IFIZZActionRequest reqAction;
        IFIZZCustomAction action;
        // Builds the request and the action for this JSON in the given room; the acknowledgement
        // callback below does nothing.
        FIZZSDK.CreateCustomActionSendRequest(customJson, roomId, out reqAction, out action);

        // optionally handle elvono action callback (to perform actions after elvono back end has actually sent to client)
        FIZZSDK.ProcessCustomActionSendRequest(reqAction, (ackRequest, ackAction, error) =>
        {
        });
    }

    #region Select Challenge Level UI

    private void HookUpSelectLevelUI()
    {
    }

    public void ShowSelectLevelUI()
    {
        // The canvas is looked up on each call; with none in the scene, nothing is shown.
        var selectCanvas = GameObject.FindObjectOfType<ElvonoChallengeSelectCanvas>();
        if (selectCanvas != null)
        {
            selectCanvas.ShowSelectChallenge(true);
        }

    }

    public void HideSelectLevelUI()
    {
        var selectCanvas = GameObject.FindObjectOfType<ElvonoChallengeSelectCanvas>();
        if (selectCanvas != null)
        {
            selectCanvas.ShowSelectChallenge(false);
        }
    }


    private void SetupMatchInfo()
    {
    }

    #endregion



}
