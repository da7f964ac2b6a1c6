using UnityEngine;

public class BallsManager : MonoBehaviour
{
    public static BallsManager Instance;

    public static BallBehaviour MyBall { get; private set; }
    public static BallBehaviour OtherBall { get; private set; }

    [SerializeField]
    private BallBehaviour myBall;

    void Awake()
    {
        Instance = this;
        MyBall = myBall;
    }

    public static BallBehaviour GetBall(string ownerId)
    {
        if (OtherBall != null && GetOwnerId(OtherBall) == ownerId)
            return OtherBall;
        return MyBall;
    }

    public static string GetOwnerId(BallBehaviour ball)
    {
        return ball.ownerServerId;
    }
}
