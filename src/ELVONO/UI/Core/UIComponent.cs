using UnityEngine;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// Base for UI pieces. It caches the RectTransform and decides which components apply config.
    /// </summary>
    public class UIComponent : MonoBehaviour
    {
        private RectTransform rectTransform;

        public RectTransform rect
        {
            get
            {
                if (rectTransform == null)
                {
                    // Looked up once and then reused.
                    rectTransform = gameObject.GetComponent<RectTransform>();
                }

                return rectTransform;
            }
        }

        protected bool applyConfig = true;

        protected virtual void Awake()
        {
            disableChildConfigurations();
        }

        private void disableChildConfigurations()
        {
            if (!applyConfig)
            {
                return;
            }

            // The recursion clears deeper descendants too. A component that is already cleared
            // returns at the check above, which ends the walk. The lookup includes this component
            // itself, which keeps its own flag.
            UIComponent[] childComponents = gameObject.GetComponentsInChildren<UIComponent>();
            foreach (var childComponent in childComponents)
            {
                if (childComponent == this)
                {
                    continue;
                }

                childComponent.applyConfig = false;
                childComponent.disableChildConfigurations();
            }
        }
    }
}
