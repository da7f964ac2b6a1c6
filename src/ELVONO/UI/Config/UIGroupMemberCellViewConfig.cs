using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a member row of a group: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIGroupMemberCellViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
