using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for an avatar in the avatar picker. Keys match field names; missing keys keep the defaults.
    /// </summary>
    public class UIAvatarSelectionCellViewConfig
    {
        public UIAvatarConfig avatarConfig = new UIAvatarConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("avatarConfig"))
                {
                    avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }
            }
        }
    }
}
