/*
 * Holds the settings for a user cell: a background, an avatar, a nickname label and a tick image.
 * The constructor creates each part. LoadConfigration applies any of the four matching JSON
 * sub-objects and ignores null input and missing keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UISearchUserCellConfig
    {
        public UIImageConfig backgroundImage;
        public UIAvatarConfig avatar;
        public UITextConfig nickLabel;
        /// <summary>
        /// Configured like any other image; nothing in this type decides when the tick is shown.
        /// </summary>
        public UIImageConfig tickImage;

        public UISearchUserCellConfig()
        {
            backgroundImage = new UIImageConfig();
            avatar = new UIAvatarConfig();
            nickLabel = new UITextConfig();
            tickImage = new UIImageConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("avatar"))
                {
                    avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }

                if (jsonClass.HasKey("nickLabel"))
                {
                    nickLabel.LoadConfigration(jsonClass["nickLabel"].AsObject);
                }

                if (jsonClass.HasKey("tickImage"))
                {
                    tickImage.LoadConfigration(jsonClass["tickImage"].AsObject);
                }
            }
        }
    }
}
