using System;
using UnityEngine;

/// <summary>
/// The match's rules; MultiplayerMatchManager derives from it. In single player the one player
/// always has the turn, and the scene's controller on this manager's GameObject finishes the hole.
/// </summary>
public class MatchManager : MonoBehaviour
{
    public static MatchManager Instance { get; set; }
    public static bool MatchIsPlayed { get; set; }
    public static bool BallCanBeHit { get; set; }
    public static Action onTurnChanged;

    public static bool ItIsMyTurn
    {
        get { return true; }
    }

    protected virtual void Awake()
    {
        Instance = this;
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
}
