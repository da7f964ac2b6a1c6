using UnityEngine;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for a text: its colour ("color", "#RRGGBB" or "#RRGGBBAA").
    /// </summary>
    public class UITextConfig
    {
        public Color color = new Color(0.196f, 0.196f, 0.196f);

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null && jsonClass.HasKey("color"))
            {
                color = UIConfig.ParseColor(jsonClass["color"].Value, color);
            }
        }
    }
}
