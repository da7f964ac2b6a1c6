using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a settings input: background, status icon and message. Keys match field names; missing keys keep the defaults.
    /// </summary>
    public class UIUpdateSettingsInputConfig
    {
        public UIImageConfig backgroundConfig = new UIImageConfig();
        public UIImageConfig iconConfig = new UIImageConfig();
        public UITextConfig messageConfig = new UITextConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("iconConfig"))
                {
                    iconConfig.LoadConfigration(jsonClass["iconConfig"].AsObject);
                }

                if (jsonClass.HasKey("messageConfig"))
                {
                    messageConfig.LoadConfigration(jsonClass["messageConfig"].AsObject);
                }
            }
        }
    }
}
