/*
 * Configures the create-group screen: background and header images, the title, the back, create,
 * change-avatar and add-user buttons, the avatar, the name input, a password section and a member
 * cell. The constructor creates all eleven parts so none is null. LoadConfigration copies settings
 * into each part whose key appears in the JSON, in declaration order. Each lookup is by key, so
 * the order of keys in the JSON does not matter, and a key can be left out to keep that part's
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupCreateViewConfig
    {
        public UIImageConfig backgroundImage;
        public UIImageConfig headerBackgroundImage;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig createButton;
        public UIAvatarConfig avatar;
        public UIButtonConfig changeAvatarButton;
        /// <summary>
        /// Uses the same input configuration type as the two password fields inside
        /// UIPasswordViewConfig.
        /// </summary>
        public UIUpdateSettingsInputConfig nameSettingsInput;
        /// <summary>
        /// The same password section type as the group password screen, so both screens read the
        /// same set of keys under passwordView.
        /// </summary>
        public UIPasswordViewConfig passwordView;
        public UIButtonConfig addUserButton;
        /// <summary>
        /// A single cell configuration rather than a list, so the JSON holds one memberCell object.
        /// </summary>
        public UIGroupCreateMemberCellViewConfig memberCell;

        public UIGroupCreateViewConfig()
        {
            backgroundImage = new UIImageConfig();
            headerBackgroundImage = new UIImageConfig();
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            createButton = new UIButtonConfig();
            avatar = new UIAvatarConfig();
            changeAvatarButton = new UIButtonConfig();
            nameSettingsInput = new UIUpdateSettingsInputConfig();
            passwordView = new UIPasswordViewConfig();
            addUserButton = new UIButtonConfig();
            memberCell = new UIGroupCreateMemberCellViewConfig();
        }

        /// <summary>
        /// Ignores a null jsonClass entirely. For each present key, the value is read with AsObject
        /// and passed to the matching part.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("headerBackgroundImage"))
                {
                    headerBackgroundImage.LoadConfigration(jsonClass["headerBackgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("createButton"))
                {
                    createButton.LoadConfigration(jsonClass["createButton"].AsObject);
                }

                if (jsonClass.HasKey("avatar"))
                {
                    avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }

                if (jsonClass.HasKey("changeAvatarButton"))
                {
                    changeAvatarButton.LoadConfigration(jsonClass["changeAvatarButton"].AsObject);
                }

                if (jsonClass.HasKey("nameSettingsInput"))
                {
                    nameSettingsInput.LoadConfigration(jsonClass["nameSettingsInput"].AsObject);
                }

                if (jsonClass.HasKey("passwordView"))
                {
                    passwordView.LoadConfigration(jsonClass["passwordView"].AsObject);
                }

                if (jsonClass.HasKey("addUserButton"))
                {
                    addUserButton.LoadConfigration(jsonClass["addUserButton"].AsObject);
                }

                if (jsonClass.HasKey("memberCell"))
                {
                    memberCell.LoadConfigration(jsonClass["memberCell"].AsObject);
                }
            }
        }
    }
}
