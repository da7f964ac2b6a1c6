using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// The match's rules; MultiplayerMatchManager derives from it. In single player the one player
/// always has the turn, and the scene's controller on this manager's GameObject finishes the hole.
/// </summary>
public class MatchManager : Photon.MonoBehaviour
{
    public static MatchManager Instance { get; set; }
    public static bool MatchIsPlayed { get; set; }
    public static bool BallCanBeHit { get; set; }
    public static Action onTurnChanged;

    /// <summary>
    /// In a match against another player the turn is the player's whose id the match manager holds.
    /// </summary>
    public static bool ItIsMyTurn
    {
        get { return !(Instance is MultiplayerMatchManager) || MultiplayerMatchManager.CurrentPlayerID == Instance.MyPlayer?.playerServerId; }
    }

    public virtual PlayerInMatch MyPlayer
    {
        get { return null; }
    }

    public virtual PlayerInMatch OtherPlayer
    {
        get { return null; }
    }

    protected MatchWinningLogic matchWinningLogic;

    /// <summary>
    /// Games of the match played so far.
    /// </summary>
    protected int currentMatchNumber;

    protected bool GamesMustBeOver
    {
        get { return currentMatchNumber >= MatchInfo.MaxNumberOfMatches; }
    }

    protected virtual void Awake()
    {
        Instance = this;
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Tells the analytics which booster the player brought to the match.
    /// </summary>
    protected void SendBoosterUsage()
    {
        Analytics.CustomEvent("MatchBooster", new Dictionary<string, object>
        {
            { "booster", BoostersInfo.LastSelectedBooster.ToString() }
        });
    }

    /// <summary>
    /// The opponent's Facebook id (FacebookController.InformOppToLoadAvatar): his picture is loaded.
    /// </summary>
    [PunRPC]
    private void LoadOppAvatar(string facebookId)
    {
        FacebookController.Instance.LoadOppAvatar(facebookId);
    }

    public virtual void BallWasShooted(string playerServerId, Vector3 shotVector, bool isChip)
    {
    }

    public virtual void BallStoppedMoving(string ownerServerId)
    {
    }

    /// <summary>
    /// gameOver is GameController's finish (a map hole); GameOver is the challenges' finish.
    /// </summary>
    public virtual void BallFellInHole(string ownerServerId)
    {
        SendMessage("gameOver", SendMessageOptions.DontRequireReceiver);
        SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A ball that leaves the course goes back to its last safe point.
    /// </summary>
    public virtual void BallFellOut(string ownerServerId)
    {
        BallBehaviour ball = BallsManager.GetBall(ownerServerId);
        ball.RepositionToLastSafePoint();
        ball.StopBall();
    }

    public virtual void MatchEnded(bool itIsDraw, string winnerId, MatchWinningLogic.WinReason winReason)
    {
    }

    public virtual void ExitGame()
    {
    }

    public virtual void StartNextGame()
    {
    }
}
