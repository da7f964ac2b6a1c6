using UnityEngine;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    /// <summary>
    /// Style for an image: its tint ("color", "#RRGGBB" or "#RRGGBBAA") and sprite name ("source"; empty keeps the sprite).
    /// </summary>
    public class UIImageConfig
    {
        public Color color = Color.white;
        public string source = string.Empty;

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("color"))
                {
                    color = UIConfig.ParseColor(jsonClass["color"].Value, color);
                }

                if (jsonClass.HasKey("source"))
                {
                    source = jsonClass["source"].Value;
                }
            }
        }
    }
}
