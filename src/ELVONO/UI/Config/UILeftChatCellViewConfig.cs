using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for another user's message: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UILeftChatCellViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
