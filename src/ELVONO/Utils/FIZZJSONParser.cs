/*
 * Reads typed values from parsed JSON objects: every getter goes through Get, which yields null
 * when the object is null, and the number and bool getters reinterpret GetString's text, so an
 * absent or unreadable value becomes empty text and then 0 or false. The two converters map
 * between JSON arrays and string lists in both directions.
 */
using System.Collections.Generic;
using System.Globalization;
using ELVONO.FIZZJSON;

namespace ELVONO.Utils
{
    /// <summary>
    /// Reads the SDK's JSON. A missing key reads as the type's empty value: "" for strings, 0,
    /// false, an empty array; only GetJSONClass gives null. className names the reader (unused
    /// here, kept for the callers' signature).
    /// </summary>
    public static class FIZZJSONParser
    {
        /// <summary>
        /// Null for null or empty text, or text that is not a JSON object.
        /// </summary>
        public static JSONClass MakeJSONClass(string json)
        {
            return string.IsNullOrEmpty(json) ? null : JSONNode.Parse(json) as JSONClass;
        }

        public static JSONArray MakeJSONArray(string json)
        {
            return string.IsNullOrEmpty(json) ? null : JSONNode.Parse(json) as JSONArray;
        }

        public static string GetString(JSONClass dict, string key, string className)
        {
            JSONNode node = Get(dict, key);
            return node != null ? node.Value : string.Empty;
        }

        public static int GetInt(JSONClass dict, string key, string className)
        {
            // The long is narrowed without a range check, so in the default unchecked context
            // 4294967297 becomes 1.
            return (int)GetLong(dict, key, className);
        }

        public static long GetLong(JSONClass dict, string key, string className)
        {
            long value;
            // The TryParse result is ignored: on failure the out value is 0, so "12.5", "abc" or
            // "" all give 0; a leading sign and surrounding whitespace are accepted.
            long.TryParse(GetString(dict, key, className), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static bool GetBool(JSONClass dict, string key, string className)
        {
            // Only the exact lowercase text counts: "True" or "1" give false.
            return GetString(dict, key, className) == "true";
        }

        public static JSONArray GetJSONArray(JSONClass dict, string key, string className)
        {
            // A new empty array is returned for a null object or a non-array value, so callers can
            // loop over the result without a null check.
            return Get(dict, key) as JSONArray ?? new JSONArray();
        }

        public static JSONClass GetJSONClass(JSONClass dict, string key, string className)
        {
            return Get(dict, key) as JSONClass;
        }

        public static List<string> ConvertJsonArrayToStringArrayList(JSONArray array)
        {
            var list = new List<string>();
            if (array != null)
            {
                foreach (JSONNode node in array)
                {
                    // Null nodes stay as null entries, so the list keeps the array's length and
                    // order.
                    list.Add(node != null ? node.Value : null);
                }
            }
            return list;
        }

        public static JSONArray ConvertStringListToJsonArray(List<string> list)
        {
            var array = new JSONArray();
            if (list != null)
            {
                foreach (string item in list)
                {
                    array.Add(item);
                }
            }
            return array;
        }

        private static JSONNode Get(JSONClass dict, string key)
        {
            return dict != null ? dict[key] : null;
        }
    }
}
