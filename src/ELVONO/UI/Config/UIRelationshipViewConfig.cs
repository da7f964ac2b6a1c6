using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a relationship list: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIRelationshipViewConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
