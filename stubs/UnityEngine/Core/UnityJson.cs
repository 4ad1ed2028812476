// Stands in for the Unity engine: its serializer's rules (fields that are public or [SerializeField]) on top of Newtonsoft.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class UnityJson
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            Converters = { new ObjectReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var stack = new List<Type>();
            for (Type t = type; t != null && !Cloner.IsCore(t); t = t.BaseType)
            {
                stack.Insert(0, t);
            }
            return stack.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(Cloner.IsSerialized);
        }

        private static bool IsPlainSerializable(Type t) =>
            !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && (t.Namespace == null || !t.Namespace.StartsWith("System"))
            && (!typeof(IEnumerable).IsAssignableFrom(t) || typeof(ISerializationCallbackReceiver).IsAssignableFrom(t))
            && (!typeof(Object).IsAssignableFrom(t) || typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t));

        private sealed class Resolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                if (!IsPlainSerializable(objectType))
                {
                    return base.CreateContract(objectType);
                }
                JsonObjectContract contract = this.CreateObjectContract(objectType);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) =>
                SerializedFields(type).Select(f =>
                {
                    JsonProperty p = this.CreateProperty(f, memberSerialization);
                    p.Readable = true;
                    p.Writable = true;
                    return p;
                }).GroupBy(p => p.PropertyName).Select(g => g.Last()).ToList();
        }

        private sealed class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue(value is Object o ? o.GetInstanceID() : 0);
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type == JTokenType.String)
                {
                    return Resources.AssetFor((string)token, objectType);
                }
                if (token.Type == JTokenType.Object && typeof(ScriptableObject).IsAssignableFrom(objectType) && !objectType.IsAbstract)
                {
                    ScriptableObject so = ScriptableObject.CreateSilently(objectType);
                    Populate(token.ToString(), so);
                    return so;
                }
                return null;
            }
        }

        internal static void Populate(string json, object target) => JsonConvert.PopulateObject(json, target, Settings);

        // Unity's serializer never leaves a serialized string, array, list or plain serializable object null.
        internal static void FillDefaults(object target, int depth = 0)
        {
            // Recursion stops once depth passes 7, so objects nested more than seven levels below
            // the target keep their nulls; Unity's serializer allows nesting up to ten levels.
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (t == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(target, Activator.CreateInstance(t));
                    }
                    else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                             && t.GetConstructor(Type.EmptyTypes) != null && IsPlainSerializable(t))
                    {
                        value = Activator.CreateInstance(t);
                        FillDefaults(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
                else if (t.IsClass && IsPlainSerializable(t) && !typeof(Object).IsAssignableFrom(t))
                {
                    FillDefaults(value, depth + 1);
                }
            }
        }
    }
}
