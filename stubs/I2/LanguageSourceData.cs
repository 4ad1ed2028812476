// Stands in for I2 Localization's LanguageSourceData: the languages (name, code) and the term table, read from
// JSON {"languages":[{"name":..,"code":..}], "terms":{term:{code:text}}}.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace I2.Loc
{
    public class LanguageSourceData
    {
        public readonly List<KeyValuePair<string, string>> Languages = new List<KeyValuePair<string, string>>();
        public readonly Dictionary<string, Dictionary<string, string>> Terms = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Each term's texts are kept here as a map from language code to text; I2 keeps each term
        /// as TermData with its texts in language-column order.
        /// </summary>
        public static LanguageSourceData FromJson(string json)
        {
            var source = new LanguageSourceData();
            JObject root = JObject.Parse(json);
            foreach (JToken language in (JArray)root["languages"] ?? new JArray())
            {
                source.Languages.Add(new KeyValuePair<string, string>((string)language["name"], (string)language["code"]));
            }
            foreach (JProperty term in ((JObject)root["terms"] ?? new JObject()).Properties())
            {
                source.Terms[term.Name] = term.Value.ToObject<Dictionary<string, string>>();
            }
            return source;
        }
    }
}
