using UnityEngine;

/// <summary>
/// Aiming settings for one bot shot; only stored here.
/// </summary>
public class AI_AimData : MonoBehaviour {

    /// <summary>
    /// The amount of aiming error. Starts negative and then lerps to positive
    /// </summary>
    public float AimOffset = 0f;

    /// <summary>
    /// Lag from start of shot to the time the ball is actually launched
    /// </summary>
    public float AimDelay = 0f;

    /// <summary>
    /// The speed that the offset lerps to the next aiming target
    /// </summary>
    public float AimSpeed = 1f;

    /// <summary>
    /// Determines the aiming movement profile, so some aiming will be speedy while other aims will be slow at first then speed up
    /// </summary>
    public EaserEase EaseType = EaserEase.OutCubic;

}
