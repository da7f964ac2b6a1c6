using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for the search input. Keys match field names; missing keys keep the defaults.
    /// </summary>
    public class UISearchInputConfig
    {
        public UIImageConfig backgroundImageConfig = new UIImageConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }
            }
        }
    }
}
