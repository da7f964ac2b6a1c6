/*
 * Runs the Photon connection for a one-versus-one match. It connects, then either rejoins the
 * remembered room or joins a random room with the same match type, and creates a room when joining
 * fails. The flags tryingToConnect and wasDisconnectedManually decide when to reconnect: an
 * unexpected disconnect, or a failed attempt that has waited out its countdown, reloads the
 * multiplayer scene. Pausing or destroying disconnects on purpose, so the disconnect callback
 * skips reconnecting. The connecting canvas text follows each stage.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OneVsOneConnectionManager : Photon.MonoBehaviour
{
    [SerializeField]
    private string photonVersion;
    bool tryingToConnect;
    float lastConnectTime;
    /// <summary>
    /// Seconds Update waits, once an attempt has ended offline, before reloading the scene.
    /// </summary>
    float reconnectTimeLimit = .5f;
    private const string matchTypeIdKey = "mti";

    private bool wasDisconnectedManually;
    public static Action onPhotonJoinedRoom;

    // The multiplayer scene holds both connections: this one runs unless the match is a tournament's.
    private void Awake()
    {
        gameObject.SetActive(!BoostersInfo.LastSelectedGameIsTournament);
    }

    private void Start()
    {
        StartConnect();
    }

    private void OnEnable()
    {
        wasDisconnectedManually = false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == true)
        {
            wasDisconnectedManually = true;
            PhotonNetwork.Disconnect();
        }
        else
        {
            Reconnect();
        }
    }

    void StartConnect()
    {
        tryingToConnect = true;
        // Restarts the countdown, so a failed attempt waits the full 0.5 s before Update
        // reconnects.
        lastConnectTime = reconnectTimeLimit;
        // Photon matches only clients with equal version strings, so adding the scene name keeps
        // players of different scenes apart.
        PhotonNetwork.ConnectUsingSettings(photonVersion + "." + SceneManager.GetActiveScene().name);
        ConnectingCanvas.Instance.ShowCanvas(true);
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.connecting);
    }

    void Update()
    {
        // Counts down only when no attempt is pending and the client is offline, for example after
        // OnFailedToConnectToPhoton clears the flag.
        if (!tryingToConnect && !PhotonNetwork.connected)
        {
            if(lastConnectTime > 0)
            {
                lastConnectTime -= Time.deltaTime;
            }
            else
            {
                Reconnect();
            }
        }
    }

    public void OnDisconnectedFromPhoton()
    {
        if (wasDisconnectedManually == false)
        {
            Reconnect();
        }
    }

    void Reconnect()
    {
        tryingToConnect = true;
        // Setting the flag stops Update from firing again each frame. Reloading the scene runs
        // Start again, which connects from scratch.
        SceneManager.LoadSceneAsync(SceneInfo.MultiplayerModeSceneIndex);
    }

    RoomOptions GetRoomOptions(bool isVisible)
    {
        // Listing the match-type key as a lobby property lets JoinRandomRoom filter rooms by it.
        return new RoomOptions() { customRoomPropertiesForLobby = new string[1] { matchTypeIdKey }, customRoomProperties = GetOneVsOneHastable(), maxPlayers = 2, isVisible = isVisible };
    }

    ExitGames.Client.Photon.Hashtable GetOneVsOneHastable()
    {
        ExitGames.Client.Photon.Hashtable gameProperties = new ExitGames.Client.Photon.Hashtable();
        gameProperties.Add(matchTypeIdKey, MatchInfo.LastMatchTypeId);
        return gameProperties;
    }

    public virtual void OnConnectedToMaster()
    {
        tryingToConnect = false;
        MyExtensions.SetBallSkinId(PhotonNetwork.player, UserInfo.CurrentBallSkin);
        MyExtensions.SetAimPointerId(PhotonNetwork.player, UserInfo.CurrentAimPointer);
        if (!string.IsNullOrEmpty(MatchInfo.LastRoomName))
        {
            PhotonNetwork.JoinRoom(MatchInfo.LastRoomName);
        }
        else
        {
            // Matches only rooms with the same match-type id and two players; if none is found,
            // OnPhotonRandomJoinFailed runs.
            PhotonNetwork.JoinRandomRoom(GetOneVsOneHastable(), (byte)2);
        }
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.searchingRoom);
    }

    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        tryingToConnect = false;
    }

    public void OnJoinedRoom()
    {
        if(onPhotonJoinedRoom != null)
        {
            onPhotonJoinedRoom();
        }

        // Remembered so that after a reconnect, OnConnectedToMaster rejoins this room instead of
        // matchmaking again.
        MatchInfo.LastRoomName = PhotonNetwork.room.name;
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.waitingForOpponent);
    }

    public virtual void OnPhotonRandomJoinFailed()
    {
        ConnectingCanvas.Instance.EditText(ConnectingCanvas.TextType.joinRandomFailed);
        // The random number and timestamp make name clashes unlikely; on a clash,
        // OnPhotonCreateRoomFailed joins that room instead.
        string roomName = "1v1 " + UnityEngine.Random.Range(0, 99999) + " " + MatchInfo.LastMatchTypeId + " "+DateTime.Now;
        MatchInfo.LastRoomName = roomName;
        PhotonNetwork.CreateRoom(roomName, GetRoomOptions(true), null);
    }

    public virtual void OnPhotonJoinRoomFailed()
    {
        if(RestartMatchLogic.RestartIsStarted || PlayerPrefs.GetInt("DirectChallengeMode") == 1)
        {
            // During a restart the old room is recreated, and a direct challenge's room created, hidden from random
            // matchmaking.
            PhotonNetwork.CreateRoom(MatchInfo.LastRoomName, GetRoomOptions(false), null);
        }
        else
        {
            SceneManager.LoadSceneAsync("MainMenu");
        }
    }

    public virtual void OnPhotonCreateRoomFailed()
    {
        // Creating fails, for example, when the name is already taken, so the room with that name
        // is joined instead.
        PhotonNetwork.JoinRoom(MatchInfo.LastRoomName);
    }

    void OnDestroy()
    {
        // Set before disconnecting, so OnDisconnectedFromPhoton does not reload the scene.
        wasDisconnectedManually = true;
        PhotonNetwork.Disconnect();
    }
}
