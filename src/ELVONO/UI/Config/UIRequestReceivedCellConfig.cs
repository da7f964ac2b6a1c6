using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a received request row: the screens style it with no value of its own yet, so no key is read.
    /// </summary>
    public class UIRequestReceivedCellConfig
    {
        public void LoadConfigration(JSONClass jsonClass)
        {
        }
    }
}
