/*
 * Gathers the settings for the chat area: a background image, the input bar and one entry for each
 * kind of chat cell. The constructor creates every part with defaults. LoadConfigration then walks
 * a JSON object key by key, passing each present sub-object to the matching part's own loader.
 * Absent keys leave that part as constructed, so a partial JSON only overrides what it names.
 */
using UnityEngine;
using UnityEngine.Events;
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UIChatViewConfig
    {
        public UIImageConfig backgroundConfig;

        public UIChatInputConfig chatInputConfig;
        public UILeftChatCellViewConfig leftChatCellViewConfig;
        public UILeftRepeatChatCellViewConfig leftRepeatChatCellViewConfig;
        public UIRightChatCellViewConfig rightChatCellViewConfig;
        public UIRightRepeatChatCellViewConfig rightRepeatChatCellViewConfig;
        public UIChatNotificationCellViewConfig chatNotificationCellViewConfig;

        /// <summary>
        /// Every part is created here, so LoadConfigration can call into each one without null
        /// checks.
        /// </summary>
        public UIChatViewConfig()
        {
            backgroundConfig = new UIImageConfig();
            // Set before any JSON is read, so a configuration without a backgroundConfig key keeps
            // a white background color.
            backgroundConfig.color = Color.white;

            chatInputConfig = new UIChatInputConfig();
            leftChatCellViewConfig = new UILeftChatCellViewConfig();
            leftRepeatChatCellViewConfig = new UILeftRepeatChatCellViewConfig();
            rightChatCellViewConfig = new UIRightChatCellViewConfig();
            rightRepeatChatCellViewConfig = new UIRightRepeatChatCellViewConfig();
            chatNotificationCellViewConfig = new UIChatNotificationCellViewConfig();
        }

        /// <summary>
        /// Does nothing when jsonClass is null. Each key is checked with HasKey before it is read,
        /// so only the seven names below are consulted and any other keys are ignored.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("chatInputConfig"))
                {
                    chatInputConfig.LoadConfigration(jsonClass["chatInputConfig"].AsObject);
                }

                if (jsonClass.HasKey("leftChatCellViewConfig"))
                {
                    leftChatCellViewConfig.LoadConfigration(jsonClass["leftChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("leftRepeatChatCellViewConfig"))
                {
                    leftRepeatChatCellViewConfig.LoadConfigration(jsonClass["leftRepeatChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("rightChatCellViewConfig"))
                {
                    rightChatCellViewConfig.LoadConfigration(jsonClass["rightChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("rightRepeatChatCellViewConfig"))
                {
                    rightRepeatChatCellViewConfig.LoadConfigration(jsonClass["rightRepeatChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("chatNotificationCellViewConfig"))
                {
                    chatNotificationCellViewConfig.LoadConfigration(jsonClass["chatNotificationCellViewConfig"].AsObject);
                }
            }
        }
    }
}
