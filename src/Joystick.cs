using UnityEngine;

/// <summary>
/// Touch joystick. Normally it reacts only to touches on its GUITexture, measured from the texture's
/// centre; with touchPad set, it reacts anywhere in the texture's rect, measured from where the finger lands.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
    public bool touchPad;
    public bool normalize;

    Rect touchZone;

    public bool isFingerDown { get { return lastFingerId != -1; } }
    public Vector2 position { get; private set; }

    public Vector2 deadZone = Vector2.zero;

    public int tapCount = -1;

    int lastFingerId = -1;
    float tapTimeWindow;
    Vector2 fingerDownPos;
    float firstDeltaTime;

    GUITexture gui;
    Rect defaultRect;
    Vector2 guiCenter;

    private static string joysticksTag = "joystick";
    private static float tapTimeDelta = 0.3f;

    /// <summary>
    /// Called when the component is added in the editor. Tagging throws if the tag is undefined;
    /// the error is logged, then rethrown.
    /// </summary>
    void Reset()
    {
        try 
        {
            gameObject.tag = joysticksTag;
        }
        catch (System.Exception)
        {
            Debug.LogError("The \"" + joysticksTag + "\" tag has not yet been defined in the Tag Manager.");
            throw;
        }
    }

    void Awake()
    {
        gui = GetComponent<GUITexture>();
        defaultRect = gui.pixelInset;
        defaultRect.x += transform.position.x * Screen.width;
        defaultRect.y += transform.position.y * Screen.height;

       transform.position = new Vector3(0,0,transform.position.z);

        if (touchPad)
        {
            touchZone = defaultRect;            
        }
        else
        {
            touchZone = defaultRect;
            guiCenter = defaultRect.center;
        }
    }

        /// <summary>
    /// Restarts the joystick tracking. Call this (or disable/enable) to prevent scene loads and such not leaving us in a bad state.
    /// </summary>
    public void Enable()
    {
        enabled = true;
    }

    /// <summary>
    /// Stops the joystick tracking. Call this (or disable/enable) to prevent scene loads and such not leaving us in a bad state.
    /// </summary>
    public void Disable()
    {
        enabled = false;
    }

    public void Restart()
    {
        gui.pixelInset = defaultRect;
        lastFingerId = -1;
        position = Vector2.zero;
        fingerDownPos = Vector2.zero;
    }

    void Update()
    {
        int count = Input.touchCount;
        // Taps count up only while this 0.3 s window is open; once it runs out, tapCount drops
        // back to 0.
        if (tapTimeWindow > 0)
        {
            tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            tapCount = 0;
        }

        if (count == 0)
        {
            // With no touches at all the state resets, so a missed end phase cannot leave a finger
            // latched.
            Restart();
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                bool shouldLatchFinger = false;
                if (touchPad && touchZone.Contains(touch.position))
                {
                    shouldLatchFinger = true;
                }
                else if (gui.HitTest(touch.position))
                {
                    shouldLatchFinger = true;
                }

                if (shouldLatchFinger)
                {
                    // A different finger landing on the zone takes over tracking. Each takeover
                    // counts as a tap.
                    if (lastFingerId == -1 || lastFingerId != touch.fingerId)
                    {
                        if (touchPad)
                        {
                            lastFingerId = touch.fingerId;
                            fingerDownPos = touch.position;
                        }
                        else
                        {
                            fingerDownPos = guiCenter;
                        }

                        lastFingerId = touch.fingerId;

                        if (tapTimeWindow > 0)
                        {
                            tapCount++;
                        }
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }
                    }
                }

                if (lastFingerId == touch.fingerId)
                {
                    // The platform's own tap count wins when it is higher.
                    if (touch.tapCount > tapCount)
                    {
                        tapCount = touch.tapCount;
                    }

                    // Offset from the down point (the texture's centre without touchPad), scaled by a
                    // fifth of the zone size and clamped to [-1, 1]. Example: zone 1000 px wide, finger
                    // 100 px right gives 100 / 200 = 0.5.
                    position = new Vector2(Mathf.Clamp((touch.position.x - fingerDownPos.x) / (touchZone.width / 5), -1.0f, 1.0f)
                                         , Mathf.Clamp((touch.position.y - fingerDownPos.y) / (touchZone.height / 5), -1.0f, 1.0f));

                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        Restart();
                    }
                }
            }
        }

        //compensate for deadZone
        float absX = Mathf.Abs(position.x);
        float absY = Mathf.Abs(position.y);
        // Inside the dead zone the axis is zero. With normalize, the rest is stretched back to
        // 0..1; deadZone.x 0.2 and x 0.6 give (0.6 - 0.2) / 0.8 = 0.5.
        if (absX < deadZone.x) 
        {
            position = new Vector2(0f, position.y);
        }
        else if (normalize)        
        {
            position = new Vector2(Mathf.Sign(position.x) * (absX - deadZone.x) / (1.0f - deadZone.x), position.y);
        }

        if (absY < deadZone.y) 
        {
            position = new Vector2(position.x, 0f);
        }
        else if (normalize)        
        {
            position = new Vector2(position.x, Mathf.Sign(position.y) * (absY - deadZone.y) / (1.0f - deadZone.y));
        }
    }
}
