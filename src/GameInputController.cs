using UnityEngine;

/// <summary>
/// Base of the in-match input: it works while the match takes input and the player may hit a ball
/// that is at rest.
/// </summary>
public class GameInputController : MonoBehaviour
{
    public static bool IsEnabled { get; set; }

    protected bool canWork
    {
        get { return IsEnabled && MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit && !BallsManager.MyBall.isShot; }
    }
}
