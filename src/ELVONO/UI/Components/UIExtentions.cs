/*
 * Extension methods that copy theme config values onto Unity UI pieces, plus a localization
 * helper. The button version styles the button's own Image and the first Text found under it, and
 * skips either one when it is absent.
 */
using UnityEngine.UI;
using ELVONO.UI.Config;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Applies the theme's styles to the UI pieces, and small helpers the rows share.
    /// </summary>
    public static class UIExtentions
    {
        public static void UpdateConfiguration(this Image image, UIImageConfig config)
        {
            // An empty source keeps the current sprite, but the color is always applied.
            if (!string.IsNullOrEmpty(config.source))
            {
                image.sprite = Utils.LoadSprite(config.source);
            }
            image.color = config.color;
        }

        public static void UpdateConfiguration(this Text text, UITextConfig config)
        {
            text.color = config.color;
        }

        public static void UpdateConfiguration(this Button button, UIButtonConfig config)
        {
            Image image = button.GetComponent<Image>();
            if (image != null)
            {
                image.UpdateConfiguration(config.imageConfig);
            }

            // GetComponentInChildren also checks the button's own object, and by default finds
            // only an active Text, returning the first one.
            Text title = button.GetComponentInChildren<Text>();
            if (title != null)
            {
                title.UpdateConfiguration(config.titleConfig);
            }
        }

        /// <summary>
        /// Shows and enables the button, or hides and disables it.
        /// </summary>
        public static void IsActiveAndEnabled(this Button button, bool value)
        {
            button.gameObject.SetActive(value);
            button.interactable = value;
        }

        public static void SetLocalizedText(this Text text, string key)
        {
            text.text = Registry.localization.GetText(key);
        }
    }
}
