using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a sent request row: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIRequestSentCellConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
