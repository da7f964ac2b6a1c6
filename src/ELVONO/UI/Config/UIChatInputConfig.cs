using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for the chat input bar: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIChatInputConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
