/*
 * Holds the chat screens' default style objects as static fields, each built once on first use and
 * shared by every screen that reads it; ParseColor turns hex text into a Color for the image and
 * text style loaders, which pass their current colour as the fallback so unreadable text leaves it
 * unchanged.
 */
using System.Globalization;
using UnityEngine;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// The chat screens' theme: the style each screen applies when it is not styled by its owner.
    /// </summary>
    public static class UIConfig
    {
        public static UIAvatarConfig avatarConfig = new UIAvatarConfig();
        public static UIMessageViewConfig messageViewConfig = new UIMessageViewConfig();
        public static UIProfileConfig profileConfig = new UIProfileConfig();
        public static UIRelationshipCellConfig relationshipBlockedUserCellConfig = new UIRelationshipCellConfig();
        public static UIRelationshipCellConfig relationshipFriendUserCellConfig = new UIRelationshipCellConfig();
        public static UISearchInputConfig searchInputConfig = new UISearchInputConfig();
        public static UIUpdateSettingsInputConfig updateSettingsInputConfig = new UIUpdateSettingsInputConfig();
        public static UIUserSettingsViewConfig userSettingsViewConfig = new UIUserSettingsViewConfig();

        /// <summary>
        /// A "#RRGGBB" or "#RRGGBBAA" colour; anything else gives the fallback.
        /// </summary>
        public static Color ParseColor(string hex, Color fallback)
        {
            // Strips every leading '#', so "##FF0000" still parses; hex must not be null, since
            // the call is made on it.
            hex = hex.TrimStart('#');
            uint value;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return fallback;
            }

            if (hex.Length == 6)
            {
                // Six digits get a full alpha byte: "#FF8000" gives 0xFF8000, then 0xFF8000FF, so
                // red 1, green 128/255, blue 0, alpha 1.
                value = (value << 8) | 0xFF;
            }

            return new Color((value >> 24) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }
    }
}
