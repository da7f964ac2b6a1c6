// Stand-in for PlayFab's JSON types (PlayFab.Json): JsonObject, the shape a CloudScript's FunctionResult arrives in.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayFab.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        // Objects become JsonObjects, arrays lists, values plain strings, numbers and booleans.
        internal static object From(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    var json = new JsonObject();
                    foreach (var p in o.Properties()) json[p.Name] = From(p.Value);
                    return json;
                case JArray a: return a.Select(From).ToList();
                case JValue v: return v.Value;
                default: return null;
            }
        }
    }
}
