using System;
using UnityEngine;

/// <summary>
/// The ball: a shot sets its Rigidbody moving, and once it slows below stopSpeed it comes to rest,
/// which ends the shot.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class BallBehaviour : MonoBehaviour
{
    public static int noOfHits { get; set; }
    public static bool zeroVelocity { get; set; }
    public static Vector3 startingPosition;
    public static event Action<string> onBallStopped;

    [SerializeField]
    private float maxShotSpeed = 15f;
    [SerializeField]
    private float chipLift = 0.6f;
    [SerializeField]
    private float stopSpeed = 0.2f;
    [SerializeField]
    private float speedUpFactor = 2f;

    [HideInInspector]
    public string ownerServerId = string.Empty;
    public bool isShot;

    public Rigidbody cachedRigidbody { get; private set; }
    public Transform cachedTransform { get; private set; }
    public Vector3 LastSafePosition { get; set; }

    // Where the last shot was hit from: the restart booster takes the shot back to it.
    private Vector3 shotPosition;

    void Awake()
    {
        cachedRigidbody = GetComponent<Rigidbody>();
        cachedTransform = transform;
    }

    void Start()
    {
        noOfHits = 0;
        zeroVelocity = false;
        RepositionToStartingPoint();
    }

    /// <summary>
    /// Power runs from 0 to 1 of the strongest shot; a chip also lifts the ball by chipLift of its
    /// speed. The shot leaves from the last safe point, and the match manager hears of it.
    /// </summary>
    public void MakeShot(Vector3 direction, float power, bool isChip, string ownerId = null)
    {
        if (ownerId != null)
            ownerServerId = ownerId;

        Vector3 shot = direction.normalized * (power * maxShotSpeed);
        if (isChip)
            shot += Vector3.up * (shot.magnitude * chipLift);

        MakeShadowShot(shot);
        shotPosition = LastSafePosition;
        noOfHits++;
        MatchManager.Instance.BallWasShooted(BallsManager.GetOwnerId(this), shot, isChip);
    }

    /// <summary>
    /// The other player's shot, replayed: the ball leaves from where it lies with the shot's velocity.
    /// </summary>
    public void MakeShadowShot(Vector3 shotVector)
    {
        LastSafePosition = transform.position;
        cachedRigidbody.velocity = shotVector;
        isShot = true;
        zeroVelocity = false;
    }

    void FixedUpdate()
    {
        if (isShot && cachedRigidbody.velocity.magnitude < stopSpeed)
        {
            StopBall();
            isShot = false;
            zeroVelocity = true;
            if (onBallStopped != null)
                onBallStopped(ownerServerId);
            MatchManager.Instance.BallStoppedMoving(BallsManager.GetOwnerId(this));
        }
    }

    /// <summary>
    /// Takes the ball's motion away; a shot in progress then ends as the ball comes to rest.
    /// </summary>
    public void StopBall()
    {
        cachedRigidbody.velocity = Vector3.zero;
        cachedRigidbody.angularVelocity = Vector3.zero;
    }

    public void RepositionToLastSafePoint()
    {
        transform.position = LastSafePosition;
    }

    public void RepositionToStartingPoint()
    {
        transform.position = startingPosition;
        LastSafePosition = startingPosition;
    }

    public void ResetBallPostiton(Vector3 position)
    {
        transform.position = position;
        LastSafePosition = position;
        StopBall();
    }

    public void ResetBall()
    {
        RepositionToStartingPoint();
        StopBall();
    }

    /// <summary>
    /// The ball stays in the cup.
    /// </summary>
    public void BallFellInHole()
    {
        StopBall();
    }

    // The opponent's boosters, as his ball took them.

    public void RestartBallByBooster(Vector3 position)
    {
        ResetBallPostiton(position);
    }

    public void SpeedUpBallByBooster(Vector3 position, Vector3 newVelocity, float activationTime)
    {
        transform.position = position;
        cachedRigidbody.velocity = newVelocity;
    }

    public void StopBallByBooster(Vector3 position, float activationTime)
    {
        transform.position = position;
        StopBall();
    }

    // The player's boosters: each is charged, and in a match the opponent's copy of the ball follows.

    /// <summary>
    /// Restart takes the last shot back: the ball returns to where it was hit from.
    /// </summary>
    public void ActiveRestartBooster()
    {
        ResetBallPostiton(shotPosition);
        noOfHits--;
        BoosterWasUsed(BoostersInfo.BoosterType.restart);
        if (!MatchInfo.ItIsSingleplayer)
        {
            MultiplayerMatchManager.InstanceMultiplayer.RestartBallByBooster(true, shotPosition, (float)PhotonNetwork.time);
            MultiplayerMatchManager.InstanceMultiplayer.UpdateStatsForRestartBooster();
        }
    }

    public void ActivateSpeedUpBooster()
    {
        cachedRigidbody.velocity *= speedUpFactor;
        BoosterWasUsed(BoostersInfo.BoosterType.speedBoost);
        if (!MatchInfo.ItIsSingleplayer)
            MultiplayerMatchManager.InstanceMultiplayer.SpeedUpBallByBooster(true, transform.position, cachedRigidbody.velocity, (float)PhotonNetwork.time);
    }

    public void ActivateStopBallBooster()
    {
        StopBall();
        BoosterWasUsed(BoostersInfo.BoosterType.stopBall);
        if (!MatchInfo.ItIsSingleplayer)
            MultiplayerMatchManager.InstanceMultiplayer.StopBallByBooster(true, transform.position, (float)PhotonNetwork.time);
    }

    private void BoosterWasUsed(BoostersInfo.BoosterType booster)
    {
        if (MatchInfo.ItIsSingleplayer)
            InGameBoostersPanel.Instance.BoosterWasUsed(booster);
        else
            MultiPlayerBoostersPanel.Instance.BoosterWasUsed(booster);
    }
}
