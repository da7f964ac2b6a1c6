// Stand-in for Unity's PlayerPrefs: kept in a file (a key and its value a line) whose path is the setting GAME_PREFS (default PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;
        /// <summary>The file the prefs live in; a test points it elsewhere and starts from empty.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        static void Set(string key, string value) { Values[key] = value; dirty = true; }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");
        /// <summary>
        /// Every value is kept as text and parsed on read, so GetInt can also read a key written by
        /// SetString or SetFloat; Unity keeps each key's type and returns defaultValue for a key
        /// stored as another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void Save() { dirty = true; Flush(); }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        internal static void Reset()
        {
            values = null; // read again from the file
            dirty = false;
        }
    }
}
