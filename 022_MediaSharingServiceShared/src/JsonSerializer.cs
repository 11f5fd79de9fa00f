/*
 * Thin wrappers over Newtonsoft Json.NET conversion. The single-argument Serialize drops null
 * properties and writes compact JSON. TryDeserialize turns any failure into a false result.
 */
using Newtonsoft.Json;
namespace MediaSharingServiceShared
{
    public static class JsonSerializer
    {   
        public static T Deserialize<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        public static T Deserialize<T>(string json, JsonSerializerSettings settings)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string Serialize<T>(T @object, Formatting formatting)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(@object, formatting);
        }

        public static string Serialize<T>(T @object, JsonSerializerSettings settings)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(@object, settings);
        }

        /// <summary>
        /// Unlike Serialize(object, Formatting), this overload omits properties whose value is
        /// null.
        /// </summary>
        public static string Serialize<T>(T @object)
        {
            var formatting = Formatting.None;
            return Serialize(@object, new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = formatting,
            });
        }

        /// <summary>
        /// Any exception gives false and default(T). Input that deserializes to null, such as
        /// "null", still returns true with a null result.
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
