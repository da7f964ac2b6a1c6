using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for the conversations view: its room list. Keys match field names; missing keys keep the defaults.
    /// </summary>
    public class UIMessageViewConfig
    {
        public UIGroupsScrollViewConfig groupsScrollView = new UIGroupsScrollViewConfig();

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("groupsScrollView"))
                {
                    groupsScrollView.LoadConfigration(jsonClass["groupsScrollView"].AsObject);
                }
            }
        }
    }
}
