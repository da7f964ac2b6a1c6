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

    [HideInInspector]
    public string ownerServerId = string.Empty;
    public bool isShot;

    public Rigidbody cachedRigidbody { get; private set; }
    public Vector3 LastSafePosition { get; set; }

    void Awake()
    {
        cachedRigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
        noOfHits = 0;
        zeroVelocity = false;
        RepositionToStartingPoint();
    }

    /// <summary>
    /// Power runs from 0 to 1 of the strongest shot; a chip also lifts the ball by chipLift of its
    /// speed. The shot leaves from the last safe point.
    /// </summary>
    public void MakeShot(Vector3 direction, float power, bool isChip, string ownerId = null)
    {
        if (ownerId != null)
            ownerServerId = ownerId;

        Vector3 shot = direction.normalized * (power * maxShotSpeed);
        if (isChip)
            shot += Vector3.up * (shot.magnitude * chipLift);

        LastSafePosition = transform.position;
        cachedRigidbody.velocity = shot;
        isShot = true;
        zeroVelocity = false;
        noOfHits++;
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

    // Boosters (InGameBoosterButton); each is charged as HitButton charges the chip shot.

    [SerializeField]
    private float speedUpFactor = 2f;

    /// <summary>
    /// Takes the last shot back: the ball returns to where it was hit from and the shot no longer counts.
    /// </summary>
    public void ActiveRestartBooster()
    {
        RepositionToLastSafePoint();
        StopBall();
        noOfHits--;
        BoosterWasUsed(BoostersInfo.BoosterType.restart);
    }

    public void ActivateSpeedUpBooster()
    {
        cachedRigidbody.velocity *= speedUpFactor;
        BoosterWasUsed(BoostersInfo.BoosterType.speedBoost);
    }

    /// <summary>
    /// The rolling ball stops where it is, which ends the shot.
    /// </summary>
    public void ActivateStopBallBooster()
    {
        StopBall();
        BoosterWasUsed(BoostersInfo.BoosterType.stopBall);
    }

    void BoosterWasUsed(BoostersInfo.BoosterType booster)
    {
        if (MatchInfo.ItIsSingleplayer)
            InGameBoostersPanel.Instance.BoosterWasUsed(booster);
        else
            MultiPlayerBoostersPanel.Instance.BoosterWasUsed(booster);
    }
}
