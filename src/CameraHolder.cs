/*
 * Each late frame places the camera distance behind the player's ball along the shared aim, height
 * above it, facing the aim.
 */
using UnityEngine;

/// <summary>
/// The camera behind the player's ball, looking along the aim.
/// </summary>
public class CameraHolder : MonoBehaviour
{
    [SerializeField]
    private float distance = 4f;
    [SerializeField]
    private float height = 2f;

    void LateUpdate()
    {
        Follow();
    }

    public void ResetCamera()
    {
        CameraManager.Instance.ResetCamera();
        // Follows at once so the reset aim shows this frame.
        Follow();
    }

    void Follow()
    {
        Vector3 look = CameraManager.Instance.lookDirection;
        transform.position = BallsManager.MyBall.transform.position - look * distance + Vector3.up * height;
        transform.rotation = Quaternion.LookRotation(look);
    }
}
