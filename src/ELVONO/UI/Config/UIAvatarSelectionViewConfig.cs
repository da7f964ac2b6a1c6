/*
 * Holds the background and overlay image settings of the avatar selection screen and fills them
 * from a parsed JSON object, handing each matching sub-object to that image's own loader.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIAvatarSelectionViewConfig
    {
        /// <summary>
        /// Initialized inline rather than in a constructor, so both images exist before any
        /// loading.
        /// </summary>
        public UIImageConfig backgroundImageConfig = new UIImageConfig();
        public UIImageConfig overlayImageConfig = new UIImageConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                if (jsonClass.HasKey("overlayImageConfig"))
                {
                    overlayImageConfig.LoadConfigration(jsonClass["overlayImageConfig"].AsObject);
                }
            }
        }
    }
}
