// Stand-in for the Unity engine's JsonUtility (not the engine): hands on to Newtonsoft.Json, serializing fields as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> list = new List<JsonProperty>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Fields that hold engine objects are left out here, while Unity's
                        // JsonUtility writes such a reference as its instance ID. A Dictionary
                        // field reaches Newtonsoft.Json and is written, unlike Unity, which skips
                        // dictionaries.
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !IsEngineObject(f.FieldType))
                        {
                            JsonProperty p = CreateProperty(f, memberSerialization);
                            p.Readable = true;
                            p.Writable = true;
                            list.Add(p);
                        }
                    }
                }
                return list;
            }

            private static bool IsEngineObject(Type type)
            {
                Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
                return typeof(Object).IsAssignableFrom(element);
            }
        }

        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }
    }
}
