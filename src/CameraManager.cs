using UnityEngine;

/// <summary>
/// Holds the aim: lookDirection starts along this object's forward and turns by
/// CameraRotationInput.RotationValue, rotationSpeed degrees for a value of 1 over a second.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;

    [SerializeField]
    private float rotationSpeed = 180f;

    private Vector3 startDirection;

    public Vector3 lookDirection { get; private set; }

    void Awake()
    {
        Instance = this;
        startDirection = transform.forward;
        ResetCamera();
    }

    void LateUpdate()
    {
        float turn = CameraRotationInput.RotationValue * rotationSpeed * Time.deltaTime;
        lookDirection = Quaternion.Euler(0f, turn, 0f) * lookDirection;
        transform.rotation = Quaternion.LookRotation(lookDirection);
    }

    /// <summary>
    /// The player whose turn it is takes the aim. Each player turns his own camera here; the shot,
    /// aim included, reaches the other side whole.
    /// </summary>
    public void RequestOwnership()
    {
    }

    public void ResetCamera()
    {
        lookDirection = startDirection;
        transform.rotation = Quaternion.LookRotation(lookDirection);
    }
}
