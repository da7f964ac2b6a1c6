/*
 * Exposes the scene's two balls as statics from Awake and maps between balls and owner ids, so
 * other classes can find a ball without a reference to this object.
 */
using UnityEngine;

public class BallsManager : MonoBehaviour
{
    public static BallsManager Instance;

    public static BallBehaviour MyBall { get; private set; }
    public static BallBehaviour OtherBall { get; private set; }

    [SerializeField]
    private BallBehaviour myBall;
    [SerializeField]
    private BallBehaviour otherBall;

    void Awake()
    {
        Instance = this;
        MyBall = myBall;
        OtherBall = otherBall;
    }

    /// <summary>
    /// The opponent's ball, waiting on the tee, becomes his.
    /// </summary>
    public void CreateEnemyBall(int ballSkinId, int aimPointerId)
    {
        OtherBall.ownerServerId = MatchManager.Instance.OtherPlayer.playerServerId;
    }

    public static BallBehaviour GetBall(string ownerId)
    {
        if (OtherBall != null && GetOwnerId(OtherBall) == ownerId)
            return OtherBall;
        // An id that matches neither ball, or a missing OtherBall, yields the player's ball.
        return MyBall;
    }

    public static string GetOwnerId(BallBehaviour ball)
    {
        // Without a MyPlayer, UserInfo.ID is used.
        return ball == MyBall ? MatchManager.Instance.MyPlayer?.playerServerId ?? UserInfo.ID : ball.ownerServerId;
    }
}
