// Stand-in for Unity's JsonUtility: public and [SerializeField] fields to and from JSON, handed on to Newtonsoft.Json.
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override System.Collections.Generic.IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) =>
                Serialization.SerializedFields(type).Select(f =>
                {
                    var p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    return p;
                }).ToList();
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        /// <summary>
        /// Bare numbers and arrays parse here; Unity wants an object.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }
}
