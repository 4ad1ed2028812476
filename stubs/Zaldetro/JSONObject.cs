// Stands in for the Zaldetro SDK's MiniJSON-style parser: objects become Dictionary<string, object>, arrays
// List<object>, numbers long or double (parsed by Newtonsoft.Json).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Zaldetro.Api
{
    public static class JSONObject
    {
        public static object Deserialize(string json) => json == null ? null : Convert(JToken.Parse(json));

        private static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JTokenType.Array:
                    return token.Select(Convert).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value is string s ? s : token.ToString();
            }
        }
    }
}
