/*
 * Holds the look of a user profile panel: background, close button, avatar, nickname and mood
 * texts, and friend, chat and block buttons. Field initializers create every part, so the object
 * can be used with defaults before or without any loading. LoadConfigration reads eight keys, each
 * named exactly as its field, and passes each present object to that part's own loader.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIProfileConfig
    {
        public UIImageConfig backgroundImageConfig = new UIImageConfig();
        public UIButtonConfig closeButtonConfig = new UIButtonConfig();
        public UIAvatarConfig avatarConfig = new UIAvatarConfig();
        public UITextConfig nickConfig = new UITextConfig();
        public UITextConfig moodConfig = new UITextConfig();
        public UIButtonConfig friendButtonConfig = new UIButtonConfig();
        public UIButtonConfig chatButtonConfig = new UIButtonConfig();
        public UIButtonConfig blockButtonConfig = new UIButtonConfig();

        /// <summary>
        /// Returns without change when jsonClass is null. Missing keys are skipped one by one. For
        /// example, a JSON holding only nickConfig and moodConfig restyles those two texts and
        /// leaves the other six parts as they were.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                if (jsonClass.HasKey("closeButtonConfig"))
                {
                    closeButtonConfig.LoadConfigration(jsonClass["closeButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("avatarConfig"))
                {
                    avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }

                if (jsonClass.HasKey("nickConfig"))
                {
                    nickConfig.LoadConfigration(jsonClass["nickConfig"].AsObject);
                }

                if (jsonClass.HasKey("moodConfig"))
                {
                    moodConfig.LoadConfigration(jsonClass["moodConfig"].AsObject);
                }

                if (jsonClass.HasKey("friendButtonConfig"))
                {
                    friendButtonConfig.LoadConfigration(jsonClass["friendButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("chatButtonConfig"))
                {
                    chatButtonConfig.LoadConfigration(jsonClass["chatButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("blockButtonConfig"))
                {
                    blockButtonConfig.LoadConfigration(jsonClass["blockButtonConfig"].AsObject);
                }
            }
        }
    }
}
