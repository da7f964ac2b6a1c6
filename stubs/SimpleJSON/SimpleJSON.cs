// Stand-in for SimpleJSON: a parsed JSON tree read by key and index with values as text (AsInt), as the match and shop lists are read; Newtonsoft.Json does the parsing.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    // A node that is not there (a missing key or index) reads as empty, as SimpleJSON's.
    public class JSONNode
    {
        public virtual JSONNode this[int index] => new JSONNode();
        /// <summary>
        /// Unlike SimpleJSON, whose placeholder for a missing key compares equal to null, the plain
        /// empty node given here does not, so a null check on a missing key takes the other branch.
        /// </summary>
        public virtual JSONNode this[string key] => new JSONNode();
        public virtual string Value => "";
        public virtual int Count => 0;
        public int AsInt => int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;

        public static implicit operator string(JSONNode node) => node?.Value;

        public static JSONNode Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                return From(JToken.ReadFrom(reader));
        }

        static JSONNode From(JToken token)
        {
            switch (token)
            {
                case JObject o: return new JSONClass(o.Properties().ToDictionary(p => p.Name, p => From(p.Value)));
                case JArray a: return new JSONArray(a.Select(From).ToList());
                default: return new JSONData(token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None));
            }
        }
    }

    public class JSONClass : JSONNode
    {
        readonly Dictionary<string, JSONNode> members;
        internal JSONClass(Dictionary<string, JSONNode> members) { this.members = members; }
        public override JSONNode this[string key] => members.TryGetValue(key, out var n) ? n : new JSONNode();
        public override JSONNode this[int index] => index >= 0 && index < members.Count ? members.Values.ElementAt(index) : new JSONNode();
        public override int Count => members.Count;
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items;
        internal JSONArray(List<JSONNode> items) { this.items = items; }
        public override JSONNode this[int index] => index >= 0 && index < items.Count ? items[index] : new JSONNode();
        public override int Count => items.Count;
    }

    public class JSONData : JSONNode
    {
        readonly string value;
        internal JSONData(string value) { this.value = value; }
        public override string Value => value;
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.Parse(json);
    }
}
