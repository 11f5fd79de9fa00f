/*
 * Thin wrappers over Newtonsoft.Json's JsonConvert that turn objects into JSON text and back, plus
 * a try-style deserializer.
 */
using Newtonsoft.Json;

namespace IxriVex.Serialization
{
    public static class Serializer
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T Deserialize<T>(string json, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string Serialize<T>(T @object, Formatting formatting)
        {
            return JsonConvert.SerializeObject(@object, formatting);
        }

        public static string Serialize<T>(T @object, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(@object, settings);
        }

        public static string Serialize<T>(T @object)
        {
            // The default Formatting value is Formatting.None, so the output is compact.
            Formatting formatting = new Formatting();
            // Unlike the other Serialize overloads, this one leaves out properties whose value is
            // null.
            return Serializer.Serialize(@object, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, Formatting = formatting });
        }

        /// <summary>
        /// Any exception thrown during deserialization, not only JSON errors, yields false and sets
        /// the output to default(T).
        /// </summary>
        public static bool TryDeserialize<T>(string json, out T @object)
        {
            try
            {
                @object = Deserialize<T>(json);
                return true;
            }
            catch
            {
                @object = default(T);
                return false;
            }
        }
    }
}
