using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for an avatar: its border image. Keys match field names; missing keys keep the defaults.
    /// </summary>
    public class UIAvatarConfig
    {
        public UIImageConfig borderImageConfig = new UIImageConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("borderImageConfig"))
                {
                    borderImageConfig.LoadConfigration(jsonClass["borderImageConfig"].AsObject);
                }
            }
        }
    }
}
