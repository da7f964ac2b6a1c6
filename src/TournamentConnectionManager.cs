/*
 * Runs the Photon connection for one tournament stage match, and is active only when the last
 * selected game is a tournament. It connects with a version string that includes the scene name.
 * On reaching the master server it sets the player's skin properties and joins the shared
 * tournament room name, creating a hidden two-player room if the join fails. Any unplanned
 * disconnect, or a failed connection noticed by Update after a short delay, reloads the
 * multiplayer scene to start over. After the join, a 25-second timer runs until it is stopped or
 * expires.
 */
using Photon;

using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using ExitGames.Client.Photon;
using System;
using System.Collections;

public class TournamentConnectionManager : Photon.MonoBehaviour {

    [SerializeField]
    private string _gameVersion;

    /// <summary>
    /// Delay before Update reloads the scene once the client is neither connecting nor connected.
    /// </summary>
    private float reconnectTimeLimit = 0.5f;
    private bool tryingToConnect;
    private float lastConnectTime;

    private float timerAfterJoinLimit = 25f;
    /// <summary>
    /// Counts down after joining a room; zero or below means the timer is stopped.
    /// </summary>
    private float timerAfterJoin;

    /// <summary>
    /// Marks disconnects that this class starts itself, so OnDisconnectedFromPhoton does not answer
    /// them with a scene reload.
    /// </summary>
    private bool wasDisconnectedManually;

    /// <summary>
    /// Room property key that carries MatchInfo.LastMatchTypeId and is listed for the lobby.
    /// </summary>
    private const string matchTypeIdKey = "tmti";

    public static Action onPhotonJoinedRoom;

    // The multiplayer scene holds both connections: this one runs for a tournament's stage match.
    private void Awake()
    {
        gameObject.SetActive(BoostersInfo.LastSelectedGameIsTournament);
    }

    private void Start()
    {
        StartConnect();
    }

    private void OnEnable()
    {
        wasDisconnectedManually = false;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Pausing disconnects on purpose; resuming reloads the scene rather than reconnecting in
        // place.
        if (pauseStatus)
        { 
            wasDisconnectedManually = true;
            PhotonNetwork.Disconnect();
        }
        else
        {
            Reconnect();
        }
    }

    private void StartConnect()
    {
        tryingToConnect = true;
        lastConnectTime = reconnectTimeLimit;

        // PUN only matches clients with the same game version, so adding the scene name keeps
        // clients in different scenes apart.
        PhotonNetwork.ConnectUsingSettings(_gameVersion + "." + SceneManager.GetActiveScene().name);
        ConnectingCanvas.Instance.ShowCanvas(true);
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.connecting);
    }

    private void Update()
    {
        // tryingToConnect is cleared by JoinRoom and by a failed connection. After that, with no
        // connection, the 0.5-second delay runs out and the scene reloads.
        if (!tryingToConnect && !PhotonNetwork.connected)
        {
            if (lastConnectTime > 0f)
            {
                lastConnectTime -= Time.deltaTime;
            }
            else
            {
                Reconnect();
            }
        }

        if (timerAfterJoin > 0f)
        {
            timerAfterJoin -= Time.deltaTime;
            // Fires only once, because the timer then stays at or below zero and the outer check
            // skips it.
            if (timerAfterJoin <= 0f)
            {
                WinGameBecauseOpponentWasNotConnected();
            }
        }
    }

    public void OnDisconnectedFromPhoton()
    {
        if (!wasDisconnectedManually)
        {
            Reconnect();
        }
    }

    private void Reconnect()
    {
        // Set first, so Update does not ask for another reload while the scene loads.
        tryingToConnect = true;

        SceneManager.LoadScene(SceneInfo.MultiplayerModeSceneIndex);
    }

    private RoomOptions GetRoomOptions()
    {
        RoomOptions roomOptions = new RoomOptions();

        roomOptions.customRoomPropertiesForLobby = new string[] { matchTypeIdKey };
        roomOptions.customRoomProperties = GetTournamentHastable();
        // A hidden room is left out of random matchmaking, so only clients that join by the
        // stage's room name enter it.
        roomOptions.isVisible = false;
        roomOptions.maxPlayers = 2;

        return roomOptions;
    }

    private ExitGames.Client.Photon.Hashtable GetTournamentHastable()
    {
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();

        hash.Add(matchTypeIdKey, MatchInfo.LastMatchTypeId);

        return hash;
    }

    public virtual void OnConnectedToMaster()
    {
        // The skin and aim pointer ids are set on the local player before the join, so they are
        // already present when the room is entered.
        PhotonNetwork.player.SetBallSkinId(UserInfo.CurrentBallSkin);
        PhotonNetwork.player.SetAimPointerId(UserInfo.CurrentAimPointer);
        JoinRoom();
    }

    private void JoinRoom()
    {
        // Clearing the flag hands the watch to Update, which treats any later loss of connection
        // as a reason to reload.
        tryingToConnect = false;

        PhotonNetwork.JoinRoom(MatchInfo.TournamentMatchRoomName);
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.searchingRoom);
    }

    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        tryingToConnect = false;
    }

    public void OnJoinedRoom()
    {
        if (onPhotonJoinedRoom != null)
        {
            // Listeners of the static action run before the waiting text and timer start.
            onPhotonJoinedRoom();
        }

        Debug.Log("Amount of Plyaers: " + PhotonNetwork.playerList.Length);
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.waitingForOpponent);
        StartTournamentTimer(true);
    }

    public void StartTournamentTimer(bool state)
    {
        if (state)
        {
            timerAfterJoin = timerAfterJoinLimit;
        }
        else
        {
            timerAfterJoin = 0f;
        }
    }

    private void ConnectionCanvasHidden()
    {
        StartTournamentTimer(false);
    }

    private void WinGameBecauseOpponentWasNotConnected()
    {
        
    }

    public virtual void OnPhotonJoinRoomFailed()
    {
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.joinFailed);
        // A failed join creates the room under the same name. If the create also fails, for
        // instance when the opponent created it first, OnPhotonCreateRoomFailed tries the join
        // again.
        PhotonNetwork.CreateRoom(MatchInfo.TournamentMatchRoomName, GetRoomOptions(), null);
    }

    public virtual void OnPhotonCreateRoomFailed()
    {

        JoinRoom();
    }

    private void GoHomeAfterExceptionalError()
    {
        Debug.LogError("GoHomeAfterExceptionalError");
        SceneManager.LoadScene(SceneInfo.MainMenuSceneIndex);
    }

    private void OnDisable()
    {
     
    }

    private void OnDestroy()
    {
        // Marked as manual so the disconnect during teardown does not trigger a scene reload.
        wasDisconnectedManually = true;
        PhotonNetwork.Disconnect();
    }
}
