using UnityEngine;

/// <summary>
/// The player's drag turns the aim: RotationValue is the screen widths a second the finger moves
/// across. The golf bot sets it directly, after this Update, on each frame it turns the aim; a frame that neither
/// turns leaves the aim where it is.
/// </summary>
public class CameraRotationInput : MonoBehaviour
{
    public static float RotationValue;

    void Update()
    {
        RotationValue = 0f;
        if (!GameInputController.IsEnabled || Input.touchCount == 0)
            return;

        Touch touch = Input.GetTouch(0);
        RotationValue = touch.phase == TouchPhase.Moved ? touch.deltaPosition.x / Screen.width / Time.deltaTime : 0f;
    }
}
