// Stand-in for Photon's serialization of RPC arguments, view data and custom properties: values of the types the game
// sends keep their type on the way through the relay (JSON: null, bools and strings as they are, the rest tagged).
using System;
using IDictionary = System.Collections.IDictionary;
using System.Linq;
using ExitGames.Client.Photon;
using Newtonsoft.Json.Linq;
using UnityEngine;

internal static class PhotonValues
{
    internal static JToken Encode(object value)
    {
        switch (value)
        {
            case null: return JValue.CreateNull();
            case bool b: return b;
            case string s: return s;
            case int i: return new JArray("i", i);
            case float f: return new JArray("f", f);
            case double d: return new JArray("d", d);
            case Vector3 v: return new JArray("v", v.x, v.y, v.z);
            case IDictionary d:
                return new JArray("D", d.GetType().AssemblyQualifiedName,
                    new JArray(d.Keys.Cast<object>().Select(k => new JArray(Encode(k), Encode(d[k])))));
        }
        throw new ArgumentException("Photon cannot serialize a " + value.GetType());
    }

    internal static object Decode(JToken token)
    {
        if (token.Type == JTokenType.Null) return null;
        if (!(token is JArray a)) return ((JValue)token).Value;
        switch ((string)a[0])
        {
            case "i": return (int)a[1];
            case "f": return (float)a[1];
            case "d": return (double)a[1];
            case "v": return new Vector3((float)a[1], (float)a[2], (float)a[3]);
        }
        var dictionary = (IDictionary)Activator.CreateInstance(Type.GetType((string)a[1], true));
        foreach (JArray pair in a[2]) dictionary[Decode(pair[0])] = Decode(pair[1]);
        return dictionary;
    }

    // Custom properties: string keys only, as Photon's.
    internal static JObject Props(Hashtable properties)
    {
        var o = new JObject();
        if (properties != null)
            foreach (var pair in properties)
                if (pair.Key is string key) o[key] = Encode(pair.Value);
        return o;
    }

    internal static Hashtable Props(JObject o)
    {
        var properties = new Hashtable();
        if (o != null) foreach (var p in o.Properties()) properties[p.Name] = Decode(p.Value);
        return properties;
    }

    // A null value removes the key.
    internal static void Merge(Hashtable into, Hashtable changes)
    {
        foreach (var pair in changes)
            if (pair.Value == null) into.Remove(pair.Key); else into[pair.Key] = pair.Value;
    }
}
