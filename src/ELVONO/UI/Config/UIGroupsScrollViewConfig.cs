/*
 * Holds the settings for the scrolling list of groups, a background image and the configuration
 * for group cells, and loads both from matching keys of a JSON object when present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupsScrollViewConfig
    {
        public UIImageConfig background;
        public UIGroupCellViewConfig groupCellViewConfig;

        public UIGroupsScrollViewConfig()
        {
            background = new UIImageConfig();
            groupCellViewConfig = new UIGroupCellViewConfig();
        }

        /// <summary>
        /// Null input or a missing key leaves the constructed defaults in place.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("background"))
                {
                    background.LoadConfigration(jsonClass["background"].AsObject);
                }

                if (jsonClass.HasKey("groupCellViewConfig"))
                {
                    groupCellViewConfig.LoadConfigration(jsonClass["groupCellViewConfig"].AsObject);
                }
            }
        }
    }
}
