/*
 * Configures the screen for setting a group password: background, title, back and done buttons,
 * and an embedded password section. The constructor creates every part. LoadConfigration fills in
 * the parts whose keys the JSON contains and leaves the others at their constructed defaults. The
 * passwordView part is the same type the create-group screen uses, so both share its JSON layout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupPasswordViewConfig
    {
        public UIImageConfig backgroundImage;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig doneButton;
        public UIPasswordViewConfig passwordView;

        public UIGroupPasswordViewConfig()
        {
            backgroundImage = new UIImageConfig();
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            doneButton = new UIButtonConfig();
            passwordView = new UIPasswordViewConfig();
        }

        /// <summary>
        /// A null argument leaves all five parts unchanged.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("doneButton"))
                {
                    doneButton.LoadConfigration(jsonClass["doneButton"].AsObject);
                }

                if (jsonClass.HasKey("passwordView"))
                {
                    // Nested loading: UIPasswordViewConfig reads its own header, icon and input
                    // keys from this object.
                    passwordView.LoadConfigration(jsonClass["passwordView"].AsObject);
                }
            }
        }
    }
}
