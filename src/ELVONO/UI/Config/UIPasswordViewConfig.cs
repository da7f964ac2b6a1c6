/*
 * Describes a password entry section: a header with background and label, an icon, and two inputs
 * for the password and its confirmation. The constructor creates all five parts. LoadConfigration
 * then applies each JSON sub-object whose key is present to the part of the same name. The group
 * create and group password screen configurations embed this type and pass it their passwordView
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIPasswordViewConfig
    {
        public UIImageConfig headerBackgroundImage;
        public UITextConfig headerLabel;
        public UIImageConfig iconImage;
        /// <summary>
        /// The two inputs are separate objects of the same type, so passwordInput and
        /// passwordConfirmInput can each be styled on their own.
        /// </summary>
        public UIUpdateSettingsInputConfig passwordInput;
        public UIUpdateSettingsInputConfig passwordConfirmInput;

        public UIPasswordViewConfig()
        {
            headerBackgroundImage = new UIImageConfig();
            headerLabel = new UITextConfig();
            iconImage = new UIImageConfig();
            passwordInput = new UIUpdateSettingsInputConfig();
            passwordConfirmInput = new UIUpdateSettingsInputConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("headerBackgroundImage"))
                {
                    headerBackgroundImage.LoadConfigration(jsonClass["headerBackgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("headerLabel"))
                {
                    headerLabel.LoadConfigration(jsonClass["headerLabel"].AsObject);
                }

                if (jsonClass.HasKey("iconImage"))
                {
                    iconImage.LoadConfigration(jsonClass["iconImage"].AsObject);
                }

                if (jsonClass.HasKey("passwordInput"))
                {
                    passwordInput.LoadConfigration(jsonClass["passwordInput"].AsObject);
                }

                if (jsonClass.HasKey("passwordConfirmInput"))
                {
                    passwordConfirmInput.LoadConfigration(jsonClass["passwordConfirmInput"].AsObject);
                }
            }
        }
    }
}
