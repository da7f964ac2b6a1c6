using UnityEngine;

/// <summary>
/// The sky camera: it looks straight down on the player's ball, the aim pointing up the view.
/// </summary>
public class birdsEyeCamera : MonoBehaviour
{
    public static birdsEyeCamera Instance;

    [SerializeField]
    private float height = 25f;

    void Awake()
    {
        Instance = this;
    }

    public void locateBall()
    {
        transform.position = BallsManager.MyBall.transform.position + Vector3.up * height;
        transform.rotation = Quaternion.LookRotation(Vector3.down, CameraManager.Instance.lookDirection);
    }
}
