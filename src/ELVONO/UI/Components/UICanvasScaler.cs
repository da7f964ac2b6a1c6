/*
 * Polls the screen orientation every frame and raises OnDeviceOrientationChanged once per change,
 * with the value already mapped to a DeviceOrientation. The starting value is captured in Awake,
 * so no event fires for the orientation the app starts in.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The chat window's screen: its size and the device's orientation, told to the screens when it turns.
    /// </summary>
    public class UICanvasScaler : MonoBehaviour
    {
        [System.Serializable]
        public class OrientationEvent : UnityEvent<DeviceOrientation> { }

        public OrientationEvent OnDeviceOrientationChanged = new OrientationEvent();

        private DeviceOrientation _orientation;

        public DeviceOrientation Orientation
        {
            // Computed from Screen.orientation on each read rather than taken from the cached
            // field.
            get { return ToDeviceOrientation(Screen.orientation); }
        }

        public Vector2 CurrentResolution
        {
            get { return new Vector2(Screen.width, Screen.height); }
        }

        void Awake()
        {
            _orientation = Orientation;
        }

        void Update()
        {
            if (Orientation != _orientation)
            {
                _orientation = Orientation;
                OnDeviceOrientationChanged.Invoke(_orientation);
            }
        }

        static DeviceOrientation ToDeviceOrientation(ScreenOrientation orientation)
        {
            switch (orientation)
            {
                case ScreenOrientation.Portrait: return DeviceOrientation.Portrait;
                case ScreenOrientation.PortraitUpsideDown: return DeviceOrientation.PortraitUpsideDown;
                case ScreenOrientation.LandscapeRight: return DeviceOrientation.LandscapeRight;
                // LandscapeLeft and every other value, AutoRotation included, map to
                // LandscapeLeft.
                default: return DeviceOrientation.LandscapeLeft;
            }
        }
    }
}
