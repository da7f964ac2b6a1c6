using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using PlayFab.ClientModels;

/// <summary>
/// Holds the tournament lobby state: stage-dependent capacity, Photon room creation and joining,
/// the ladder lists, and the pairing of players into match rooms.
/// </summary>
public class LobbyModel : MonoBehaviour
{
  #region Fields
  [SerializeField]private string _gameVesion;
  public byte _maxPlayers;
  public byte _semiFinalPlayers;
  public byte _finalPlayers;
  public float _startMatchTimeout;
  public string _waitMessage;

  [SerializeField]private string _tournamentKey;

  [HideInInspector]public List<PhotonPlayer> _playersList; 
  [HideInInspector]public List<string> _playerNamesList; 
  [HideInInspector]public List<string> _startPlayerList; 
  [HideInInspector]public List<string> _semiFinalPlayerList;

  [HideInInspector]public bool _waitingMatchLoad;
  #endregion

  #region HelperProperties
  /// <summary>
  /// Full means the connected count has reached the size of the current stage. Any other stage,
  /// such as PRIZE, is never full.
  /// </summary>
  [HideInInspector]
  public bool IsLobbyFull
  {
    get
    {
      switch (MatchInfo.CurrentTournamentStage)
      {
        case MatchInfo.TournamentStage.START:
          return PhotonNetwork.playerList.Length >= _maxPlayers;
        case MatchInfo.TournamentStage.SEMI_FINAL:
          return PhotonNetwork.playerList.Length >= _semiFinalPlayers;
        case MatchInfo.TournamentStage.FINAL:
          return PhotonNetwork.playerList.Length >= _finalPlayers;
      }
      return false;
    }
  }

  public string TournamentName
  {
    get
    {
      return PhotonNetwork.room.name;
    }
  }
  #endregion

  #region NetWorkMethods
  public void SetupNetwork()
  {
    PhotonNetwork.logLevel = PhotonLogLevel.Full;
    PhotonNetwork.autoJoinLobby = false;
  }

  // Set the name and the PlayFab id of the current player(my)
  public void SetPlayerData()
  {
    PhotonNetwork.player.name = UserInfo.UserName;
    PhotonNetwork.player.SetPlayFabID(UserInfo.ID);
  }

  public void ConnectToMaster()
  {
    if (!PhotonNetwork.connected)
    {
      PhotonNetwork.ConnectUsingSettings(_gameVesion);
    }
  }

  public void SaveRoomName()
  {
    MatchInfo.TournamentRoomName = PhotonNetwork.room.name;
  }
  #endregion

  #region RoomCreationMethods
  /// <summary>
  /// Custom property tagging the room with the selected match type. JoinRandomRoom filters on this
  /// same hash, so only players who picked that type are matched.
  /// </summary>
  private ExitGames.Client.Photon.Hashtable GenerateHash()
  {
    ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
    properties.Add(_tournamentKey, MatchInfo.LastMatchTypeId);

    return properties;
  }

  private RoomOptions GetRoomOptions()
  {
    // The key must be listed for the lobby too, or JoinRandomRoom cannot filter on it.
    return new RoomOptions()
    {
      customRoomPropertiesForLobby = new string[] { _tournamentKey },
      customRoomProperties = GenerateHash(),
      maxPlayers = _maxPlayers
    };
  }

  public void CreateRoom()
  {
    // Generate unique room name. Should not allow other players to enter with arbitrary name
    string tournamentRoomName = "tournament " + Random.Range(0, 99999) + " " + MatchInfo.LastMatchTypeId + System.DateTime.Now;
    
    RoomOptions roomOptions = GetRoomOptions();

    // Room is already created (2-nd turn)
    if (MatchInfo.CurrentTournamentStage != MatchInfo.TournamentStage.START)
    {
      roomOptions.isVisible = false;
      tournamentRoomName = MatchInfo.TournamentRoomName;
    }

    PhotonNetwork.CreateRoom(tournamentRoomName, roomOptions, null);
  }

  public void JoinRoom()
  {
    switch (MatchInfo.CurrentTournamentStage)
    {
      case MatchInfo.TournamentStage.START:
        // Enter when counter reaches the max-in-room players number
        PhotonNetwork.JoinRandomRoom(GenerateHash(), _maxPlayers);
        break;

      default:
        // Enter room with known concrete name
        PhotonNetwork.JoinRoom(MatchInfo.TournamentRoomName);
        break;
    }
  }
  #endregion

  #region BackendHandling
  // Player who is elected to be a backend
  // Send names of logged in players order by ID to the server
  public void DumpLadderToServer()
  {
    // Keys are the stage name plus the ladder index, so ParseTournamentHistory can rebuild each
    // position by the same key.
    Dictionary<string, string>  data = new Dictionary<string, string>();
    for (int i = 0; i < _playersList.Count; i++)
    {
      data.Add(MatchInfo.CurrentTournamentStage.ToString() + i, _playersList[i].name + " " + _playersList[i].GetPlayFabID());
    }

    // If more than 4 items to dump - make partitions
    // Items from second partition will overwrite first partition and give all items (else - only half)
    if (_playersList.Count > 4)
    {
      int partitionSize = 4;
      Dictionary<string, string> partition1 = data.Take(partitionSize).ToDictionary(kv => kv.Key, kv => kv.Value);
      Dictionary<string, string> partition2 = data.Skip(partitionSize).ToDictionary(kv => kv.Key, kv => kv.Value);

      PlayFabManager.instance.UpdateSharedGroup(TournamentName, partition1);
      PlayFabManager.instance.UpdateSharedGroup(TournamentName, partition2);
    }
    else
    {
      PlayFabManager.instance.UpdateSharedGroup(TournamentName, data);
    }
  }

  // Data from server contains ID and Username in format: username id; EX: user 12345
  // Splitted the same way as we identity the ladder position
  // In case of nullification -> no user recorded
  public void ParseTournamentHistory(Dictionary<string, SharedGroupDataRecord> data)
  {
    // Add start ladder
    for (int i = 0; i < _maxPlayers; i++)
    {
      // Every index up to _maxPlayers must exist as a key, or the dictionary lookup throws.
      SharedGroupDataRecord recordedResult = data[MatchInfo.TournamentStage.START.ToString() + i];
      _startPlayerList.Add(recordedResult != null ? recordedResult.Value : "Disconnected 000");
    }

    // If applicable to semi-final
    if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.SEMI_FINAL)
    {
      return;
    }

    // Add semi-final ladder
    for (int i = 0; i < _semiFinalPlayers; i++)
    {
      SharedGroupDataRecord recordedResult = data[MatchInfo.TournamentStage.SEMI_FINAL.ToString() + i];
      _semiFinalPlayerList.Add(recordedResult != null ? recordedResult.Value : "Disconnected 000");
    }
  }
  #endregion

  #region TournamentHandling
  public void ShowPlayersInRoom()
  {
    foreach (PhotonPlayer p in _playersList)
    {
      Debug.Log(p.name);
    }
  }

  // Sort list of players by ID in ascending order
  // Rebuild list to keep symmetry: if player is not logged in - place "Waiting for the oppotonent" default name
  public void UpdatePlayersList()
  {
    // Start order is by Photon ID, the same order used for seeding and the dump to the server.
    if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.START)
    {

      _playersList = new List<PhotonPlayer>(PhotonNetwork.playerList);
      _playersList.Sort((x, y) => x.ID.CompareTo(y.ID)); 
    }
    else if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.SEMI_FINAL)
    {
      _playersList = new List<PhotonPlayer>();
      // One placeholder fills every empty slot. Views detect it by its name equal to _waitMessage.
      PhotonPlayer notLoggedPlayer = new PhotonPlayer(false, 0, _waitMessage);

      for(int i = 0; i < _semiFinalPlayers; i++)
      {
        _playersList.Add(notLoggedPlayer);
      }

      for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
      {
        // Start positions 0 and 1 both map to semi-final slot 0, 2 and 3 to slot 1, and so on.
        // Winners keep their bracket side.
        int startPositionsPerSlot = 2;
        // A player missing from _startPlayerList gets IndexOf -1, and -1 / 2 is 0, so they take
        // slot 0.
        int myPosition = _startPlayerList.IndexOf(PhotonNetwork.playerList[i].name + " " + PhotonNetwork.playerList[i].GetPlayFabID()) / startPositionsPerSlot;
        _playersList[myPosition] = PhotonNetwork.playerList[i];
      }
    }
    else if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.FINAL)
    {
      _playersList = new List<PhotonPlayer>();
      PhotonPlayer notLoggedPlayer = new PhotonPlayer(false, 0, _waitMessage);

      for (int i = 0; i < _finalPlayers; i++)
      {
        _playersList.Add(notLoggedPlayer);
      }

      for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
      {
        // In the final, start positions 0 to 3 map to slot 0 and 4 to 7 map to slot 1.
        int startPositionsPerSlot = 4;
        int myPosition = _startPlayerList.IndexOf(PhotonNetwork.playerList[i].name + " " + PhotonNetwork.playerList[i].GetPlayFabID()) / startPositionsPerSlot;
        _playersList[myPosition] = PhotonNetwork.playerList[i];
      }
    }

    _playerNamesList = _playersList.Select(p => p.name).ToList();
  }
  #endregion

  #region MatchHandling
  public void NotifyPlayersToStart()
  {
    PhotonView.Get(this).RPC("StartMatch", PhotonTargets.All, SpreadPlayersByRooms());
  }

  /// <summary>
  /// Pairs neighbours (0 with 1, 2 with 3) and assumes an even count. An odd count would index past
  /// the end.
  /// </summary>
  private Dictionary<int, string> SpreadPlayersByRooms()
  {
    Dictionary<int, string> roomNamesByPlayerId = new Dictionary<int, string>();
    for (int i = 0; i < _playersList.Count; i += 2)
    {
      // EXPLANATION: Spread players by pair in different rooms (player_ID, room_name)

      // Generate unique name for room; FORMAT: tr_match_ + first player ID + second player ID  
      string currentTournamentRoomName;

      // If either side is still a placeholder, the pair gets an empty room name, which LoadMatch
      // treats as an automatic win.
      if (_playersList[i].name != _waitMessage && _playersList[i + 1].name != _waitMessage)
      { 
        currentTournamentRoomName = "tr_match_" + _playersList[i].GetPlayFabID().ToString() + _playersList[i + 1].GetPlayFabID().ToString();
      }
      else
      {
        currentTournamentRoomName = string.Empty;
      }

      // Placeholders share ID 0, which no player has: with two empty slots the key is set again, not added twice.
      roomNamesByPlayerId[_playersList[i].ID] = currentTournamentRoomName;
      roomNamesByPlayerId[_playersList[i + 1].ID] = currentTournamentRoomName;
    }

    return roomNamesByPlayerId;
  }

  // Load mode (room-name is calulated on previous stage)
  public void LoadMatch(string roomName)
  {
    // Both branches wait _startMatchTimeout, the same time shown by MatchStartTimer.
    _waitingMatchLoad = true;

    // Set tournament match room name to separate rooms by pairs
    if (roomName != string.Empty)
    {
      MatchInfo.TournamentMatchRoomName = roomName;
      BoostersInfo.LastSceneIndex = SceneInfo.MultiplayerModeSceneIndex; // Set reload on game screen
      BoostersInfo.LastSelectedGameIsTournament = true;  // Set reload for tournament
      Invoke("LoadMatchLevel", _startMatchTimeout);
    }
    else
    {
      Invoke("LoadAutoWinLobby", _startMatchTimeout);
    }
  }

  public void LoadMatchLevel()
  {
    PropagateTournamentStage();
    SceneManager.LoadScene("MultiplayerMatchMode");
  }

  public void LoadAutoWinLobby()
  {
    PropagateTournamentStage();
    SceneManager.LoadScene(SceneInfo.TournamentModeSceneIndex);
  }

  // Adding tournament stage
  public void PropagateTournamentStage()
  {
    switch (MatchInfo.CurrentTournamentStage)
    {
      case MatchInfo.TournamentStage.START:
        MatchInfo.CurrentTournamentStage = MatchInfo.TournamentStage.SEMI_FINAL;
        break;
      case MatchInfo.TournamentStage.SEMI_FINAL:
        MatchInfo.CurrentTournamentStage = MatchInfo.TournamentStage.FINAL;
        break;
      case MatchInfo.TournamentStage.FINAL:
        MatchInfo.CurrentTournamentStage = MatchInfo.TournamentStage.PRIZE;
        break;
    }
  }
  #endregion

  #region MatchPriceHandling
  // Deduct tournament fee when last match type was selected
  public void DeductTournamentFee()
  {
    Match lastMatch = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId);

    // A negative credit deducts the match price in Stars.
    StoreManager.instance.CreditBalance("Stars", -lastMatch.price);
  }

  // Grantd prized for successfully high-leveled tournament player
  public void GrantPrize()
  {
    Match lastMatch = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId);

    StoreManager.instance.CreditBalance("Stars", lastMatch.winningPrize);
  }
  #endregion
}
