using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a room notice (joins, leaves, kicks) in a chat: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIChatNotificationCellViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
