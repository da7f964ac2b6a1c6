/*
 * Runs the tournament lobby by reacting to Photon and PlayFab callbacks. Start connects to Photon,
 * the connect callback joins a room, and join or create failures switch to the other call until
 * the client is in a room. Once inside, the ladder is redrawn for the current tournament stage,
 * with earlier rounds' results read from a PlayFab shared group. The master client keeps that
 * group's members in step with the room and, when the lobby fills or the round timer ends, saves
 * the ladder and notifies players; the StartMatch RPC then sends each player to their match.
 */
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LobbyController : Photon.PunBehaviour {

	private LobbyModel _lobbyModel;
	private LobbyView _lobbyView;

	private void Awake()
	{
		_lobbyModel = GetComponent<LobbyModel>();
		_lobbyView = GetComponent<LobbyView>();
	}

	/// <summary>
	/// The static events are subscribed here and removed in OnDisable, so a disabled or destroyed
	/// lobby stops receiving them.
	/// </summary>
	private void OnEnable()
	{
		PlayFabManager.OnSharedGroupDataGet += UpdateLadderHistory;
		RoundTimer.OnRoundTimerEnd += ForceStartMatch;

	}
	private void OnDisable()
	{
		PlayFabManager.OnSharedGroupDataGet -= UpdateLadderHistory;
		RoundTimer.OnRoundTimerEnd -= ForceStartMatch;
	}

	private void OnDestroy()
	{
		PhotonNetwork.Disconnect ();
	}

	private void Start()
	{
		Init ();
	}

	private void Init()
	{
		_lobbyView.ClearAllPositions ();
		_lobbyModel.SetupNetwork ();
		_lobbyModel.ConnectToMaster ();

		// Stages build on each other: a later stage also shows the waiting slots of every earlier
		// stage.
		switch(MatchInfo.CurrentTournamentStage)
		{
		case MatchInfo.TournamentStage.START:
			_lobbyView.WaitingStartPositions ();
			break;
		case MatchInfo.TournamentStage.SEMI_FINAL:
			_lobbyView.WaitingStartPositions ();
			_lobbyView.WaitingSemiFinalPositions ();
			break;
		case MatchInfo.TournamentStage.FINAL:
			_lobbyView.WaitingStartPositions ();
			_lobbyView.WaitingSemiFinalPositions ();
			_lobbyView.WaitingFinalPositions ();
			break;
		}
	}

	private void UpdateLadder()
	{
		_lobbyModel.UpdatePlayersList ();
		_lobbyModel.ShowPlayersInRoom ();

		// Earlier rounds are drawn as history and only the current round as live positions; PRIZE
		// matches no case, so no stage rows are redrawn.
		switch (MatchInfo.CurrentTournamentStage) 
		{
		case MatchInfo.TournamentStage.START:
			_lobbyView.UpdateStartPositions ();
			break;
		case MatchInfo.TournamentStage.SEMI_FINAL:
			_lobbyView.UpdateStartHistory ();
			_lobbyView.UpdateSemiFinalPositions ();
			break;
		case MatchInfo.TournamentStage.FINAL:
			_lobbyView.UpdateStartHistory ();
			_lobbyView.UpdateSemiFinalHistory ();
			_lobbyView.UpdateFinalPositions ();
			break;
		}
	}

	private void ForceStartMatch()
	{
		// Only the master client acts, so the ladder is saved and players are notified once per
		// room.
		if (!PhotonNetwork.isMasterClient)
			return;

		_lobbyModel.DumpLadderToServer ();

		_lobbyModel.NotifyPlayersToStart ();
	}

	private void UpdateLadderHistory(Dictionary<string, SharedGroupDataRecord> data)
	{
		_lobbyModel.ParseTournamentHistory (data);
		_lobbyModel.UpdatePlayersList ();
		_lobbyModel.ShowPlayersInRoom ();
		_lobbyView.UpdateStartHistory ();

		if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.START)
			return;

		if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.SEMI_FINAL) 
		{
			_lobbyView.UpdateSemiFinalPositions ();
		} 
		else 
		{
			_lobbyView.UpdateSemiFinalHistory ();
			_lobbyView.UpdateFinalPositions ();
		}
	}

	#region PhotonCallbacks

	public override void OnConnectedToMaster()
	{
		_lobbyModel.SetPlayerData ();
		_lobbyModel.JoinRoom ();
	}

	/// <summary>
	/// Create and join failures hand off to each other, so the client retries until one of them
	/// succeeds.
	/// </summary>
	public override void OnPhotonCreateRoomFailed (object[] codeAndMsg)
	{
		_lobbyModel.JoinRoom ();
	}

	public override void OnPhotonRandomJoinFailed (object[] codeAndMsg)
	{
		_lobbyModel.CreateRoom ();
	}

	public override void OnPhotonJoinRoomFailed (object[] codeAndMsg)
	{
		_lobbyModel.CreateRoom ();
	}

	public override void OnCreatedRoom()
	{
		// Only the START stage creates the shared group; later stages read the existing group in
		// OnJoinedRoom.
		if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.START) 
		{
			PlayFabManager.instance.CreateSharedGroup (_lobbyModel.TournamentName);
		}
	}

	public override void OnJoinedRoom()
	{
		_lobbyModel.SaveRoomName ();

		// From the semi-final on, the round timer runs and the shared group is fetched; its data
		// arrives through UpdateLadderHistory.
		if (MatchInfo.CurrentTournamentStage != MatchInfo.TournamentStage.START) 
		{
			_lobbyView.EnableRoundTimer ();
			PlayFabManager.instance.GetSharedGroup (_lobbyModel.TournamentName);
		}

		UpdateLadder ();
	}

	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		// Once a match load is pending, players joining no longer change the ladder.
		if (_lobbyModel._waitingMatchLoad)
			return;

		UpdateLadder ();

		if (!PhotonNetwork.isMasterClient)
			return;

		PlayFabManager.instance.AddToSharedGroup (_lobbyModel.TournamentName, MyExtensions.GetPlayFabID(newPlayer));

		// A full lobby starts at once, with the same steps as ForceStartMatch plus stopping the
		// round timer.
		if (_lobbyModel.IsLobbyFull) 
		{
			Debug.Log ("Start tournament");
			_lobbyView.DisableRoundTimer ();
			_lobbyModel.DumpLadderToServer ();
			_lobbyModel.NotifyPlayersToStart ();
		}
	}

	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{

		if (_lobbyModel._waitingMatchLoad)
			return;

		UpdateLadder ();

		if (PhotonNetwork.isMasterClient)
		{
			PlayFabManager.instance.RemoveFromSharedGroup (_lobbyModel.TournamentName, MyExtensions.GetPlayFabID(otherPlayer));
		}
	}
		

	public override void OnDisconnectedFromPhoton()
	{
		LoadMainMenu ();
	}

	/// <summary>
	/// playerRooms maps each Photon player ID to the room name of that player's next match, and the
	/// entry fee is charged only at START. In the FINAL, an empty room name for this player shows
	/// the win panel and grants the prize instead of loading a match.
	/// </summary>
	[PunRPC]
	private void StartMatch(Dictionary<int, string> playerRooms)
	{
		_lobbyView.DisableBackButton ();

		if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.START)
			_lobbyModel.DeductTournamentFee ();
		

		if (MatchInfo.CurrentTournamentStage == MatchInfo.TournamentStage.FINAL && playerRooms[PhotonNetwork.player.ID] == string.Empty) 
		{
			_lobbyView.ShowWinPanel();
			_lobbyModel.GrantPrize ();
		}
		else 
		{
			_lobbyView.EnableMatchTimer ();
			_lobbyModel.LoadMatch (playerRooms[PhotonNetwork.player.ID]);
		}
	}
	#endregion

	public void LoadMainMenu()
	{
		SceneManager.LoadScene (SceneInfo.MainMenuSceneIndex);
	}


}
