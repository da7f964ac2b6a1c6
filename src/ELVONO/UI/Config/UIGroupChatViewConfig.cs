/*
 * Describes the group chat screen: its background, title, back and settings buttons, and a nested
 * chat view configuration. Everything is created in the constructor, and LoadConfigration copies
 * in the JSON sub-objects whose keys are present, one part at a time. The nested chatView does its
 * own key-by-key loading in turn, so the JSON for this screen is a tree that mirrors these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupChatViewConfig
    {
        public UIImageConfig backgroundConfig;

        public UITextConfig titleLabel;

        public UIButtonConfig backButton;
        public UIButtonConfig settingsButton;

        public UIChatViewConfig chatView;

        public UIGroupChatViewConfig()
        {
            backgroundConfig = new UIImageConfig();

            titleLabel = new UITextConfig();

            backButton = new UIButtonConfig();
            settingsButton = new UIButtonConfig();

            chatView = new UIChatViewConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("settingsButton"))
                {
                    settingsButton.LoadConfigration(jsonClass["settingsButton"].AsObject);
                }

                if (jsonClass.HasKey("chatView"))
                {
                    // Hands the whole chatView object on to UIChatViewConfig, which reads its own
                    // keys, such as chatInputConfig, from it.
                    chatView.LoadConfigration(jsonClass["chatView"].AsObject);
                }
            }
        }
    }
}
