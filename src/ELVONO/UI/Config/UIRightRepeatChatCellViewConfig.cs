using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for the player's own message that follows one of his: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIRightRepeatChatCellViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
