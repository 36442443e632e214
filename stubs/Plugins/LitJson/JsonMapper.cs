// Stand-in for LitJson (namespace LitJson): JsonMapper, JsonData and JsonException, only the members the game
// calls. Like LitJson it maps objects by their public fields and public properties (a property with a
// non-public setter is read too, and a public readonly field is set; a delegate is left out), and numbers map to float, int, long and double fields alike.
// The parsing and the writing are handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    public static class JsonMapper
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsAndPropertiesResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
        };

        public static T ToObject<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json, settings);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static JsonData ToObject(string json)
        {
            return new JsonData(ToObject<JToken>(json));
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        sealed class FieldsAndPropertiesResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (typeof(Delegate).IsAssignableFrom(property.PropertyType)) property.Ignored = true; // a callback is not data
                if (member is PropertyInfo info)
                {
                    property.Writable = info.GetSetMethod(true) != null;
                    // a struct's property of its own type (Vector3.normalized) would nest without end
                    if (info.PropertyType == info.DeclaringType) property.Ignored = true;
                }
                else if (member is FieldInfo field && field.IsInitOnly) property.Writable = true; // LitJson sets a readonly field too
                return property;
            }
        }
    }

    public class JsonData
    {
        readonly JToken token;

        internal JsonData(JToken token)
        {
            this.token = token;
        }

        public JsonData this[string key]
        {
            get
            {
                var obj = token as JObject;
                if (obj == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                JToken value;
                if (!obj.TryGetValue(key, out value)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the JsonData");
                return new JsonData(value);
            }
        }

        public static explicit operator string(JsonData data)
        {
            if (data.token.Type != JTokenType.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return (string)data.token;
        }

        // A string gives its value; anything else its JSON text.
        public override string ToString()
        {
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }
    }

    public class JsonException : Exception
    {
        public JsonException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
