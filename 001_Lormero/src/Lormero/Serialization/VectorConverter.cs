/*
 * Converts Vector2 and Vector3 to and from JSON objects of x, y and, for Vector3, z. Reading loads
 * the whole object and builds the type the serializer asked for, while writing chooses the
 * components from the value's runtime type.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Lormero.Serialization
{
    /// <summary>
    /// Writes only a vector's components, not its computed properties (magnitude, normalized...).
    /// </summary>
    public class VectorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector2) || objectType == typeof(Vector3);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var json = JObject.Load(reader);
            // A missing or null component reads as 0, so {"x":1} becomes (1, 0) or (1, 0, 0).
            var x = (float?)json["x"] ?? 0f;
            var y = (float?)json["y"] ?? 0f;
            if (objectType == typeof(Vector2))
            {
                return new Vector2(x, y);
            }

            // Any requested type other than Vector2 is read as a Vector3, and z falls back to 0
            // like x and y.
            return new Vector3(x, y, (float?)json["z"] ?? 0f);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            if (value is Vector2 vector2)
            {
                writer.WritePropertyName("x");
                writer.WriteValue(vector2.x);
                writer.WritePropertyName("y");
                writer.WriteValue(vector2.y);
            }
            else
            {
                // Anything that is not a Vector2 is cast to Vector3, since CanConvert admits only
                // these two types.
                var vector3 = (Vector3)value;
                writer.WritePropertyName("x");
                writer.WriteValue(vector3.x);
                writer.WritePropertyName("y");
                writer.WriteValue(vector3.y);
                writer.WritePropertyName("z");
                writer.WriteValue(vector3.z);
            }

            writer.WriteEndObject();
        }
    }
}
