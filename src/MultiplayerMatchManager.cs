/*
 * Runs a two-player online match over Photon PUN in which the players take turns shooting balls.
 * The master client holds authority. It collects players through TryAddPlayer, starts the match
 * once two are known, counts the turn timer and skips timed-out turns. Other clients forward their
 * requests to it by RPC and take its state through OnPhotonSerializeView. Ball outcomes (stopped,
 * in hole, fell out) pass through BallEventHappened and end in ChangeTurn, which resets the ball,
 * schedules RestartTimer and notifies listeners. MatchEnded and ShowEndMatchWindow then choose
 * between the end window and another game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DialogPack;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiplayerMatchManager : MatchManager
{
    /// <summary>
    /// A ball outcome reported by a client that does not own the ball. It is held for
    /// executionDelay seconds so the owner's own report can cancel it first, and it only advances
    /// when the manager's Update calls its Update each frame.
    /// </summary>
    public class BallEvent
    {
        public enum Type
        {
            ballFellOut = 1,
            ballStopped,
            ballInHole
        }

        /// <summary>
        /// With 0.5, the callback runs on the first Update after half a second of summed frame time
        /// has passed.
        /// </summary>
        private float executionDelay = 0.5f;

        private float executionTimer;

        /// <summary>
        /// Cleared by ForgetIt so the callback fires at most once, even though Update keeps being
        /// called until the entry leaves the list.
        /// </summary>
        private bool canExecute;

        private Action<string> callback;

        public Type eventType;

        private string serverId;

        public BallEvent(Type eventType, string serverId, Action<string> callback)
        {
            this.eventType = eventType;
            this.callback = callback;
            this.serverId = serverId;
            canExecute = true;
            executionTimer = executionDelay;
        }

        /// <summary>
        /// Counts the timer down by frame time and runs ExecuteIt once it reaches zero or below.
        /// For example, at 60 frames per second about 30 frames pass before it fires.
        /// </summary>
        public void Update()
        {
            if (executionTimer > 0f)
            {
                executionTimer -= Time.deltaTime;
            }
            else if (canExecute)
            {
                ExecuteIt();
            }
        }

        public void ExecuteIt()
        {
            if (callback != null)
            {
                callback(serverId);
            }

            ForgetIt();
        }

        /// <summary>
        /// Removes the first queued entry of the same type, which need not be this instance.
        /// BallEventHappened adds at most one entry per type, so in practice that entry is this
        /// event.
        /// </summary>
        public void ForgetIt()
        {
            canExecute = false;
            for (int i = 0; i < ballEvents.Count; i++)
            {
                if (ballEvents[i].eventType == eventType)
                {
                    ballEvents.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Set once this client has written or read a serialization pass; a reader loads the level only
    /// on its first received pass.
    /// </summary>
    private bool wasSerialized;

    /// <summary>
    /// Pending delayed ball events, at most one per BallEvent.Type. It is static, shared by all
    /// code that reaches it, and recreated in Awake.
    /// </summary>
    public static List<BallEvent> ballEvents;

    /// <summary>
    /// Server id of the player whose turn it is; empty until the first ChangeTurn.
    /// </summary>
    public static string CurrentPlayerID;

    /// <summary>
    /// Seconds elapsed in the current turn, copied from TimeManager.roomTime while shouldCountTimer
    /// is set.
    /// </summary>
    protected double turnTimer;

    protected bool shouldCountTimer;

    /// <summary>
    /// Turn length in seconds. On the master, going past it skips the turn.
    /// </summary>
    private double turnTimerLimit = 15.0;

    public static MultiplayerMatchManager InstanceMultiplayer;

    public static bool IsRobotManager;

    /// <summary>
    /// Consecutive timed-out turns for each side. A shot resets the count to zero, and reaching two
    /// ends the match.
    /// </summary>
    protected int myPlayerSkips;

    protected int otherPlayerSkips;

    protected List<PlayerInMatch> players;

    /// <summary>
    /// Finds the local player by comparing each entry's server id with UserInfo.ID; null until the
    /// local player has been added.
    /// </summary>
    public override PlayerInMatch MyPlayer
    {
        get
        {
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i].playerServerId == UserInfo.ID)
                {
                    return players[i];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Returns the first entry whose id differs from UserInfo.ID, so with two players it is the
    /// opponent; null while only the local player is listed.
    /// </summary>
    public override PlayerInMatch OtherPlayer
    {
        get
        {
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i].playerServerId != UserInfo.ID)
                {
                    return players[i];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Static fields keep their values across scene loads, so the shared state is reset here for
    /// each new match.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        InstanceMultiplayer = this;
        CurrentPlayerID = string.Empty;
        myPlayerSkips = 0;
        otherPlayerSkips = 0;
        players = new List<PlayerInMatch>();
        ballEvents = new List<BallEvent>();
        wasSerialized = false;
        MatchManager.BallCanBeHit = true;
    }

    /// <summary>
    /// Hooks JoinedRoom to both connection managers and the tournament expiry to
    /// TournamentTimeIsOver; OnDisable removes the same handlers.
    /// </summary>
    private void OnEnable()
    {
        base.OnEnable();
        OneVsOneConnectionManager.onPhotonJoinedRoom += JoinedRoom;
        TournamentConnectionManager.onPhotonJoinedRoom += JoinedRoom;
        TournamentMatchTimer.onTimeIsOver += TournamentTimeIsOver;
    }

    /// <summary>
    /// Advances the delayed ball events first, then refreshes the score and the turn-timer display
    /// while a match is running.
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < ballEvents.Count; i++)
        {
            ballEvents[i].Update();
        }

        if (MatchManager.MatchIsPlayed && matchWinningLogic != null)
        {
            UpdateScoreInfo();
            if (shouldCountTimer)
            {
                turnTimer = TimeManager.roomTime;
                // Shows the time left as limit minus elapsed, for example 15 - 10 = 5 seconds.
                InGameCanvas.instance.UpdateTimer((float)(turnTimerLimit - turnTimer));
                // Only the master skips a timed-out turn, so a skip happens once for both clients.
                // The result reaches the other client through RPCs and serialization.
                if (turnTimer > turnTimerLimit && PhotonNetwork.isMasterClient)
                {
                    SkipTurn();
                }
            }
            else
            {
                // While no turn is being counted, the display holds the full limit.
                InGameCanvas.instance.UpdateTimer((float)turnTimerLimit);
            }
        }
    }

    private void UpdateScoreInfo()
    {
        InGameCanvas.instance.UpdateInfo(matchWinningLogic);
    }

    /// <summary>
    /// Takes back one shot from the player whose turn it is when a restart booster is used, then
    /// restarts the shared timer and redraws the score.
    /// </summary>
    public void UpdateStatsForRestartBooster()
    {
        if (CurrentPlayerID == matchWinningLogic.myPlayer.playerServerId)
        {
            matchWinningLogic.myPlayer.playerShots--;
        }
        else
        {
            matchWinningLogic.otherPlayer.playerShots--;
        }
        
        TimeManager.Instance.ResetTimer();
        InGameCanvas.instance.UpdateInfo(matchWinningLogic);
    }

    /// <summary>
    /// Charges the full limit to the player who ran out of time. Unless isWait is set, it also
    /// counts a shot and a skip, checks for the end of the game and hands the turn over. The first
    /// consecutive skip warns the skipper, and the second ends the match in the opponent's favour.
    /// With isWait set, only the time is charged.
    /// </summary>
    private void SkipTurn(bool isWait = false)
    {
        shouldCountTimer = false;
        if (CurrentPlayerID == MyPlayer.playerServerId)
        {
            AddTimeForShot(MyPlayer, turnTimerLimit);
            if (!isWait)
            {
                MyPlayer.playerShots++;
                myPlayerSkips++;
                matchWinningLogic.CheckEndGame();
            }
            if (MatchManager.MatchIsPlayed && !isWait)
            {
                // hardChange forces the switch even when CurrentPlayerID already matches the
                // target.
                ChangeTurn(OtherPlayer.playerServerId, true);
                if (myPlayerSkips < 2)
                {
                    ShowSkippedTurnMessage();
                }
                else
                {
                    MatchEnded(false, OtherPlayer.playerServerId, MatchWinningLogic.WinReason.skippedTurns);
                }
            }
        }
        else
        {
            AddTimeForShot(OtherPlayer, turnTimerLimit);
            if (!isWait)
            {
                OtherPlayer.playerShots++;
                otherPlayerSkips++;
                matchWinningLogic.CheckEndGame();
            }
            UpdateScoreInfo();
            if (MatchManager.MatchIsPlayed && !isWait)
            {
                ChangeTurn(MyPlayer.playerServerId, true);
                if (otherPlayerSkips < 2)
                {
                     // The skipper here is the remote player, so the warning is sent to the other
                     // clients by RPC instead of being shown locally.
                     photonView.RPC("ShowSkippedTurnMessage", PhotonTargets.Others);
                }
                else
                {
                    MatchEnded(false, MyPlayer.playerServerId, MatchWinningLogic.WinReason.skippedTurns);
                }
            }
        }
    }

    /// <summary>
    /// Registers the local player; on a non-master the call is forwarded to the master. The master
    /// then loads the level, first drawing a fresh unused one when a restart is under way.
    /// Non-master clients load the level on their first serialization pass instead.
    /// </summary>
    public virtual void JoinedRoom()
    {
        TryAddPlayer(UserInfo.ID, UserInfo.UserName);
        if (PhotonNetwork.isMasterClient)
        {
            if (RestartMatchLogic.RestartIsStarted)
            {
                LevelToLoad randomUnusedLevel = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).GetRandomUnusedLevel();
                MatchInfo.LastLevelLocation = randomUnusedLevel.location;
                MatchInfo.LastLevelNumber = randomUnusedLevel.levelString;
            }

            LevelsManager.Instance.LoadNewlevel(MatchInfo.LastLevelLocation, MatchInfo.LastLevelNumber);
        }
    }

    /// <summary>
    /// Starts the match once both players are known. It charges the entry price outside tournaments
    /// and waits frame by frame until ConnectingCanvas reports the opponent's avatar updated. It
    /// then creates the opponent's ball from the first other Photon player's properties.
    /// </summary>
    protected virtual IEnumerator EnableMatch()
    {
        if (MatchInfo.LastMultiplayerType != MatchInfo.MultiplayerType.tournament)
        {
            DebitAccounts();
        }
        FacebookController.Instance.InformOppToLoadAvatar();
        ConnectingCanvas.Instance.OpponentFound();
        while (!ConnectingCanvas.IsAvatarUpdated)
        {
            yield return null;
        }
        BallsManager.Instance.CreateEnemyBall(MyExtensions.GetBallSkinId(PhotonNetwork.otherPlayers[0]), 
           MyExtensions.GetAimPointerId(PhotonNetwork.otherPlayers[0]));
        MatchManager.MatchIsPlayed = true;
        GameInputController.IsEnabled = true;
        // MultiplayerLogic is built from MyPlayer and OtherPlayer, so both must already be in
        // players when this runs.
        matchWinningLogic = new MultiplayerLogic(MyPlayer, OtherPlayer);
        BallsManager.MyBall.ResetBallPostiton(MyPlayer.lastSafeBallPosition);
        BallsManager.OtherBall.ResetBallPostiton(OtherPlayer.lastSafeBallPosition);
        if (MatchManager.ItIsMyTurn)
        {
            CameraManager.Instance.RequestOwnership();
        }
        ConnectingCanvas.Instance.ShowCanvas(false);
        // Only the master starts the tournament clock, so it runs once per match.
        if (PhotonNetwork.isMasterClient && MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.tournament)
        {
            TournamentMatchTimer.StartTimer();
        }
        SendBoosterUsage();
    }

    /// <summary>
    /// The player pays the match type's entry price.
    /// </summary>
    protected void DebitAccounts()
    {
        StoreManager.instance.DebitBalance("Stars", MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).price);
    }

    /// <summary>
    /// Runs on every client. It drains the cooldown image of the player whose turn it is and keeps
    /// the other one full. Only the master then restarts TimeManager and turns counting back on.
    /// </summary>
    public virtual void RestartTimer()
    {
        if (CurrentPlayerID == MyPlayer.playerServerId)
        {
            OppTimer.Instance.coolingDown = false;
            MyTimer.instance.coolingDown = true;
        }
        else
        {
            OppTimer.Instance.coolingDown = true;
            MyTimer.instance.coolingDown = false;
        }
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }
        TimeManager.StartTimer();
        turnTimer = 0.0;
        shouldCountTimer = true;
    }

    /// <summary>
    /// A soft change to the player who already has the turn does nothing, and serialization calls
    /// this every pass. When one ball is holed and the shot counts differ, the turn goes to the
    /// other player whatever newPlayerId says. For example, with my ball holed after 3 shots
    /// against the opponent's 2, the difference is 1 and the opponent plays next.
    /// </summary>
    public virtual void ChangeTurn(string newPlayerId, bool hardChange)
    {
        if (!hardChange && CurrentPlayerID == newPlayerId)
        {
            return;
        }
        int shotDifference = Mathf.Abs(MyPlayer.playerShots - OtherPlayer.playerShots);
        if (MyPlayer.playerBallInHole && shotDifference >= 1)
        {
            newPlayerId = OtherPlayer.playerServerId;
        }
        else if (OtherPlayer.playerBallInHole && shotDifference >= 1)
        {
            newPlayerId = MyPlayer.playerServerId;
        }
        if (newPlayerId == UserInfo.ID)
        {
            CameraManager.Instance.RequestOwnership();
        }
        // Set before the ball reset below, which picks the ball by comparing CurrentPlayerID with
        // UserInfo.ID.
        CurrentPlayerID = newPlayerId;
        if (CurrentPlayerID == UserInfo.ID)
        {
            BallsManager.MyBall.ResetBallPostiton(MyPlayer.lastSafeBallPosition);
        }
        else
        {
            BallsManager.OtherBall.ResetBallPostiton(OtherPlayer.lastSafeBallPosition);
        }
        // The timer restarts 3 seconds after the turn changes, not at once.
        Invoke("RestartTimer", 3f);
        if (MatchManager.onTurnChanged != null)
        {
            MatchManager.onTurnChanged();
        }
    }

    public PlayerInMatch GetPlayer(string serverId)
    {
        for (int i = 0; i < players.Count; i++)
        {
            if (serverId == players[i].playerServerId)
            {
                return players[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Adds seconds to the player's timePerShots; the double is narrowed to float.
    /// </summary>
    protected void AddTimeForShot(PlayerInMatch player, double time)
    {
        player.timePerShots += (float)time;
    }

    // Events

    protected void ActionAfterBallWasStopped(string lastPlayedPlayerId)
    {
        // MatchIsPlayed is checked again after CheckEndGame, so the turn only passes if the match
        // is still on afterwards.
        if (MatchManager.MatchIsPlayed)
        {
            matchWinningLogic.CheckEndGame();

        }

        BallBehaviour ball = BallsManager.GetBall(lastPlayedPlayerId);
        // The resting spot becomes the safe position that later resets use, for example after a
        // fall-out.
        ball.LastSafePosition = ball.cachedTransform.position;
        GetPlayer(lastPlayedPlayerId).lastSafeBallPosition = ball.LastSafePosition;
        if (MatchManager.MatchIsPlayed)
        {
            MatchManager.BallCanBeHit = true;
            if (lastPlayedPlayerId == MyPlayer.playerServerId)
            {
                ChangeTurn(OtherPlayer.playerServerId, false);
            }
            else
            {
                ChangeTurn(MyPlayer.playerServerId, false);
            }
        }
        // Flushes queued Photon commands so any RPCs raised above leave at once instead of waiting
        // for the next send cycle.
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// Marks the owner's ball as holed before CheckEndGame. The turn is not passed here; from now
    /// on ChangeTurn's holed-ball rule steers turns to the other player.
    /// </summary>
    protected void ActionAfterBallFellInHole(string lastPlayedPlayerId)
    {
        GetPlayer(lastPlayedPlayerId).playerBallInHole = true;
        matchWinningLogic.CheckEndGame();
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// Puts the ball back at the player's last safe position, then passes the turn the way a
    /// stopped ball does.
    /// </summary>
    protected void ActionAfterBallFellOut(string lastPlayedPlayerId)
    {
        matchWinningLogic.CheckEndGame();
        Debug.Log("ball fell out!!!" + lastPlayedPlayerId);
        BallBehaviour ball = BallsManager.GetBall(lastPlayedPlayerId);
        ball.ResetBallPostiton(GetPlayer(lastPlayedPlayerId).lastSafeBallPosition);
        if (MatchManager.MatchIsPlayed)
        {
            MatchManager.BallCanBeHit = true;
            if (lastPlayedPlayerId == MyPlayer.playerServerId)
            {
                ChangeTurn(OtherPlayer.playerServerId, false);
            }
            else
            {
                ChangeTurn(MyPlayer.playerServerId, false);
            }
        }
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// Handles a local shot. It records the safe position, counts the shot and the seconds spent
    /// this turn, clears the skip streak, blocks further hits and stops the timer. ShowShotOnShadow
    /// then repeats the shot on the other clients with the same time.
    /// </summary>
    public override void BallWasShooted(string playerServerId, Vector3 shotVector, bool isChip)
    {
        base.BallWasShooted(playerServerId, shotVector, isChip);
        MyPlayer.lastSafeBallPosition = BallsManager.MyBall.LastSafePosition;
        MyPlayer.playerShots++;
        float timeBeforeShot = (float)turnTimer;
        AddTimeForShot(MyPlayer, timeBeforeShot);
        myPlayerSkips = 0;
        MatchManager.BallCanBeHit = false;
        shouldCountTimer = false;
        photonView.RPC("ShowShotOnShadow", PhotonTargets.Others, shotVector, timeBeforeShot, isChip);
    }

    /// <summary>
    /// Each ball outcome goes through BallEventHappened and counts as the owner's report when the
    /// ball belongs to the local user.
    /// </summary>
    public override void BallStoppedMoving(string ownerServerId)
    {
        base.BallStoppedMoving(ownerServerId);
        BallEventHappened((int)BallEvent.Type.ballStopped, UserInfo.ID == ownerServerId, ownerServerId);
    }

    public override void BallFellInHole(string ownerServerId)
    {
        base.BallFellInHole(ownerServerId);
        BallEventHappened((int)BallEvent.Type.ballInHole, UserInfo.ID == ownerServerId, ownerServerId);
    }

    public override void BallFellOut(string ownerServerId)
    {
        base.BallFellOut(ownerServerId);
        BallEventHappened((int)BallEvent.Type.ballFellOut, UserInfo.ID == ownerServerId, ownerServerId);
    }

    /// <summary>
    /// Stops play first. If the win window is already up, nothing further happens; otherwise one
    /// game is counted and the winner, when found, is credited.
    /// </summary>
    public override void MatchEnded(bool itIsDraw, string winnerId, MatchWinningLogic.WinReason winReason)
    {
        DisableMatchAtTheEnd();
        if (MatchEndedCanvas.Instance.WinWindowIsActive)
        {
            return;
        }
        currentMatchNumber++;
        PlayerInMatch winner = GetPlayer(winnerId);
        if (winner != null)
        {
            winner.gamesWon++;
        }
        PlayerInMatch globalWinnerByScore = GetGlobalWinnerByScore();
        // A majority of wins ends the series early. For example, with 3 matches, 2 wins is more
        // than 1.5, so currentMatchNumber jumps to 3.
        if (globalWinnerByScore.gamesWon > (float)MatchInfo.MaxNumberOfMatches / 2f)
        {
            currentMatchNumber = MatchInfo.MaxNumberOfMatches;
        }
        // These reasons end the whole series at once, and the named winner takes it regardless of
        // the games won.
        if (winReason == MatchWinningLogic.WinReason.disconnected ||
            winReason == MatchWinningLogic.WinReason.skippedTurns ||
            winReason == MatchWinningLogic.WinReason.wonTournamentByTime)
        {
            currentMatchNumber = MatchInfo.MaxNumberOfMatches;
            globalWinnerByScore = winner;
        }
        bool iWon = globalWinnerByScore.playerServerId == UserInfo.ID;
        ShowEndMatchWindow(true, itIsDraw, iWon, (int)winReason, currentMatchNumber);
    }

    /// <summary>
    /// Returns the player with more games won; a tie resolves to MyPlayer.
    /// </summary>
    private PlayerInMatch GetGlobalWinnerByScore()
    {
        PlayerInMatch result;
        if (MyPlayer.gamesWon == OtherPlayer.gamesWon)
        {
            result = MyPlayer;
        }
        else
        {
            result = ((MyPlayer.gamesWon > OtherPlayer.gamesWon) ? MyPlayer : OtherPlayer);
        }

        return result;
    }

    /// <summary>
    /// When not connected, it goes straight to the main menu. Otherwise the leaver loses by
    /// disconnect. The master ends the match itself, and a non-master asks the master through
    /// ExitGamePhoton, naming the opponent as winner.
    /// </summary>
    public override void ExitGame()
    {
        if (!PhotonNetwork.connected)
        {
            SceneManager.LoadSceneAsync("MainMenu");
            return;
        }
        if (PhotonNetwork.isMasterClient)
        {
            MatchEnded(false, OtherPlayer.playerServerId, MatchWinningLogic.WinReason.disconnected);
            return;
        }
        photonView.RPC("ExitGamePhoton", PhotonTargets.MasterClient, OtherPlayer.playerServerId);
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// Only the master picks the next unused level. AllViaServer routes the load RPC through the
    /// server to every client, the sender included.
    /// </summary>
    public override void StartNextGame()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        LevelToLoad levelToLoad = MatchInfo
            .GetMatch(MatchInfo.LastMatchTypeId).GetRandomUnusedLevel();
        photonView.RPC("LoadNewLevelForNextGame", PhotonTargets.AllViaServer, (int)levelToLoad.location, levelToLoad.levelString);
    }

    private void DisableMatchAtTheEnd()
    {
        MatchManager.MatchIsPlayed = false;
        GameInputController.IsEnabled = false;
        shouldCountTimer = false;
        // Closing the room stops new players from joining once the match is over.
        PhotonNetwork.room.open = false;
    }

    /// <summary>
    /// Ignored when no match is running. Otherwise it ends play, charges the current player the
    /// time spent in this turn and leaves the decision to the winning logic.
    /// </summary>
    private void TournamentTimeIsOver()
    {
        if (!MatchManager.MatchIsPlayed)
        {
            return;
        }
        MatchManager.MatchIsPlayed = false;
        currentMatchNumber = MatchInfo.MaxNumberOfMatches;
        AddTimeForShot(GetPlayer(CurrentPlayerID), turnTimer);
        matchWinningLogic.EndTournamentByTime();
    }

    [PunRPC]
    private void ExitGamePhoton(string winnerId)
    {
        MatchEnded(false, winnerId, MatchWinningLogic.WinReason.disconnected);
    }

    /// <summary>
    /// An OK-only warning with an empty result handler, shown locally or on the other client by
    /// RPC.
    /// </summary>
    [PunRPC]
    private void ShowSkippedTurnMessage()
    {
        PopUpWindow.Info info = new PopUpWindow.Info();
        info.type = PopUpWindow.Type.ok;
        info.title = "Warning!";
        info.description = "You will lose this match\n if you skip the next hit!";
        PopUpsManger.Instance.ShowPopUp(info, delegate(PopUpWindow.Result result)
        {
            
        });
    }

    /// <summary>
    /// With shouldSendRpc set, the call is relayed once to the other clients with the flag cleared
    /// and iWon flipped, so each side sees its own result. When GamesMustBeOver, a tournament
    /// winner below the PRIZE stage returns to the tournament scene and other winners see the win
    /// window. A tournament loser leaves the room before seeing it. If the games are not over,
    /// another game starts.
    /// </summary>
    [PunRPC]
    private void ShowEndMatchWindow(bool shouldSendRpc, bool itIsDraw, bool iWon, int winReasonNumber, int matchNumber)
    {
        currentMatchNumber = matchNumber;
        UpdateScoreInfo();
        if (shouldSendRpc)
        {
            photonView.RPC("ShowEndMatchWindow", PhotonTargets.Others, false, itIsDraw, !iWon, winReasonNumber,
                currentMatchNumber);
        }
        if (GamesMustBeOver)
        {
            if (iWon)
            {
                if (MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.tournament &&
                    MatchInfo.CurrentTournamentStage != MatchInfo.TournamentStage.PRIZE)
                {
                    StartCoroutine(ReturnToTournament());
                }
                else
                {
                    MatchEndedCanvas.Instance.ShowWinWindow(true, iWon, winReasonNumber, currentMatchNumber, MatchInfo.MaxNumberOfMatches);
                }
            }
            else
            {
                if (MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.tournament)
                {
                    PhotonNetwork.LeaveRoom();
                }
                MatchEndedCanvas.Instance.ShowWinWindow(true, iWon, winReasonNumber, currentMatchNumber, MatchInfo.MaxNumberOfMatches);
            }
        }
        else
        {
            // Both clients reach this, but only the master picks and broadcasts a level, so a
            // single level is loaded.
            ReplayGameToFindWinner();
        }
    }

    private void ReplayGameToFindWinner()
    {
        if (PhotonNetwork.isMasterClient)
        {
            LevelToLoad levelToLoad = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).GetRandomUnusedLevel();
            photonView.RPC("LoadNewLevelForNextGame", PhotonTargets.AllViaServer, (int)levelToLoad.location, levelToLoad.levelString);
        }
    }

    /// <summary>
    /// Waits until the opponent has left, with playerList down to one, before loading the
    /// tournament scene.
    /// </summary>
    private IEnumerator ReturnToTournament()
    {
        while (PhotonNetwork.playerList.Length > 1)
        {
            yield return null;
        }
        SceneManager.LoadScene(SceneInfo.TournamentModeSceneIndex);
    }

    /// <summary>
    /// Runs on every client. It loads the level, sends both balls back to the start and clears
    /// per-game stats while keeping gamesWon. Only the master then restarts timing and play and
    /// takes the first turn with a hard change. Both end windows are hidden at the close.
    /// </summary>
    [PunRPC]
    protected virtual void LoadNewLevelForNextGame(int location, string levelString)
    {
        MatchInfo.LastLevelNumber = levelString;
        LevelsManager.Instance.LoadNewlevel((MatchInfo.LevelLocation)location, levelString);
        BallsManager.MyBall.RepositionToStartingPoint();
        BallsManager.OtherBall.RepositionToStartingPoint();
        MyPlayer.playerBallInHole = false;
        OtherPlayer.playerBallInHole = false;
        MyPlayer.playerShots = 0;
        OtherPlayer.playerShots = 0;
        MyPlayer.timePerShots = 0f;
        OtherPlayer.timePerShots = 0f;
        MyPlayer.lastSafeBallPosition = BallBehaviour.startingPosition;
        OtherPlayer.lastSafeBallPosition = BallBehaviour.startingPosition;
        CameraManager.Instance.ResetCamera();
        if (PhotonNetwork.isMasterClient)
        {
            RestartTimer();
            shouldCountTimer = true;
            MatchManager.MatchIsPlayed = true;
            MatchManager.BallCanBeHit = true;
            GameInputController.IsEnabled = true;
            ChangeTurn(MyPlayer.playerServerId, true);
        }
        MatchEndedCanvas.Instance.ShowDrawWindow(false);
        MatchEndedCanvas.Instance.ShowWinWindow(false, false, 0, 0, 0);
    }

    /// <summary>
    /// Drops reports for a ball whose owner is not the current player, and drops a repeated in-hole
    /// report. A report from the ball's owner cancels any queued event of that type and acts at
    /// once. Any other report is queued as a delayed BallEvent, unless one of the same type is
    /// already waiting.
    /// </summary>
    [PunRPC]
    public void BallEventHappened(int eventTypeNumber, bool sentByBallOwner, string ballOwnerId)
    {
        Debug.Log(ballOwnerId + " " + CurrentPlayerID);
        if (ballOwnerId != CurrentPlayerID)
        {
            return;
        }
        BallEvent.Type eventType = (BallEvent.Type)eventTypeNumber;
        if (eventType == BallEvent.Type.ballInHole && GetPlayer(ballOwnerId).playerBallInHole)
        {
            return;
        }
        // A non-master forwards the report to the master. It only goes on locally when its own
        // ball is not holed and the shot counts differ; for example, with both players on 4 shots
        // the difference is 0 and it returns.
        if (!PhotonNetwork.isMasterClient)
        {
            photonView.RPC("BallEventHappened", PhotonTargets.MasterClient, eventTypeNumber, sentByBallOwner, ballOwnerId);
            int shotDifference = Mathf.Abs(MyPlayer.playerShots - OtherPlayer.playerShots);
            if (MyPlayer.playerBallInHole || shotDifference < 1)
            {
                return;
            }
        }

        if (sentByBallOwner)
        {
            for (int j = 0; j < ballEvents.Count; j++)
            {
                if (ballEvents[j].eventType == eventType)
                {
                    ballEvents[j].ForgetIt();
                }
            }

            if (eventType == BallEvent.Type.ballStopped)
            {
                ActionAfterBallWasStopped(ballOwnerId);
            }
            else if (eventType == BallEvent.Type.ballInHole)
            {
                ActionAfterBallFellInHole(ballOwnerId);
            }
            else if (eventType == BallEvent.Type.ballFellOut)
            {
                ActionAfterBallFellOut(ballOwnerId);
            }

            return;
        }

        for (int i = 0; i < ballEvents.Count; i++)
        {
            if (ballEvents[i].eventType == eventType)
            {
                return;
            }
        }

        if (eventType == BallEvent.Type.ballStopped)
        {
            ballEvents.Add(new BallEvent(eventType, ballOwnerId, ActionAfterBallWasStopped));
        }
        else if (eventType == BallEvent.Type.ballInHole)
        {
            ballEvents.Add(new BallEvent(eventType, ballOwnerId, ActionAfterBallFellInHole));
        }
        else if (eventType == BallEvent.Type.ballFellOut)
        {
            ballEvents.Add(new BallEvent(eventType, ballOwnerId, ActionAfterBallFellOut));
        }
    }

    /// <summary>
    /// Mirrors BallWasShooted on the receiving side. It counts the opponent's shot and time, resets
    /// their skip streak, replays the shot vector on their ball and shows the chip hint when a chip
    /// was used.
    /// </summary>
    [PunRPC]
    private void ShowShotOnShadow(Vector3 shotVector, float timeBeforeShot, bool isChip)
    {
        AddTimeForShot(OtherPlayer, timeBeforeShot);
        OtherPlayer.playerShots++;
        otherPlayerSkips = 0;
        MatchManager.BallCanBeHit = false;
        BallsManager.OtherBall.MakeShadowShot(shotVector);
        OtherPlayer.lastSafeBallPosition = BallsManager.OtherBall.LastSafePosition;
        shouldCountTimer = false;
        if (isChip)
        {
            BoosterHintsPanel.Instance.ShowBoosterUsageHint(BoostersInfo.BoosterType.chipBall);
        }
    }

    /// <summary>
    /// The booster RPCs share one pattern. Called locally with shouldSendRpc, the method sends
    /// itself to the other clients with false and returns. Each receiver then applies the effect to
    /// its copy of the other player's ball and shows a hint.
    /// </summary>
    [PunRPC]
    public void RestartBallByBooster(bool shouldSendRpc, Vector3 position, float actionTime)
    {
        if (shouldSendRpc)
        {
            photonView.RPC("RestartBallByBooster", PhotonTargets.Others, false, position, actionTime);
            PhotonNetwork.SendOutgoingCommands();
            return;
        }
        BallsManager.OtherBall.RestartBallByBooster(position);
        UpdateStatsForRestartBooster();
        BoosterHintsPanel.Instance.ShowBoosterUsageHint(BoostersInfo.BoosterType.restart);
    }

    /// <summary>
    /// Same relay pattern as RestartBallByBooster, carrying the new velocity as well.
    /// </summary>
    [PunRPC]
    public void SpeedUpBallByBooster(bool shouldSendRpc, Vector3 position, Vector3 newVelocity, float activationTime)
    {
        if (shouldSendRpc)
        {
            photonView.RPC("SpeedUpBallByBooster", PhotonTargets.Others, false, position, newVelocity, activationTime);
            PhotonNetwork.SendOutgoingCommands();
            return;
        }
        BallsManager.OtherBall.SpeedUpBallByBooster(position, newVelocity, activationTime);
        BoosterHintsPanel.Instance.ShowBoosterUsageHint(BoostersInfo.BoosterType.speedBoost);
    }

    /// <summary>
    /// Same relay pattern as RestartBallByBooster.
    /// </summary>
    [PunRPC]
    public void StopBallByBooster(bool shouldSendRpc, Vector3 position, float activationTime)
    {
        if (shouldSendRpc)
        {
            photonView.RPC("StopBallByBooster", PhotonTargets.Others, false, position, activationTime);
            PhotonNetwork.SendOutgoingCommands();
            return;
        }
        BallsManager.OtherBall.StopBallByBooster(position, activationTime);
        BoosterHintsPanel.Instance.ShowBoosterUsageHint(BoostersInfo.BoosterType.stopBall);
    }

    /// <summary>
    /// Only the master edits the list, and other clients forward the call to it. A server id
    /// already in the list is ignored. When the second player arrives, the master gives itself the
    /// first turn, hides the room from listings and starts EnableMatch.
    /// </summary>
    [PunRPC]
    public void TryAddPlayer(string playerServerId, string playerName)
    {
        if (PhotonNetwork.isMasterClient)
        {
            for (int i = 0; i < players.Count; i++)
            {
                if (playerServerId == players[i].playerServerId)
                {
                    return;
                }
            }

            players.Add(new PlayerInMatch(playerServerId, playerName));
            if (players.Count == 2)
            {
                ChangeTurn(MyPlayer.playerServerId, false);
                PhotonNetwork.room.visible = false;
                StartCoroutine(EnableMatch());
            }
        }
        else
        {
            photonView.RPC("TryAddPlayer", PhotonTargets.MasterClient, playerServerId, playerName);
        }
    }

    /// <summary>
    /// An online match keeps no player level: the player is added as above.
    /// </summary>
    public virtual void TryAddPlayer(string playerServerId, string playerName, int playerLevel)
    {
        TryAddPlayer(playerServerId, playerName);
    }

    /// <summary>
    /// The match is no longer played against the computer.
    /// </summary>
    [PunRPC]
    public virtual void RemoveRobotMode()
    {
        IsRobotManager = false;
    }

    /// <summary>
    /// The writer sends the fields and the reader receives them in exactly the same order, so any
    /// added or moved field must change on both sides. Player entries follow their count, with
    /// eight values each.
    /// </summary>
    public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            wasSerialized = true;
            
            stream.SendNext(BallCanBeHit);
            stream.SendNext(MatchIsPlayed);
            stream.SendNext(GameInputController.IsEnabled);
            stream.SendNext(MatchInfo.LastLevelNumber);
            stream.SendNext((int)MatchInfo.LastLevelLocation);
            stream.SendNext(MatchInfo.LastLevelIndex);
            stream.SendNext(MatchInfo.LastMatchId);
            stream.SendNext(players.Count);
            for (int i = 0; i < players.Count; i++)
            {
                stream.SendNext(players[i].playerServerId);
                stream.SendNext(players[i].playerName);
                stream.SendNext(players[i].playerShots);
                stream.SendNext(players[i].playerBallInHole);
                stream.SendNext(players[i].playerLevel);
                stream.SendNext(players[i].lastSafeBallPosition);
                stream.SendNext(players[i].timePerShots);
                stream.SendNext(players[i].gamesWon);
            }
            stream.SendNext(CurrentPlayerID);
            stream.SendNext(shouldCountTimer);
            stream.SendNext(currentMatchNumber);
        }
        else
        {
            BallCanBeHit = (bool)stream.ReceiveNext();
            MatchIsPlayed = (bool)stream.ReceiveNext();
            GameInputController.IsEnabled = (bool)stream.ReceiveNext();
            MatchInfo.LastLevelNumber = (string)stream.ReceiveNext();
            MatchInfo.LastLevelLocation = (MatchInfo.LevelLocation)(int)stream.ReceiveNext();
            MatchInfo.LastLevelIndex = (int)stream.ReceiveNext();
            MatchInfo.LastMatchId = (int)stream.ReceiveNext();
            int playerCount = (int)stream.ReceiveNext();
            if (players == null)
            {
                players = new List<PlayerInMatch>();
            }
            bool secondPlayerArrived = false;
            // A reader notices the second player when its list grows from fewer than two to two.
            // It then starts EnableMatch, as TryAddPlayer does on the master.
            if (playerCount == 2 && players.Count < 2)
            {
                secondPlayerArrived = true;
            }
            for (int i = 0; i < playerCount; i++)
            {
                // Missing entries are appended; local entries beyond playerCount are left
                // untouched.
                if (players.Count <= i)
                {
                    players.Add(new PlayerInMatch());
                }
                players[i].playerServerId = (string)stream.ReceiveNext();
                players[i].playerName = (string)stream.ReceiveNext();
                players[i].playerShots = (int)stream.ReceiveNext();
                players[i].playerBallInHole = (bool)stream.ReceiveNext();
                players[i].playerLevel = (int)stream.ReceiveNext();
                players[i].lastSafeBallPosition = (Vector3)stream.ReceiveNext();
                players[i].timePerShots = (float)stream.ReceiveNext();
                players[i].gamesWon = (int)stream.ReceiveNext();
            }
            // A soft change, so an unchanged current player triggers nothing.
            ChangeTurn((string)stream.ReceiveNext(), false);
            shouldCountTimer = (bool)stream.ReceiveNext();
            currentMatchNumber = (int)stream.ReceiveNext();
            if (secondPlayerArrived)
            {
                StartCoroutine(EnableMatch());
            }
            // The first received pass loads the level the master chose.
            if (!wasSerialized)
            {
                wasSerialized = true;
                LevelsManager.Instance.LoadNewlevel(MatchInfo.LastLevelLocation, MatchInfo.LastLevelNumber);
            }
        }
    }

    /// <summary>
    /// Removes the handlers added in OnEnable so a disabled manager no longer reacts to room joins
    /// or tournament expiry.
    /// </summary>
    private void OnDisable()
    {
        base.OnDisable();
        OneVsOneConnectionManager.onPhotonJoinedRoom -= JoinedRoom;
        TournamentConnectionManager.onPhotonJoinedRoom -= JoinedRoom;
        TournamentMatchTimer.onTimeIsOver -= TournamentTimeIsOver;
    }
}
