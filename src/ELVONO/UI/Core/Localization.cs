using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// The chat screens' texts by key, from a Resources text file of "key, tab, text" lines; an unknown key shows as itself.
    /// </summary>
    public class Localization
    {
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public Localization(string resourcePath)
        {
            TextAsset file = Resources.Load<TextAsset>(resourcePath);
            if (file == null)
            {
                return;
            }

            foreach (string line in file.text.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }

        public string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
