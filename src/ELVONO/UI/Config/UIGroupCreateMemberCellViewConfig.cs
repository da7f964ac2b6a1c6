using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a member row of the group creation: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIGroupCreateMemberCellViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
