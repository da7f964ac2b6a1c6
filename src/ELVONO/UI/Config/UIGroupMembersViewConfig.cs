/*
 * Holds the group members list settings: a title, an add button and a template cell configuration.
 * LoadConfigration reads the titleLabel, addButton and template keys from a JSON object. It skips
 * any key that is missing and does nothing for null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UIGroupMembersViewConfig
    {
        public UITextConfig titleLabel;
        public UIButtonConfig addButton;
        /// <summary>
        /// Read from the JSON key named template; as everywhere in this type, the key names match
        /// the field names exactly.
        /// </summary>
        public UIGroupMemberCellViewConfig template;

        public UIGroupMembersViewConfig()
        {
            titleLabel = new UITextConfig();
            addButton = new UIButtonConfig();
            template = new UIGroupMemberCellViewConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("addButton"))
                {
                    addButton.LoadConfigration(jsonClass["addButton"].AsObject);
                }

                if (jsonClass.HasKey("template"))
                {
                    template.LoadConfigration(jsonClass["template"].AsObject);
                }
            }
        }
    }
}
