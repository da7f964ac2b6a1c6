/*
 * Renders the tournament ladder from the LobbyModel on the same GameObject. Three arrays of ladder
 * slots hold the start, semi-final and final positions. Clear and Waiting methods reset every slot
 * in a stage to the waiting colour, with either an empty label or the model's wait message. Update
 * methods copy the model's live _playersList onto the slots by index, and History methods redraw
 * earlier stages from the recorded "name id" strings. The same view also toggles the start timers,
 * the back button and the win panel. Each slot array must be at least as long as the model list
 * drawn into it.
 */
using UnityEngine;
using UnityEngine.UI;


public class LobbyView : MonoBehaviour
{
  #region Fields
  [Header("Color Markers")]
  [SerializeField]private Color _playerSelfColor;
  [SerializeField]private Color _opponentColor;
  [SerializeField]private Color _waitingColor;
  [SerializeField]private Color _lostColor;

  [SerializeField]
  [Header("Position Elements")]
  private LadderPositionView[] _startPositions;
  [SerializeField]private LadderPositionView[] _semiFinalPositions;
  [SerializeField]private LadderPositionView[] _finalPositions;

  [SerializeField]
  [Header("Timers")]
  private MatchStartTimer _matchStartTimer;
  [SerializeField]private GameObject _roundStartTimer;

  [SerializeField]private GameObject _bakcButton;

  [SerializeField]private GameObject _winPanel;

  /// <summary>
  /// Fetched with GetComponent, so LobbyModel must sit on this same GameObject for any method below
  /// to work.
  /// </summary>
  private LobbyModel _lobbyModel;
  #endregion

  #region UnityMethods
  void Awake()
  {
    _lobbyModel = GetComponent<LobbyModel>();
  }
  #endregion

  #region PositionsHandling
  public void ClearAllPositions()
  {
    ClearStartPositions();
    ClearSemiFinalPositions();
    ClearFinalPositions();
  }

  /// <summary>
  /// Resets the colour and name of every slot in the array, whatever it held before.
  /// </summary>
  private void ClearPositions(LadderPositionView[] positions, string label = "")
  {
    for (int i = 0; i < positions.Length; i++)
    {
      positions[i].SetColor(_waitingColor);
      positions[i].SetName(label);
    }
  }

  // Start
  public void ClearStartPositions()
  {
    ClearPositions(_startPositions, string.Empty);
  }

  // Semi-final
  public void ClearSemiFinalPositions()
  {
    ClearPositions(_semiFinalPositions, string.Empty);
  }

  // Final
  public void ClearFinalPositions()
  {
    ClearPositions(_finalPositions, string.Empty);
  }

  // Start
  public void WaitingStartPositions()
  {
    ClearPositions(_startPositions, _lobbyModel._waitMessage);
  }

  /// <summary>
  /// Every entry is coloured with no placeholder check; at the start stage the model builds its
  /// list only from real room players.
  /// </summary>
  public void UpdateStartPositions()
  {
    for (int i = 0; i < _lobbyModel._playersList.Count; i++)
    {
      _startPositions[i].SetName(_lobbyModel._playersList[i].name);

      if (_lobbyModel._playersList[i].isLocal)
      {
        _startPositions[i].SetColor(_playerSelfColor);
      }
      else 
      {
          _startPositions[i].SetColor(_opponentColor);
      }
    }
  }

  // Semi-final
  public void WaitingSemiFinalPositions()
  {
    ClearPositions(_semiFinalPositions, _lobbyModel._waitMessage);
  }

  public void UpdateSemiFinalPositions()
  {
    for (int i = 0; i < _lobbyModel._playersList.Count; i++)
    {
      _semiFinalPositions[i].SetName(_lobbyModel._playersList[i].name);
      if (_lobbyModel._playersList[i].isLocal)
      {
        _semiFinalPositions[i].SetColor(_playerSelfColor);
      }
      else if (_lobbyModel._playersList[i].name != _lobbyModel._waitMessage)
      {
        _semiFinalPositions[i].SetColor(_opponentColor);
      }
    }
  }

  // Final
  public void WaitingFinalPositions()
  {
    ClearPositions(_finalPositions, _lobbyModel._waitMessage);
  }

  public void UpdateFinalPositions()
  {
    for (int i = 0; i < _lobbyModel._playersList.Count; i++)
    {
      _finalPositions[i].SetName(_lobbyModel._playersList[i].name);

      if (_lobbyModel._playersList[i].isLocal)
      {
        _finalPositions[i].SetColor(_playerSelfColor);
      }
      else if (_lobbyModel._playersList[i].name != _lobbyModel._waitMessage)
      {
        _finalPositions[i].SetColor(_opponentColor);
      }
    }
  }

  /// <summary>
  /// Each record must contain a space; the id after the last space is dropped, so "alice 12345"
  /// shows as "alice" and a "Disconnected 000" placeholder shows as "Disconnected".
  /// </summary>
  public void UpdateStartHistory()
  {
    for (int i = 0; i < _lobbyModel._startPlayerList.Count; i++)
    {
      // Records are "name playfabId", so the display name is what comes before the last space.
      string playerName = _lobbyModel._startPlayerList[i].Remove(_lobbyModel._startPlayerList[i].LastIndexOf(' '));
      _startPositions[i].SetName(playerName);

      // Players still present in the room get the opponent colour; names no longer present keep
      // their current colour.
      if (_lobbyModel._playerNamesList.Contains(playerName))
      {
        _startPositions[i].SetColor(_opponentColor);
      }

      // Applied after the opponent check, so the local player's own colour wins when both match.
      if (PhotonNetwork.player.name == playerName) 
      {      
        _startPositions[i].SetColor(_playerSelfColor);
      }
    }
  }

  /// <summary>
  /// Same parsing and colouring as the start history, applied to the semi-final records.
  /// </summary>
  public void UpdateSemiFinalHistory()
  {
    for (int i = 0; i < _lobbyModel._semiFinalPlayerList.Count; i++)
    {
      string playerName = _lobbyModel._semiFinalPlayerList[i].Remove(_lobbyModel._semiFinalPlayerList[i].LastIndexOf(' '));
      _semiFinalPositions[i].SetName(playerName);

      if (_lobbyModel._playerNamesList.Contains(playerName))
      {
        _semiFinalPositions[i].SetColor(_opponentColor);
      }

      if (PhotonNetwork.player.name == playerName) 
      {
        Debug.Log("NAME COMPARISION: " + PhotonNetwork.player.name + " " + playerName);
        _semiFinalPositions[i].SetColor(_playerSelfColor);
      }
    }
  }
  #endregion

  #region TimerHandling
  public void EnableMatchTimer()
  {
    _matchStartTimer.gameObject.SetActive(true);
    // The time is set in the same call as activation, before the timer's next Update, so it does
    // not see zero and switch itself off.
    _matchStartTimer._time = _lobbyModel._startMatchTimeout;
  }

  public void EnableRoundTimer()
  {
    _roundStartTimer.SetActive(true);
  }

  public void DisableRoundTimer()
  {
    _roundStartTimer.SetActive(false);
  }

  public void DisableBackButton()
  {
    _bakcButton.SetActive(false);
  }
  #endregion

  #region LosingCases
  public void ShowWinPanel()
  {
    _winPanel.SetActive(true);
  }
  #endregion
}
