/*
 * Shows or hides a spinner object and, while shown, turns the target each frame.
 */
namespace ELVONO.UI.Components {
    using UnityEngine;
    using ELVONO.UI.Core;
    public class UISpinner : UIComponent {
        [SerializeField]
        private RectTransform target;

        private bool rotationEnabled;
        [SerializeField] private float rotationSpeed = 5.0f;

        public void ShowSpinner() {
            this.gameObject.SetActive(true);
            rotationEnabled = true;
        }

        public void HideSpinner() {
            this.gameObject.SetActive(false);
            rotationEnabled = false;
        }

        void Update() {
            if (rotationEnabled) {
                // The negative Z angle spins clockwise. Scaling by deltaTime makes rotationSpeed
                // degrees per second, 5 by default, whatever the frame rate.
                target.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime);
            }
        }    
    }    
}
